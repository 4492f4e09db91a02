/*
 * Gives the rest of the game one place to read and change the current user's club, league, roster
 * and stamina. Almost every accessor starts from the club at
 * UserData.ClubDatas[UIManager.Instance.CurDataSlotNum], so changing that slot number redirects
 * all of them at once. League lookups go from the club to curLeague and then to its schedule at
 * CurrentRound. Player lookups go from a storage or starting slot to a card record in
 * DataMgr.Tables. GetRatings and SetRwdExpPlayPlayer combine these lookups with table data to
 * produce a match rating and post-match experience.
 */
using UnityEngine;
using System.Collections.Generic;

public class AccountMgr : AdvanceNativeManager 
{
    /// <summary>
    /// Save data for every slot; the active club is picked from ClubDatas by CurDataSlotNum.
    /// </summary>
    public UserContainer UserData;
    public override void Intialization()
    {
    }
    public override void Begin()
    {
    }

    /// <summary>
    /// The league info key is "L" plus the current league grade, so grade 3 reads row "L3".
    /// </summary>
    public int GetLeagueStaminaCost()
    {
        return DataMgr.Tables.LeagueInfoData["L" + CurrentLeague().LeagueGrade.ToString()]["StaminaCost"];
    }

    /// <summary>
    /// Adds cost but caps stamina at 20: with stamina 15, a cost of 3 gives 18 and a cost of 8
    /// gives 20.
    /// </summary>
    public void ChargeStamina(int cost) {
        if (CurrentClub().Stamina+cost < 20)
        {
            CurrentClub().Stamina += cost;
        }
        else
        {
            CurrentClub().Stamina = 20;
        }
    }

    /// <summary>
    /// No cap or floor is applied here, unlike ChargeStamina.
    /// </summary>
    public void UseStamina(int cost)
    {
        CurrentClub().Stamina -= cost;
    }

    public int GetStamina() 
    {
        return CurrentClub().Stamina;
    }


    public string GetNickName() {
        return UserData.Nickname;
    }

    /// <summary>
    /// Treats the last LeagueStat entry as the current season; an empty list makes the index -1.
    /// </summary>
    public LeagueStatContainer CurrentLeagueStat() {
        return CurrentClub().LeagueStat[CurrentClub().LeagueStat.Count-1];
    }

    /// <summary>
    /// CurDataSlotNum is read on every call rather than cached, so each accessor follows the slot
    /// as soon as it changes.
    /// </summary>
    public PlayerClubContainer CurrentClub() {
        return UserData.ClubDatas[UIManager.Instance.CurDataSlotNum];
    }

    public AIClubContainer  CurrentLeagueEnemyClub(int slot) { 
        return CurrentLeague().LeagueEnemyClubs[slot];
    }

    public short CurrentClubLeagueRank() {
        short retVal = 0;

        short worThanMyClubCnt = 0;
        for (int i = 0; i < CurrentLeague().LeagueEnemyClubs.Count; i++)
        {
        }

        return retVal;
    }

    public LeagueContainer CurrentLeague()
    {
        return CurrentClub().curLeague;
    }

    public List<ScheduleContainer> CurrentLeagueSchedule() {
        return CurrentLeague().LeagueSchedule;
    }

    /// <summary>
    /// Today's schedule is the entry at CurrentRound, so rounds are zero-based indexes into
    /// LeagueSchedule.
    /// </summary>
    public ScheduleContainer CurrentLeagueTodaySchedule() {
        return CurrentLeague().LeagueSchedule[CurrentRound()];
    }

    public short CurrentRound() {
        return CurrentLeague().CurrentRound;
    }

    /// <summary>
    /// Side index 0 is the user, so an enemy side index is one-based and 1 is subtracted to reach
    /// LeagueEnemyClubs; e.g. RedSideIdx 3 gives LeagueEnemyClubs[2].
    /// </summary>
    public AIClubContainer TodayMatchClub() {
        return CurrentLeague().LeagueEnemyClubs[MatchClubSlotEnemyFromRound(CurrentRound())-1];
    }

    public MatchHistoryContainer MatchClubSlotFromRound(int round, int matchSlot)
    {
        return CurrentLeague().LeagueSchedule[round].leagueMatch[matchSlot];
    }

    public MatchHistoryContainer[] TodayMatchData()
    {
        return CurrentLeague().LeagueSchedule[CurrentRound()].leagueMatch;
    }

    /// <summary>
    /// Reads the entry before CurrentRound; in round 0 this index is -1.
    /// </summary>
    public MatchHistoryContainer[] LastRoundMatchData()
    {
        return CurrentLeague().LeagueSchedule[CurrentRound()-1].leagueMatch;
    }

    /// <summary>
    /// The user's own match is stored at leagueMatch slot 0 in each round.
    /// </summary>
    public MatchHistoryContainer MyMatchHistoryFromRound(int round) {
        return MatchClubSlotFromRound(round, 0);
    }

