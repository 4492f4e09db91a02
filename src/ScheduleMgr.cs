/*
 * Runs the schedule screen. Opening it shows the season board: one round row for every scheduled
 * round, and one match row for each match in today's round. Both row lists are reused and resized
 * through UIRows.Show. Each match row gets its number, counted from 1, and the club indexes of its
 * two sides.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScheduleMgr : AdvanceManager
{
    public GameObject ThisPanel;

    public UIRoundObjectComponent roundPrefab;
    public UIScheduleMatchComponents matchPrefab;

    private List<UIRoundObjectComponent> mRounds = new List<UIRoundObjectComponent>();
    private List<UIScheduleMatchComponents> mMatches = new List<UIScheduleMatchComponents>();

    public ScheduleMgr() : base(){}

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
        // Opening always lands on the season board, the only sub-menu handled.
        OpenSubMenu("0");
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        ThisPanel.SetActive(false);
    }

    //0 : season board
    public void OpenSubMenu(string subIdx)
    {
        // Any sub-menu other than "0" leaves the panel unchanged.
        if (subIdx != "0")
            return;

        // Board rows cover every round of the league schedule, played or not.
        int rounds = Singleton<AppMgr>.Instance.Account.CurrentLeagueSchedule().Count;
        UIRows.Show(mRounds, roundPrefab, rounds);
        for (int i = 0; i < rounds; i++)
        {
            mRounds[i].SetRoundObject(i);
        }

        // After the last round there is no today's schedule to show.
        MatchHistoryContainer[] today = Singleton<AppMgr>.Instance.Account.CurrentRound() < rounds
            ? Singleton<AppMgr>.Instance.Account.TodayMatchData() : new MatchHistoryContainer[0];
        UIRows.Show(mMatches, matchPrefab, today.Length);
        for (int i = 0; i < today.Length; i++)
        {
            // SideClubIdx turns side slots into club indexes, so the row shows clubs and not
            // slots.
            mMatches[i].SetComponents(i + 1, SideClubIdx(today[i].RedSideIdx), SideClubIdx(today[i].BlueSideIdx));
        }
    }

    // Side 0 is the user's club, side k the rival LeagueEnemyClubs[k-1].
    private short SideClubIdx(int side)
    {
        if (side == 0)
            return Singleton<AppMgr>.Instance.Account.CurrentClub().ClubIdx;

        return Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(side - 1).ClubIdx;
    }
}
