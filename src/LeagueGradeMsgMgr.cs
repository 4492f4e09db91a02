/*
 * Shows the league result message panel. OpenMsgEffectPanel opens the panel, picks a message and
 * colour for the result type, and fills in the league name for the grade the team ends in. For
 * types below SEASON_START it also shows or hides the first-place prize labels, based on the
 * account's current season rank. ClosePanel plays the button sound and hides the panel again.
 */
using UnityEngine;

public class LeagueGradeMsgMgr : AdvanceManager
{
    public GameObject ThisPanel;
    public TweenAlpha thisPanelTweenAlpha;

    public UILabel subMsgLabel;
    public UILabel leagueTypeMsgLabel;
    public UILabel rank1MsgLabel;
    public UILabel goldLabel;

    private bool isRankOne = false;
    /// <summary>
    /// Color32 values convert to Color on assignment; regardColor marks relegation, promoteColor
    /// promotion, and stayColor staying or a season start.
    /// </summary>
    private Color regardColor = new Color32(255, 0, 255, 255);
    private Color promoteColor = new Color32(255, 129, 15, 255);
    private Color stayColor = new Color32(255, 255, 255, 255);

    public override void Intialization()
    {
        isRankOne = false;
    }

    public override void Begin()
    {

    }

    public override void OpenPanel(bool isOpenAnim)
    {
        ThisPanel.SetActive(true);
        thisPanelTweenAlpha.PlayForward();
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        Singleton<SoundManager>.Instance.PlayBtnSound();
        ThisPanel.SetActive(false);
        thisPanelTweenAlpha.PlayReverse();
    }

    public void CloseMsgPanel()
    {
        ClosePanel(false);
    }

    public void OpenMsgEffectPanel(int type)
    {
        OpenPanel(false);

        string subMsg = string.Empty;
        Color subColor = new Color();
        // This stays 1 unless the type is below SEASON_START, so a SEASON_START message always
        // names grade 1's league.
        int leagueGrade = 1;
        if (type < LeagueMsgType.SEASON_START)
        {
            leagueGrade = Singleton<AppMgr>.Instance.Account.CurrentLeague().LeagueGrade;
            // A season rank of 0 shows the rank-one labels and the ChampGold reward for the
            // current grade; for example, grade 3 reads LeagueRwdInfoData["L3"]["ChampGold"].
            if (Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonRank == 0)
            {
                rank1MsgLabel.gameObject.SetActive(true);
                goldLabel.gameObject.SetActive(true);

                goldLabel.text = "$" + Singleton<AppMgr>.Instance.Parse.GetGoldString(DataMgr.Tables.LeagueRwdInfoData["L" + Singleton<AppMgr>.Instance.Account.CurrentLeague().LeagueGrade.ToString()]["ChampGold"]);
            }
            else
            {
                rank1MsgLabel.gameObject.SetActive(false);
                goldLabel.gameObject.SetActive(false);
            }
            
        }
            
        // A type not listed here leaves subMsg empty and subColor at the default transparent
        // black.
        switch (type)
        {
            case 0:
                subMsg = "your team's promotion to the";
                subColor = promoteColor;
                leagueGrade++;
                break;
            case 1:
                subMsg = "your team was relegated to the";
                subColor = regardColor;
                leagueGrade--;
                break;
            case 2:
                subMsg = "your team's stay to the";
                subColor = stayColor;
                break;
            case LeagueMsgType.SEASON_START:
                subMsg = "your team assigned the";
                subColor = stayColor;
                break;
        }

        // Clamps the shifted grade to 1..8: grade 8 promoted becomes 9 and is shown as 8, and
        // grade 1 relegated becomes 0 and is shown as 1.
        if (leagueGrade > 8)
        {
            leagueGrade = 8;
        }
        else if (leagueGrade < 1)
        {
            leagueGrade = 1;
        }

        // This lookup throws if LanNameData has no entry for the built key.
        leagueTypeMsgLabel.text = DataMgr.Tables.LanNameData["L" + leagueGrade.ToString()];
        subMsgLabel.color = subColor;
        subMsgLabel.text = subMsg;
    }
}
