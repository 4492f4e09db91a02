/*
 * Runs the league panel with league-info (0) and player-ranks (1) submenus. Every open lands on
 * league info.
 */
using UnityEngine;

public class LeagueMgr : AdvanceManager
{
    public GameObject ThisPanel;
    public UILeagueInfoComponent mLeagueInfo;
	public UIPlayerRanksPanel mPlayerRankPanel;

    private int currentSubMenuIdx;

    public LeagueMgr() : base(){}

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
        currentSubMenuIdx = 0;
        
        OpenSubMenu("0");
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        ThisPanel.SetActive(false);
    }

    //League info, Player ranks
    public void OpenSubMenu(string subIdx)
    {
        currentSubMenuIdx = int.Parse(subIdx);
            
        switch(currentSubMenuIdx)
        {
        case 0:
            OpenLeagueInfo();
            break;
        case 1:
            OpenPlayerRanks();
            break;
        }
    }

    //menu0 : league info
    private void OpenLeagueInfo()
    {
        // League info closes the ranks panel first. Opening ranks leaves the league info component
        // as it is.
        mPlayerRankPanel.ClosePanel();
        mLeagueInfo.SetComponent();
    }

    //menu1 : player ranks
    private void OpenPlayerRanks()
    {
        mPlayerRankPanel.OpenPanel();
    }
}
