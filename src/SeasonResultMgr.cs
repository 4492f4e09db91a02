/// <summary>
/// Fills the end-of-season result panel from the account's current league stat each time it opens,
/// and starts the next season on request. InitResult writes several values into labels: the rank
/// (shown one-based), MVP count, wins, losses, KDA, win points and a letter grade. It also blanks
/// several other labels and replays three fade tweens from their start. GetGradeFromLeagueResult
/// turns rank, MVP count and win points into a score and then a grade string. CallNewSeason picks
/// the league-change effect from the current rank and grade before InhouseServer.NewLeague runs,
/// then returns the UI to Home.
/// </summary>
public class SeasonResultMgr : AdvanceManager 
{
    public UnityEngine.GameObject ThisPanel;
    public UILabel LeagueTypeLabel;
    public UILabel mRankLabel;
    public UILabel mRatingAvgLabel;
    public UILabel mTotalMvpLabel;
    public UILabel mWinLabel;
    public UILabel mLoseLabel;
    public UILabel mKDALabel;
    public UILabel mRankViewLabel;
    public UILabel mGradeLabel;
    public UILabel mPointsLabel;
    public UILabel mProfitLeagueLabel;
    public UILabel mCupLeagueLabel;
    public UILabel mInternationalLabel;
    public UILabel mSponserLabel;

    public UILabel mLeagueWinCountLabel;
    public UILabel mCupWinCountLabel;
    public UILabel mInternationalWinLabel;

    public TweenAlpha LeagueFragTween;
    public TweenAlpha CupFragTween;
    public TweenAlpha IntFragTween;

    public override void Intialization()
    {
    }

    public override void Begin()
    {
    }

    /// <summary>
    /// isOpenAnim is ignored. The panel is shown and every label is refilled on each open, so the
    /// values reflect the stat at the moment of opening.
    /// </summary>
    public override void OpenPanel(bool isOpenAnim)
    {
        ThisPanel.SetActive(true);

        InitResult();
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        ThisPanel.SetActive(false);
    }

    public void InitResult()
    {
        // The league name key is "L" plus the grade, so grade 3 reads LanNameData["L3"].
        LeagueTypeLabel.text = DataMgr.Tables.LanNameData["L" + Singleton<AppMgr>.Instance.Account.CurrentLeague().LeagueGrade.ToString()];
        // CurrentSeasonRank is zero-based here, so rank 0 is displayed as 1. mRankViewLabel below
        // uses the same offset.
        mRankLabel.text = (Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonRank + 1).ToString(); 
        mRatingAvgLabel.text = "";
        mTotalMvpLabel.text = Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonMvp.ToString();
        mWinLabel.text = Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonWin.ToString();
        mLoseLabel.text = Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonLose.ToString();
        // KDA is shown with two decimals, so 1.5 becomes "1.50".
        mKDALabel.text = string.Format("{0:0.00}", Singleton<AppMgr>.Instance.Parse.GetUserClubKDA());
        mRankViewLabel.text = (Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonRank + 1).ToString(); 
        mGradeLabel.text = GetGradeFromLeagueResult();
        // Points come from the win count through Parse.GetWinPoints, and GetGradeFromLeagueResult
        // bands the same value.
        mPointsLabel.text = Singleton<AppMgr>.Instance.Parse.GetWinPoints(Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonWin).ToString(); 
        mProfitLeagueLabel.text = "";
        mCupLeagueLabel.text = "";
        mInternationalLabel.text = ""; 
        mSponserLabel.text = "";

        mLeagueWinCountLabel.text = Singleton<AppMgr>.Instance.Parse.GetUserClubLeagueRank1Count().ToString();
        // Cup and international win counts are fixed at "0" instead of being read from data.
        mCupWinCountLabel.text = "0";
        mInternationalWinLabel.text = "0";

        // Resetting all three tweens before playing them forward makes the fade replay from the
        // start on every open, not only the first.
        LeagueFragTween.ResetToBeginning();
        CupFragTween.ResetToBeginning();
        IntFragTween.ResetToBeginning();
        LeagueFragTween.PlayForward();
        CupFragTween.PlayForward();
        IntFragTween.PlayForward();
    }

