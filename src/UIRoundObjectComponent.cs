/*
 * Fills one row of a season round list for the round at roundIdx. The row's look depends on how
 * roundIdx compares with the account's current round. The current round gets a highlight
 * background. Later rounds show the "d" icon. Earlier rounds show "w" or "l" from the stored match
 * record. Every round, including future ones, then reads the round's match history and enemy club
 * to fill the score, time, league type, round number and enemy icon.
 */
using UnityEngine;

public class UIRoundObjectComponent : MonoBehaviour
{
    public UISprite ClubIcon;
    public UISprite Background;
    public UISprite TodayMatchBG;

    public UISprite WinLoseDrawIcon;
    public UILabel RoundLabel;
    public UILabel TimeLabel;
    public UILabel ClubNameLabel;
    public UILabel ScoreLabel;
    public UILabel LeagueTypeLabel;

    public void SetRoundObject(int roundIdx)
    {
        //매장 색상 변화.
        if (Singleton<AppMgr>.Instance.Account.CurrentRound() == roundIdx)
        {
            // The current round is marked with the "d" icon and swaps the plain background for
            // TodayMatchBG.
            WinLoseDrawIcon.spriteName = "d";
            Background.gameObject.SetActive(false);
            TodayMatchBG.gameObject.SetActive(true);
        }
        else
        {
            //승무패 표기.
            if (Singleton<AppMgr>.Instance.Account.CurrentRound() < roundIdx)
            {
                WinLoseDrawIcon.spriteName = "d";
            }
            else
            {
                //q 나의 경기기록을 보고...
                if (Singleton<AppMgr>.Instance.Account.MyMatchHistoryFromRound(roundIdx).WhosWinIdx == 0)
                {
                    //내가 승리 = w 
                    WinLoseDrawIcon.spriteName = "w";
                }
                else
                {
                    //내가 패배 = l 
                    WinLoseDrawIcon.spriteName = "l";
                }
            }
            TodayMatchBG.gameObject.SetActive(false);

            //짝수 = 홀수 이미지분류.
            if (roundIdx % 2 == 0)
            {
                Background.gameObject.SetActive(true);
            }
            else
            {
                Background.gameObject.SetActive(false);
            }
        }

        //팀 로고 .
        int mySide = Singleton<AppMgr>.Instance.Account.MyMatchHistoryFromRound(roundIdx).RedSideIdx == 0 ? DataType.TeamType.RED : DataType.TeamType.BLUE;
        int myScore = Singleton<AppMgr>.Instance.Account.MyMatchHistoryFromRound(roundIdx).killCount[mySide];
        int enemyScore = Singleton<AppMgr>.Instance.Account.MyMatchHistoryFromRound(roundIdx).killCount[1 - mySide];
        // The enemy slot from the account is turned into a zero-based index by subtracting 1
        // before CurrentLeagueEnemyClub is called.
        int matchSlot = Singleton<AppMgr>.Instance.Account.MatchClubSlotEnemyFromRound(roundIdx) - 1;
        short enemyClubIdx = Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(matchSlot).ClubIdx;
        // roundIdx is zero-based, so roundIdx 0 is shown as "Round1".
        RoundLabel.text = "Round" + (roundIdx + 1); ;
        LeagueTypeLabel.text = AppMgr.Instance.ResourceMgr.GetLeagueTypeToString(Singleton<AppMgr>.Instance.Account.MyMatchHistoryFromRound(roundIdx).leagueType);
        TimeLabel.text = AppMgr.Instance.Parse.GetTime(Singleton<AppMgr>.Instance.Account.MyMatchHistoryFromRound(roundIdx).battleTime);
        ClubIcon.atlas = Singleton<AppMgr>.Instance.ResourceMgr.GetClubAtlasFromClubIdx(enemyClubIdx);
        // Small club icons are named by club index plus "_50", for example club 12 gives "12_50".
        ClubIcon.spriteName = enemyClubIdx.ToString() + "_50";
        ClubNameLabel.text = Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(matchSlot).ClubAIName;
        ScoreLabel.text = myScore.ToString() + " - " + enemyScore.ToString();

    }

}
