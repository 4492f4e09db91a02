/// <summary>
/// Shows and hides the side menu panel and its play button together: both appear on open and
/// disappear on close and at Begin, and the animation flags are ignored.
/// </summary>
public class SideMenuMgr : AdvanceManager 
{
    public UnityEngine.GameObject ThisPanel;
    public UnityEngine.GameObject PlayBtn;

    /***********
    *   Functions
    ***********/

    public override void Intialization()
    {
    }

    public override void Begin()
    {
        ClosePanel(false);
    }

    public override void OpenPanel(bool isOpenAnim)
    {
        ThisPanel.SetActive(true);
        PlayBtn.SetActive(true);
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        ThisPanel.SetActive(false);
        PlayBtn.SetActive(false);
    }
}
