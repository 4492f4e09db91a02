/*
 * Runs the management panel with a players subpanel ("0") and a tactics subpanel ("1"). Both are
 * initialised in Begin, before the panel is first hidden. OpenSubMenu closes both and then opens
 * one, so any other index leaves neither open.
 */
using UnityEngine;

public class ManagementMgr : AdvanceManager
{
    public GameObject ThisPanel;
    public UIManagePlayerPanel playersPanel;
    public UIManageTacticPanel tacticPanel;

    private int currentMenu;
    
    public ManagementMgr() : base(){}

    public override void Intialization()
    {

    }

    public override void Begin()
    {
        playersPanel.Intialization();
        tacticPanel.Intialization();

        ClosePanel(false);
    }

    public override void OpenPanel(bool isOpenAnim)
    {
        currentMenu = 0;
        
		ThisPanel.gameObject.SetActive(true);
        OpenSubMenu("0");
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        ThisPanel.gameObject.SetActive(false);
    }

    public void OpenSubMenu(string idx)
    {
        playersPanel.ClosePanel(false);
        tacticPanel.ClosePanel();

        switch(idx)
        {
        case "0":
            playersPanel.OpenPanel(true);
            break;
        case "1":
            tacticPanel.OpenPanel();
            break;
        }
    }
}
