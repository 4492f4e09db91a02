/*
 * Formats game values for display and resolves names, colors, faces and club data from table
 * indexes. Some methods are plain conversions, such as seconds to a clock string or a number to a
 * short thousands form. The rest read DataMgr.Tables directly or go through AppMgr's AccountMgr
 * for the current club, its starting lineup and the league. The KDA methods turn season kill,
 * death and assist counts into a per-game score.
 */
using UnityEngine;

public class ParseMgr : AdvanceNativeManager
{

    public override void Intialization()
    {
    }
    public override void Begin()
    {
    }

    public string GetTime(int sec)
    {
        //clockTime
        System.TimeSpan t = System.TimeSpan.FromSeconds(sec);

        // Only the minute and second parts are shown, so hours drop out: 3725 seconds becomes
        // "02:05".
        string answer = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);

        return answer;

    }

    public string GetK(float val)
    {
        // The float is truncated to int first, so 1999.9 becomes "1k".
        return TransValToK((int)val);
    }

    public string GetK(int val)
    {
        return TransValToK(val);
    }

    private string TransValToK(int val)
    {
        // Values of 1000 and up are shown in whole thousands by integer division, so 1999 gives
        // "1k"; anything below 1000 is printed as is.
        if (val >= 1000)
        {
            return (val / 1000).ToString()+"k";
        }
        else 
        {
            return val.ToString();
        }
    }

    public string GetDepositString(int val)
    {
        string valStr = string.Empty;

        // The test is strictly above 1000 and the suffix is uppercase, so 1000 shows as "1000" and
        // 2500 as "2K".
        if (val > 1000)
        {
            valStr = (val/1000).ToString();
            valStr += "K";
        }
        else
        {
            valStr = val.ToString();
        }

        return valStr;
    }

    public string GetClubNameFromidx(short idx) 
    {
        return DataMgr.Tables.ClubBasicData[idx]["Name"];
    }

    public string GetPlayerNick(string idx)
    {
        return DataMgr.Tables.PlayerCardData[idx].Nickname;
    }

    public string GetPlayerFullName(string idx) 
    {
        return DataMgr.Tables.PlayerCardData[idx].Fullname;
    }

    public string GetPlayerRoleNameFromIdx(string idx, bool isShort)
    {
        return GetRoleNameFromRoleIdx(DataMgr.Tables.PlayerCardData[idx].Role, isShort);
    }

    public Color GetRoleColor(short role) 
    {
        float colorR = 0;
        float colorG = 0;
        float colorB = 0;

        switch (role) {

            //TOP
            case 1:
                colorR = 255.0f;
                colorG = 139.0f;
                colorB = 139.0f;
                break;

            case 2:
                colorR = 165.0f;
                colorG = 255.0f;
                colorB = 129.0f;
                break;

            case 3:
                colorR = 255.0f;
                colorG = 223.0f;
                colorB = 129.0f;
                break;


            case 4:
                colorR = 255.0f;
                colorG = 255.0f;
                colorB = 139.0f;
                break;

            case 5:
                colorR = 255.0f;
                colorG = 139.0f;
                colorB = 228.0f;
                break;
        }
       

        // Unity Color components are 0 to 1, so the 0 to 255 values are scaled down. An unknown
        // role gives black.
        return new Color(colorR / 255.0f, colorG / 255.0f, colorB / 255.0f, 1.0f);
    

    }

    /// <summary>
    /// Turns a zero-based rank into an ordinal, so 0 is "1st"; anything outside 0 to 9 gives an
    /// empty string.
    /// </summary>
    public string GetRankString(int rankVal) 
    {
        
        switch (rankVal){
            case 0:
                return "1st";
            case 1:
                return "2nd";
            case 2:
                return "3rd";

            case 3:
                return "4th";

            case 4:
                return "5th";

            case 5:
                return "6th";

            case 6:
                return "7th";

            case 7:
                return "8th";

            case 8:
                return "9th";

            case 9:
                return "10th";
        }

        return string.Empty;
    }

    public string GetGoldString(string val)
    {
        // The "n0" format adds group separators for the current culture and no decimals, e.g.
        // 1234567 as "1,234,567"; int.Parse throws on text that is not a number.
        return string.Format("{0:n0}", int.Parse(val));
    }

    public string GetGoldString(int val) {
        return string.Format("{0:n0}", val);
    }


    public short GetFaceType(string idx)
    {
        return DataMgr.Tables.PlayerCardData[idx].FaceType;
    }

    public short GetFaceTypeFromTodayMatchClubSlot(int slot) 
    {
        return GetFaceType(Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[slot].idx);
    }

    /// <summary>
    /// The starting slot maps through startingMemberListIdxs to a storage index and then to the
    /// card record; the two methods below take the same path.
    /// </summary>
    public string GetNickFromStartingSlot(int slot) 
    {
        return Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs[slot]).Nickname;
    }

    public short GetFaceTypeFromStartingSlot(int slot) 
    {
       return Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs[slot]).FaceType;
    
    }

    public short GetClubIdxFromStartingSlot(int slot)
    {
        return Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs[slot]).ClubIdx;
    
    }

    public string GetRoleNameFromRoleIdx(short roleIdx, bool isShort) {
        string answer = string.Empty;

        switch (roleIdx) {
            case 1:  //TOP
                answer = "TOP";
                break;

            case 2:  //JG
                answer = "JUG";
                break;

            case 3:  //MD
                answer = "MID";
                break;

            case 4:  //AD
                answer = "ADC";
                break;

            case 5:  //SP
                answer = "SUP";
                break;

        }

        // The short form is the first letter, e.g. "J" for role 2.
        if (isShort)
        {
            return answer.Substring(0, 1);
        }
        else
        {
            return answer;
        }
    }

    /// <summary>
    /// Kills plus assists over deaths, or just kills plus assists when there are no deaths, then
    /// divided by games played; with no games played the result is 0.
    /// </summary>
    public float GetUserClubKDA() {
        float retVal = 0;
        int cnt = Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonWin + Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonLose;
        if (cnt > 0)
        {
            if (Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonDeaths == 0)
            {
                retVal = Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonKills + Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonAssists;
            }
            else 
            {
                // Float division: 7 over 2 gives 3.5.
                retVal = (float)(Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonKills + Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonAssists)/Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonDeaths;
            }

            // Spreads the ratio over the season's games: 3.5 over 4 games gives 0.875.
            retVal /= cnt;
        }
        else 
        {
            retVal = 0;
        }
        return retVal;
    }

    /// <summary>
    /// Same formula as GetUserClubKDA, applied to the CurSeasonStat of the AI club at the given
    /// league slot.
    /// </summary>
    public float GetEnemyClubKDA(int clubSlot)
    {
        float retVal = 0;
        int cnt = Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).CurSeasonStat.CurrentSeasonWin + Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).CurSeasonStat.CurrentSeasonLose;
        if (cnt > 0)
        {
            if (Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).CurSeasonStat.CurrentSeasonDeaths == 0)
            {
                retVal = Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).CurSeasonStat.CurrentSeasonKills + Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).CurSeasonStat.CurrentSeasonAssists;
            }
            else
            {
                retVal = (float)(Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).CurSeasonStat.CurrentSeasonKills + Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).CurSeasonStat.CurrentSeasonAssists) / Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).CurSeasonStat.CurrentSeasonDeaths;
            }

            retVal /= cnt;
        }
        else
        {
            retVal = 0;
        }
        return retVal;
    }

    public float GetUserClubWinRate() 
    { 
        float retVal = 0;
        return retVal;
    }

    /// <summary>
    /// Counts seasons finished at rank 0, which GetRankString shows as "1st".
    /// </summary>
    public int GetUserClubLeagueRank1Count() 
    {
        int cnt = 0;
        for (int i = 0; i < Singleton<AppMgr>.Instance.Account.CurrentClub().LeagueStat.Count; i++)
        {
            if (Singleton<AppMgr>.Instance.Account.CurrentClub().LeagueStat[i].CurrentSeasonRank == 0)
            {
                cnt++;
            }
        }
        return cnt;
    }

    public int GetTodayMatchAIClubEnterprise() 
    {
        // Ev is kept as text in the AI club table and parsed here; int.Parse throws if it is not a
        // number.
        return int.Parse(DataMgr.Tables.AIClubData[Singleton<AppMgr>.Instance.Account.TodayMatchClub().ClubAIID]["Ev"]);
    }

    public int GetAIClubEnterprise(int enemySlot)
    {
        return int.Parse(DataMgr.Tables.AIClubData[Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(enemySlot).ClubAIID]["Ev"]);
    }


    /// <summary>
    /// Three league points per win.
    /// </summary>
    public int GetWinPoints(int winCnt) {
        return winCnt * 3;
    }
}
