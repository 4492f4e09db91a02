/*
 * Fills one side of the match preview, for either the user's club (isPlayer true) or today's
 * opponent. Both branches collect the same fields into locals: club index and name, nickname,
 * enterprise value, league rank, five players' role, nickname, ability and season rating, and a
 * season win rate. The shared tail then writes these to the sprite, labels, lineup rows and
 * progress bar.
 */
using UnityEngine;

public class UITodayMatchSideComponent : MonoBehaviour
{
    //문양은 다운 받은 것에서 그림.
    public UISprite ClubIconSprite;

    public UILabel SideClubLabel;

    public UILabel NickLabel;

    public UILabel SideLvLabel;

    public UILabel SideRankLabel;

    public UITodayPlayerComponent[] playersLineUp;
    public UIProgressBar WinRateProgress;
    public UILabel winrateLabel;

    public void Active(bool isPlayer)
    {
        string clubIdx = string.Empty;
        string clubName = string.Empty;
        string clubNick = string.Empty;
        string clubEnterp = string.Empty;
        string clubRank = string.Empty;
        // Each array holds five entries, read for player slots 0 to 4. The lineup loop below
        // indexes them by playersLineUp position, so playersLineUp may hold at most five rows.
        string[] playerRole = new string[5];
        string[] playerNick = new string[5];
        string[] playerVal = new string[5];
        int[] playerRate = new int[5];
        
        float clubWinrate = 0;


        if(isPlayer)
        {
            
        clubIdx = Singleton<AppMgr>.Instance.Account.CurrentClub().ClubIdx.ToString();
        clubName = Singleton<AppMgr>.Instance.Parse.GetClubNameFromidx(Singleton<AppMgr>.Instance.Account.CurrentClub().ClubIdx);
        clubNick = Singleton<AppMgr>.Instance.Account.GetNickName();
        clubEnterp = Singleton<AppMgr>.Instance.Parse.GetGoldString(Singleton<AppMgr>.Instance.Account.GetEnterpriseValue()) ;

        
            // RankArray is searched for slot 0 for the user's club. The loop keeps the last match,
            // and rank is position + 1, so slot 0 at index 2 gives rank 3. No match leaves the
            // rank label empty.
            for (int k = 0; k < Singleton<AppMgr>.Instance.Account.CurrentLeague().RankArray.Length; k++)
            {
                if (Singleton<AppMgr>.Instance.Account.CurrentLeague().RankArray[k] == 0)
                {
                    clubRank = (k + 1).ToString();
                }
            }

            for (int k = 0; k < playerRole.Length; k++)
            {
                playerRole[k] = Singleton<AppMgr>.Instance.Parse.GetRoleNameFromRoleIdx(Singleton<AppMgr>.Instance.Account.CurrentPlayerInStarting(k).Role, true);
                playerNick[k] = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStarting(k).Nickname;
                playerVal[k] = Singleton<AppMgr>.Instance.CardParse.GetPlayerAbilityFromIdx(Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(k).idx, Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(k).level, Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(k).grade).ToString();
                playerRate[k] = Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(k).CurrentSeasonStat.seasonRateAverage;
            }
            // The win rate is wins over games played; for example, 6 wins and 2 losses gives 6 / 8
            // = 0.75. The float divisor avoids integer truncation, and zero games yields 0.
            float tempDivide = Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonWin + Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonLose;
            if (tempDivide > 0)
            {
                clubWinrate = Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonWin /
                    tempDivide;
            }
            else 
            {
                clubWinrate = 0; 
            }
        }
        else 
        {
            clubIdx = Singleton<AppMgr>.Instance.Account.TodayMatchClub().ClubIdx.ToString();
            clubName = Singleton<AppMgr>.Instance.Parse.GetClubNameFromidx(Singleton<AppMgr>.Instance.Account.TodayMatchClub().ClubIdx);
            clubNick = Singleton<AppMgr>.Instance.Account.TodayMatchClub().ClubAIName;
            clubEnterp = Singleton<AppMgr>.Instance.Parse.GetGoldString(Singleton<AppMgr>.Instance.Parse.GetTodayMatchAIClubEnterprise());

            for (int k = 0; k < Singleton<AppMgr>.Instance.Account.CurrentLeague().RankArray.Length; k++)
            {
                // The opponent's rank is found the same way, using its slot for the current round.
                if (Singleton<AppMgr>.Instance.Account.CurrentLeague().RankArray[k] == Singleton<AppMgr>.Instance.Account.MatchClubSlotEnemyFromRound(Singleton<AppMgr>.Instance.Account.CurrentRound()))
                {
                    clubRank = (k + 1).ToString();
                }
            }

            for (int k = 0; k < playerRole.Length; k++)
            {
                // Opponent role and nickname are resolved through Parse from each storage entry's
                // idx rather than from account data.
                playerRole[k] = Singleton<AppMgr>.Instance.Parse.GetPlayerRoleNameFromIdx(Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[k].idx, true);
                playerNick[k] = Singleton<AppMgr>.Instance.Parse.GetPlayerNick(Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[k].idx);
                playerVal[k] = Singleton<AppMgr>.Instance.CardParse.GetPlayerAbilityFromIdx(Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[k].idx, Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[k].level, Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[k].grade).ToString() ;
                playerRate[k] = Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[k].CurrentSeasonStat.seasonRateAverage;
            }
            float tempDivide = Singleton<AppMgr>.Instance.Account.TodayMatchClub().CurSeasonStat.CurrentSeasonWin + Singleton<AppMgr>.Instance.Account.TodayMatchClub().CurSeasonStat.CurrentSeasonLose;
            if (tempDivide > 0)
            {
                clubWinrate = Singleton<AppMgr>.Instance.Account.TodayMatchClub().CurSeasonStat.CurrentSeasonWin /
                    tempDivide;
            }
            else
            {
                clubWinrate = 0;
            }
        }

        // The club index string is parsed back to an int to pick the atlas, and the sprite name is
        // the index plus "_300", so club 12 uses "12_300".
        ClubIconSprite.atlas = Singleton<AppMgr>.Instance.ResourceMgr.GetClubAtlasFromClubIdx(int.Parse(clubIdx));
        ClubIconSprite.spriteName = clubIdx + "_300";

        SideClubLabel.text = clubName;
        NickLabel.text = clubNick;
        SideLvLabel.text = "$" + clubEnterp;
        SideRankLabel.text = clubRank;

        for (int k = 0; k < playersLineUp.Length; k++)
        {
            playersLineUp[k].SetComponent(playerRole[k], playerNick[k], playerVal[k], playerRate[k]);
        }

        // The bar takes the 0 to 1 ratio, then the same value is scaled for the label, so 0.75
        // shows as 75%.
        WinRateProgress.value = clubWinrate;
        clubWinrate *= 100;
        winrateLabel.text = clubWinrate.ToString() + "%";

    }
}