    /// <summary>
    /// Looks at the first match of the round and returns whichever side is not the user's index 0;
    /// if neither side is 0 it returns 10.
    /// </summary>
    public int MatchClubSlotEnemyFromRound(int round)
    {
        if (CurrentLeague().LeagueSchedule[round].leagueMatch[0].BlueSideIdx == 0)
        {
            return CurrentLeague().LeagueSchedule[round].leagueMatch[0].RedSideIdx;
        }
        else if (CurrentLeague().LeagueSchedule[round].leagueMatch[0].RedSideIdx == 0)
        {
            return CurrentLeague().LeagueSchedule[round].leagueMatch[0].BlueSideIdx;
        }

        return 10;
    }

    /// <summary>
    /// CurrentPlayerStorageLastIndex gives the index of the entry added here.
    /// </summary>
    public void AddToCurrentPlayerStorage(PlayerStorageContainer psc) {
        UserData.ClubDatas[UIManager.Instance.CurDataSlotNum].playerStorage.Add(psc);
    }

    public int CurrentPlayerStorageLastIndex() {
        return UserData.ClubDatas[UIManager.Instance.CurDataSlotNum].playerStorage.Count-1;
    }

    public PlayerContainer CurrentPlayerInStorage(int slot)
    {
        return DataMgr.Tables.PlayerCardData[UserData.ClubDatas[UIManager.Instance.CurDataSlotNum].playerStorage[slot].idx];
    }

    public PlayerContainer CurrentPlayerInStarting(int slot)
    {
        return DataMgr.Tables.PlayerCardData[(GetPlayerFromStartingSlot(slot).idx)];
    }
    
    /// <summary>
    /// Integer average of nine card stats, so a sum of 500 gives 55; each term calls
    /// CurrentPlayerInStorage again.
    /// </summary>
    public int CurrentPlayerAbilityInStorage(int slot)
    {
        int abilitySum = 0;
        abilitySum = CurrentPlayerInStorage(slot).CSValue + CurrentPlayerInStorage(slot).PositioningValue + CurrentPlayerInStorage(slot).ReactionVelocityValue + CurrentPlayerInStorage(slot).MentalValue + CurrentPlayerInStorage(slot).HealthValue + CurrentPlayerInStorage(slot).RoleVal1 + CurrentPlayerInStorage(slot).RoleVal2 + CurrentPlayerInStorage(slot).RoleVal3 + CurrentPlayerInStorage(slot).RoleVal4;

        return abilitySum / 9;
    }

    public string CurrentPlayerGradeType(int slot)
    {
        return DataType.PlayerRoleType.CardType[CurrentPlayerInStorage(slot).CardType];
    }

    /// <summary>
    /// Starting slots hold indexes into playerStorage, so this goes from starting slot to storage
    /// index to entry; SetLane writes those indexes.
    /// </summary>
    public PlayerStorageContainer GetPlayerFromStartingSlot(int slot)
    {
        return UserData.ClubDatas[UIManager.Instance.CurDataSlotNum].playerStorage[UserData.ClubDatas[UIManager.Instance.CurDataSlotNum].startingMemberListIdxs[slot]];
    }

    public PlayerStorageContainer GetPlayerFromStorage(int slot) {
        return UserData.ClubDatas[UIManager.Instance.CurDataSlotNum].playerStorage[slot];
    }

    public PlayerSeasonDataContainer GetStartingCurSeasonHistoryFromSlot(int slot)
    {
        return GetPlayerFromStartingSlot(slot).CurrentSeasonStat;    
    }

    public PlayerSeasonDataContainer GetPlayerCurSeasonHistoryFromSlot(int slot)
    {
        return GetPlayerFromStorage(slot).CurrentSeasonStat;
    }

    /// <summary>
    /// laneType is the starting slot index and slotNum the storage index it will point to.
    /// </summary>
    public void SetLane(int laneType, short slotNum)
    {
        UserData.ClubDatas[UIManager.Instance.CurDataSlotNum].startingMemberListIdxs[laneType] = slotNum;
    }

    /// <summary>
    /// Level 0 yields 0; otherwise Profit, Win and Champion are added to level times LvBonus, e.g.
    /// 100 + 50 + 200 plus 2 × 30 gives 410.
    /// </summary>
    public int GetSponserIncome(int slot)
    {
        int profit = 0;

        if (UserData.ClubDatas[UIManager.Instance.CurDataSlotNum].sponserLv[slot] == 0) {
            return profit; 
        }

        profit = int.Parse(DataMgr.Tables.SponserData[slot]["Profit"])+int.Parse(DataMgr.Tables.SponserData[slot]["Win"]) + int.Parse(DataMgr.Tables.SponserData[slot]["Champion"]) + UserData.ClubDatas[UIManager.Instance.CurDataSlotNum].sponserLv[slot] * int.Parse(DataMgr.Tables.SponserData[slot]["LvBonus"]);

        return profit;
    }

