using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// League rank, player condition and stamina calculations.
/// </summary>
public class InhouseCalcurate
{
	// Slot 0 is the user's club and slot k the rival LeagueEnemyClubs[k-1]; RankArray[place] = slot.
	public void CurrentLeagueRankSort()
	{
		short[] rankArray = Singleton<AppMgr>.Instance.Account.CurrentLeague().RankArray;
		int[] points = new int[rankArray.Length];
		for(int i=0; i<points.Length; i++)
		{
			points[i] = Singleton<AppMgr>.Instance.Parse.GetWinPoints(ClubStat(i).CurrentSeasonWin);
		}
		for(short i=0; i<points.Length; i++)
		{
			short rank = 0;
			for(int j=0; j<points.Length; j++)
			{
				if(points[j] > points[i] || (points[j] == points[i] && j < i))
					rank++;
			}
			rankArray[rank] = i;
			ClubStat(i).CurrentSeasonRank = rank;
		}
	}

	LeagueStatContainer ClubStat(int slot)
	{
		if(slot == 0)
			return Singleton<AppMgr>.Instance.Account.CurrentLeagueStat();
		return Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(slot-1).CurSeasonStat;
	}

	// 0 normal, 1 good, 2 bad.
	public void SetPlayersCondition()
	{
		for(int i=0; i<Singleton<AppMgr>.Instance.Account.CurrentClub().playerStorage.Count; i++)
		{
			Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(i).conditionVal = (short)Random.Range(0, 3);
		}
	}

	// Runs after the round is counted, so the last round's matches are today's.
	public void SetPlayerStaminaAfterPlay()
	{
		MatchHistoryContainer[] matches = Singleton<AppMgr>.Instance.Account.LastRoundMatchData();
		for(int i=0; i<matches.Length; i++)
		{
			SpendAIPlayers(matches[i].RedSideIdx);
			SpendAIPlayers(matches[i].BlueSideIdx);
		}
	}

	void SpendAIPlayers(int slot)
	{
		if(slot == 0)
			return;
		List<PlayerStorageContainer> players = Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(slot-1).playerStorage;
		for(int i=0; i<players.Count; i++)
		{
			players[i].expireGame--;
			players[i].staminaVal--;
		}
	}

	public bool IsGoldEnough(int cost)
	{
		return Singleton<AppMgr>.Instance.Account.CurrentClub().Gold >= cost;
	}
}
