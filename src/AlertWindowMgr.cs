/*
 * PopupAlertWindow shows the panel with the given text; AlertWindowTouch and Begin hide it.
 */
using UnityEngine;

public class AlertWindowMgr : AdvanceManager 
{
    public GameObject ThisPanel;

    public UILabel msgLabel;

    public override void Intialization()
    {

    }

    public override void Begin()
    {
        ClosePanel(false);
    }

    public override void OpenPanel(bool isOpenAnim)
    {
    }

    /// <summary>
    /// The animation flag has no effect here, and the panel is always deactivated at once.
    /// </summary>
    public override void ClosePanel(bool isCloseAnim)
    {
        ThisPanel.SetActive(false);
    }

    public void PopupAlertWindow(string message)
    {
        ThisPanel.SetActive(true);
        msgLabel.text = message;
    }

    public void AlertWindowTouch()
    {
        ClosePanel(true);
    }
    
}