    /// <summary>
    /// Sums four parts: league grade, today's enemy rank, the club's own rank and a random
    /// popularity term built from the starting members' PopValue.
    /// </summary>
    public int GetRatings()
    {
        int retVal = 0;

        // Example: league grade 3 gives a bonus of 0.3, so leagueRating is 7500.
        float leagueBonus = CurrentClub().curLeague.LeagueGrade*0.1f;
        float playerBonus = 0;
        for (int i = 0; i < CurrentClub().startingMemberListIdxs.Length; i++)
        {
            playerBonus += CurrentPlayerInStarting(i).PopValue;
        }
        // 인기도 포함 보너스
        playerBonus *= 0.002f;


        int leagueRating = (int)(25000*leagueBonus);

        int enemyRankRating = 0 ;
        // A rank of 0 or below adds nothing; a rank of 4 adds 4000.
        if (TodayMatchClub().CurSeasonStat.CurrentSeasonRank > 0)
        {
            enemyRankRating = (int)(10000*(TodayMatchClub().CurSeasonStat.CurrentSeasonRank * 0.1f));
        }

        int myRankRating = 0 ;
        if (CurrentClubLeagueRank() > 0)
        {
            myRankRating = (int)(10000*(CurrentClubLeagueRank()*0.1f));
        }

        // A starting lineup with total PopValue 500 gives playerBonus 1.0, so popMin is 20000 and
        // popMax 40000.
        int popMin = (int)(20000 * playerBonus);
        int popMax = (int)(40000 * playerBonus);

        // Random.Range with ints leaves out the upper bound, and it returns popMin when both
        // bounds are equal (zero popularity).
        int randomPop = UnityEngine.Random.Range(popMin, popMax);

        retVal = leagueRating + enemyRankRating + myRankRating + randomPop;

        return retVal;
    }

    /// <summary>
    /// Last viewer count times grade over 100, truncated: 50000 viewers in grade 3 gives 1500.
    /// </summary>
    public int GetRatingsIncome()
    {
        return (int)(Singleton<AppMgr>.Instance.Account.CurrentClub().LastViewer * (CurrentClub().curLeague.LeagueGrade * 0.01f));
    }


    /// <summary>
    /// Sum of Deposit over every stored player; 0 for an empty roster.
    /// </summary>
    public int GetEnterpriseValue() {
        int evBonus = 0;
        for (int i = 0; i < Singleton<AppMgr>.Instance.Account.CurrentClub().playerStorage.Count; i++)
        {
            evBonus += Singleton<AppMgr>.Instance.Account.CurrentClub().playerStorage[i].Deposit;
        }
        return evBonus;
    }

    public int GetClubPopPoint()
    {
        int bonus = 0;
        for (int i = 0; i < Singleton<AppMgr>.Instance.Account.CurrentClub().playerStorage.Count; i++)
        {
            bonus += Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(i).PopValue;
        }
        return bonus;       
    }

    /// <summary>
    /// True as soon as any stored player has expireGame 0; IsUnContractStartPlayer checks only the
    /// starting lineup.
    /// </summary>
    public bool IsUnContractPlayer()
    {
        for (int i = 0; i < Singleton<AppMgr>.Instance.Account.CurrentClub().playerStorage.Count; i++)
        {
            if (Singleton<AppMgr>.Instance.Account.CurrentClub().playerStorage[i].expireGame == 0) 
            {
                return true;
            }
        }
        return false;
    }

    public bool IsUnContractStartPlayer()
    {
        for (int i = 0; i < Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs.Length; i++)
        {
            if (Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(i).expireGame == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The reward row key joins leagueType and grade, e.g. "L" and 3 give "L3"; a win reads Rwd1Exp
    /// and a loss Rwd2Exp.
    /// </summary>
    public void SetRwdExpPlayPlayer(string leagueType, short leagueGrade, bool isWin)
    {
        string dataIdx = leagueType+leagueGrade.ToString();
        int rwdExp = 0;
        if (isWin)
        {
            rwdExp = DataMgr.Tables.LeagueRwdInfoData[dataIdx]["Rwd1Exp"];
        }
        else
        {
            rwdExp = DataMgr.Tables.LeagueRwdInfoData[dataIdx]["Rwd2Exp"];
        }

        int nextExp = 0;
        for (int i = 0; i < Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs.Length; i++)
        {
            Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(i).exp += (short)rwdExp;

            nextExp = DataMgr.Tables.PlayerExpData[Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(i).level];
            // Leveling needs experience strictly above the table value for the current level, and
            // the surplus carries over; at most one level is gained per call, so any excess beyond
            // the next threshold waits for a later reward.
            if (Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(i).exp > nextExp)
            {
                Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(i).exp -= (short)nextExp;
                Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(i).level++;
            }
        }
    }
}
