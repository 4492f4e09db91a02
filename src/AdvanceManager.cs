/*
 * Abstract MonoBehaviour base for managers: subclasses must implement Intialization and Begin,
 * while update and panel hooks default to doing nothing.
 */
using UnityEngine;

public abstract class AdvanceManager : MonoBehaviour
{
    public abstract void Intialization();
    public abstract void Begin();

    public virtual void UpdateMgr()
    {

    }

    public virtual void OpenPanel(bool isOpenAnim)
    {

    }

    public virtual void ClosePanel(bool isCloseAnim)
    {

    }

    public virtual void PanelAnimDone()
    {

    }
}
