/// <summary>
/// Opening runs the tutorial card opening through CardMgr with argument 0, and TutorialCardDone
/// sends the UI to Home; Begin, Intialization and ClosePanel do nothing.
/// </summary>
public class TutoMgr : AdvanceManager 
{
    /***********
    *   Functions
    ***********/

    public override void Intialization()
    {
    }

    public override void Begin()
    {
    }

    public override void OpenPanel(bool isOpenAnim)
    {
        TutorialCardOpen();
    }

    public override void ClosePanel(bool isCloseAnim)
    {
    }

    private void TutorialCardOpen()
    {
        UIManager.Instance.CardMgr().OpenCardOpener(0);
    }

    public void TutorialCardDone()
    {
        UIManager.Instance.SetUIState(DataType.UIState.Home);
    }
}
