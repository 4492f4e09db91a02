/*
 * Shows the home panel with two working submenus: today's match (0) and the last-round report (1).
 * Each switch calls RoundMgr.InitRound and hides both components, then shows only the chosen one.
 * OpenPanel always lands on today's match, and OpenOverView lands on the report.
 */
using UnityEngine;

public class HomeMgr : AdvanceManager
{
    public GameObject ThisPanel;

    public UITodayMatchComponents matchPanelComponent;
	public UILastGameReportComponent lastReportComponent;


    private int currentSubMenuIdx;

    public HomeMgr() : base(){}

    public override void Intialization()
    {
        currentSubMenuIdx = 0; //idx 0 is today menu
    }

    public override void Begin()
    {
        ClosePanel(false);
		// Today's match is prepared once at startup, while the panel is hidden.
		matchPanelComponent.ShowTodayMatchInit();
    }

    public override void OpenPanel(bool isOpenAnim)
    {
        ThisPanel.SetActive(true);
		OpenSubMenu("0");
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        ThisPanel.SetActive(false);
    }

    // 0 : today match view, 1 : overview, 2 : profit
    public void OpenOverView()
    {
        ThisPanel.SetActive(true);
        
		OpenSubMenu("1");
    }

	public void OpenSubMenu(string subIdx)
	{
		
		// InitRound runs on every switch, including a repeat of the current menu.
		Singleton<AppMgr>.Instance.RoundMgr.InitRound();
		
		matchPanelComponent.gameObject.SetActive(false);
		lastReportComponent.gameObject.SetActive(false);
		
		currentSubMenuIdx = int.Parse(subIdx);
		
		// Index 2 calls an empty method and leaves both components hidden; any other unknown index
		// does the same.
		switch(currentSubMenuIdx)
		{
		case 0:
			OpenToday();
			break;
		case 1:
			OpenOverview();
			break;
		case 2:
			//still not show menu
			OpenProfit();
			break;
		}
	}

	//today match
	private void OpenToday()
	{
		matchPanelComponent.gameObject.SetActive(true);
		
		matchPanelComponent.ShowTodayMatch();

	}

	//overview
	private void OpenOverview()
    {
		lastReportComponent.gameObject.SetActive(true);

		// The previous round is clamped at zero: round 5 reads history 4, and round 0 reads
		// history 0.
		int prevRound = Singleton<AppMgr>.Instance.Account.CurrentRound() - 1;
		if(prevRound < 0)
			prevRound = 0;

		lastReportComponent.WokingReport();

		// The round number is the current one, while the MVP nick and face come from the previous
		// round's history.
		lastReportComponent.SetComponent(
			Singleton<AppMgr>.Instance.Account.CurrentRound(),
			Singleton<AppMgr>.Instance.Account.MyMatchHistoryFromRound(prevRound).mvpNick,
			Singleton<AppMgr>.Instance.Account.MyMatchHistoryFromRound(prevRound).mvpFaceType,
			0,
			"-",
			Singleton<AppMgr>.Instance.Account.CurrentClub().LastGold,
			Singleton<AppMgr>.Instance.Account.CurrentClub().LastExp
			);
		
		lastReportComponent.ResetComponent();
    }

	//money and other profit
    private void OpenProfit()
    {
        
    }
	
}
