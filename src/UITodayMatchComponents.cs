/*
 * Builds the today-match panel: header labels, the two side panels, and radar data for both teams.
 * ShowTodayMatchInit must be called first so that GraphRefreshDone is subscribed. ShowTodayMatch
 * then sums five stats per team into redVals and blueVals. The radar points are generated from
 * those lists only when the graph raises RefreshDoneEvent. The user's club takes whichever colour
 * has index 0 in the first scheduled match, and the opponent comes from TodayMatchClub.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITodayMatchComponents : MonoBehaviour 
{
    public UILabel matchLabel;

    public UILabel leagueTypeLabel;

    //하단 round
    public UILabel roundLabel;

    public UITodayMatchSideComponent LeftSide;

    public UITodayMatchSideComponent RightSide;

    public WMG_Radar_Graph mGraph;


	/// <summary>
	/// Filled by ShowTodayMatch and read by GraphRefreshDone. Each list holds five totals in the
	/// order CS, reaction, mentality, positioning, health.
	/// </summary>
	private List<float> redVals = new List<float> ();
	private List<float> blueVals = new List<float>();

    public void ShowTodayMatchInit()
    {
        // Calling this more than once subscribes the handler again, so each refresh would
        // regenerate the radar once per subscription.
        mGraph.RefreshDoneEvent += this.GraphRefreshDone;
    }
    public void ShowTodayMatch()
    {
        // The += on these short totals narrows each sum back to short, so a total over 32767 wraps
        // negative.
        short redClubMentality = 0;
        short redClubReaction = 0;
        short redClubCSSkill = 0;
        short redClubPositioning = 0;
        short redClubHealth = 0;

        short blueClubMentality = 0;
        short blueClubReaction = 0;
        short blueClubCSSkill = 0;
        short blueClubPositioning = 0;
        short blueClubHealth = 0;

        matchLabel.text = "1st Match";
        //번째 라운드인지 확인.
        roundLabel.text = (Singleton<AppMgr>.Instance.Account.CurrentLeague().CurrentRound + 1).ToString() + " ROUND";

       
        // The league name comes from LanNameData under "L" plus the grade; for example, grade 2
        // reads key L2.
        leagueTypeLabel.text = DataMgr.Tables.LanNameData["L" + Singleton<AppMgr>.Instance.Account.CurrentLeague().LeagueGrade];


        // Index 0 on the red side marks the user's club. The left panel then shows the user and
        // the right panel shows the opponent, and the branch below swaps this when the user is
        // blue.
        if (Singleton<AppMgr>.Instance.Account.CurrentLeagueTodaySchedule().leagueMatch[0].RedSideIdx == 0)
        {
                LeftSide.Active(true);
                RightSide.Active(false);
                //레드

                for (int k = 0; k < Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs.Length; k++)
                {
                    // The user's team sums its starting slots, while the opponent sums every
                    // player in playerStorage, so the two totals can cover different player
                    // counts.
                    PlayerContainer tempRes = Singleton<AppMgr>.Instance.CardParse.GetCardStat(Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(k).idx, Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(k).level, Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(k).grade);

                    redClubMentality += tempRes.MentalValue;
                    redClubReaction += tempRes.ReactionVelocityValue;
                    redClubCSSkill += tempRes.CSValue;
                    redClubPositioning += tempRes.PositioningValue;
                    redClubHealth += tempRes.HealthValue;
                }
                //블루
                    for (int k = 0; k < Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage.Count; k++)
                    {
                        PlayerContainer tempRes = Singleton<AppMgr>.Instance.CardParse.GetCardStat(Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[k].idx, Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[k].level, Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[k].grade);
                            blueClubMentality+= tempRes.MentalValue;
                            blueClubReaction += tempRes.ReactionVelocityValue;
                            blueClubCSSkill +=tempRes.CSValue;
                            blueClubPositioning += tempRes.PositioningValue;
                            blueClubHealth += tempRes.HealthValue;
                    }

        }
        else if (Singleton<AppMgr>.Instance.Account.CurrentLeagueTodaySchedule().leagueMatch[0].BlueSideIdx == 0)
        {
                LeftSide.Active(false);
                RightSide.Active(true);

                //레드
                    for (int k = 0; k < Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage.Count; k++)
                    {
                        PlayerContainer tempRes = Singleton<AppMgr>.Instance.CardParse.GetCardStat(Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[k].idx, Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[k].level, Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[k].grade);
                        redClubMentality += tempRes.MentalValue;
                        redClubReaction += tempRes.ReactionVelocityValue;
                        redClubCSSkill += tempRes.CSValue;
                        redClubPositioning += tempRes.PositioningValue;
                        redClubHealth += tempRes.HealthValue;
 
                    }
                //블루
                for (int k = 0; k < Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs.Length; k++)
                {
                    PlayerContainer tempRes = Singleton<AppMgr>.Instance.CardParse.GetCardStat(Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(k).idx, Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(k).level, Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(k).grade);
                    blueClubMentality += tempRes.MentalValue;
                    blueClubReaction += tempRes.ReactionVelocityValue;
                    blueClubCSSkill += tempRes.CSValue;
                    blueClubPositioning += tempRes.PositioningValue;
                    blueClubHealth += tempRes.HealthValue;
                }
        }

        // The lists are cleared and refilled rather than replaced, because GraphRefreshDone reads
        // these same instances.
        redVals.Clear();
        blueVals.Clear();

        redVals.Add(redClubCSSkill);
        redVals.Add(redClubReaction);
        redVals.Add(redClubMentality);
        redVals.Add(redClubPositioning);
        redVals.Add(redClubHealth);
        
        blueVals.Add(blueClubCSSkill);
        blueVals.Add(blueClubReaction);
        blueVals.Add(blueClubMentality);
        blueVals.Add(blueClubPositioning);
        blueVals.Add(blueClubHealth);


    }

	private void GraphRefreshDone()
	{
		// Series 0 plots red and series 1 plots blue; the graph's offset and degree offset place
		// the generated points.
		mGraph.dataSeries[0].pointValues = mGraph.theGraph.GenRadar( redVals, mGraph.offset.x, mGraph.offset.y, mGraph.degreeOffset ); 
		mGraph.dataSeries[1].pointValues = mGraph.theGraph.GenRadar( blueVals, mGraph.offset.x, mGraph.offset.y, mGraph.degreeOffset ); 

	}
}
