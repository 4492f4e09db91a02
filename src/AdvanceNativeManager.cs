/// <summary>
/// Plain-class manager base with two required setup hooks and an empty update.
/// </summary>
public abstract class AdvanceNativeManager
{
    public abstract void Intialization();
    public abstract void Begin();

    public virtual void UpdateMgr()
    {

    }
}