    /// <summary>
    /// Picks which league-change effect to show: 0 for the top two below grade 10, 1 for the
    /// bottom three above grade 1, and 2 otherwise or when the grade is already at that edge.
    /// </summary>
    private void UpgradeLeague()
    {
        // The same "L"+grade key selects this league's row in LeagueInfoData, whose TeamMax sets
        // the lower threshold. For example, with TeamMax 10, any rank above 7 takes the second
        // branch.
        string curLeagueIndex = "L" + Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade.ToString();

        // Ranks 0 and 1 are promoted, as NewLeague does.
        if (Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonRank < 2)
        {
            if (Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade < 10)
            {
                UIManager.Instance.LeagueOffEffectMgr().OpenMsgEffectPanel(0);
            }
            else
            {
                UIManager.Instance.LeagueOffEffectMgr().OpenMsgEffectPanel(2);
            }
        }
        else if (Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonRank > DataMgr.Tables.LeagueInfoData[curLeagueIndex]["TeamMax"] - 3)
        {
            if (Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade > 1)
            {
                UIManager.Instance.LeagueOffEffectMgr().OpenMsgEffectPanel(1);
            }
            else
            {
                UIManager.Instance.LeagueOffEffectMgr().OpenMsgEffectPanel(2);
            }
        }
        else
        {
            UIManager.Instance.LeagueOffEffectMgr().OpenMsgEffectPanel(2);
        }
    }

    /// <summary>
    /// Adds three bands into score. Rank 0 to 2 gives 3, and rank 3 to 4 gives 1. MVP above 45, 35
    /// or 20 gives 5, 3 or 1. Win points above 200, 180, 150 or 100 give 10, 8, 6 or 4, and
    /// anything else gives 2. Scores run from 2 to 18. Example: rank 1, 40 MVPs and 190 points give
    /// 3+3+8 = 14, which maps to "A".
    /// </summary>
    private string GetGradeFromLeagueResult()
    {
        int score = 0;

        if (Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonRank <= 2)
        {
            score += 3;
        }
        else if (Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonRank < 5)
        {
            score++;
        }

        if (Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonMvp > 45)
        {
            score += 5;
        }
        else if (Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonMvp > 35)
        {
            score += 3;
        }
        else if (Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonMvp > 20)
        {
            score++;
        }


        // GetWinPoints is called again for each band with the same win count, so the bands agree
        // only if it returns the same value on every call.
        if (Singleton<AppMgr>.Instance.Parse.GetWinPoints(Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonWin) > 200)
        {
            score += 10;
        }
        else if (Singleton<AppMgr>.Instance.Parse.GetWinPoints(Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonWin) > 180)
        {
            score += 8;
        }
        else if (Singleton<AppMgr>.Instance.Parse.GetWinPoints(Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonWin) > 150)
        {
            score += 6;
        }
        else if (Singleton<AppMgr>.Instance.Parse.GetWinPoints(Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonWin) > 100)
        {
            score += 4;
        }
        else
        {
            score += 2;
        }

        string result = string.Empty;

        // Only 18, which needs all three top bands at once, earns SSS; each grade below it takes
        // one point less.
        if (score == 18)
        {
            result = "SSS";
        }
        else if (score >= 16)
        {
            result = "SS";
        }
        else if (score >= 15)
        {
            result = "S";
        }
        else if (score >= 14)
        {
            result = "A";
        }
        else if (score >= 13)
        {
            result = "B";
        }
        else if (score >= 12)
        {
            result = "C";
        }
        else if (score >= 11)
        {
            result = "D";
        }
        else if (score >= 10)
        {
            result = "E";
        }
        else if (score >= 9)
        {
            result = "F";
        }
        else if (score >= 8)
        {
            result = "FF";
        }
        else if (score <= 7)
        {
            // Every score below 8 lands here, so the method never returns an empty string.
            result = "FFF";
        }

        return result;
    }

    /// <summary>
    /// Order matters here. UpgradeLeague reads the season rank and league grade as they stand
    /// before NewLeague is called, and the UI only switches to Home afterwards.
    /// </summary>
    public void CallNewSeason()
    {
        UpgradeLeague();
        Singleton<InhouseServer>.Instance.NewLeague();
        UIManager.Instance.SetUIState(DataType.UIState.Home);
    }
}
