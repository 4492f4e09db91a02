/*
 * Builds and advances the save data held in the AppMgr account: a new user with three club slots,
 * a club's starting values, and each league season. AuthLeague and NewLeague both set the current
 * club's league grade, name, round, AI opponents and schedule. NewLeague first archives player
 * season stats, pays the champion reward and moves the grade up or down by final rank. AddClubData
 * fills the opponent list tier by tier through SetLeagueInAIClub, which gives each club five
 * players via CreatePlayer. MakeSchedule then pairs the user's club and those clubs for every
 * round.
 */
using UnityEngine;
using System.Collections.Generic; 
/// <summary>
/// 유저, 리그 생성 함수
/// </summary>
public class InhouseCreateUser
{
	#region 신규 유저 생성
	//신규유저를 생성한다.
	public void CrateNewUser(string nickName)
	{
		//유저 초기데이터
		Singleton<AppMgr>.Instance.Account.UserData	= new UserContainer ();
		
		
		// These writes go to the fresh UserContainer assigned just above, so anything from an
		// earlier user is gone; the UDID is derived from the nickname set here.
		Singleton<AppMgr>.Instance.Account.UserData.Nickname = nickName;
		Singleton<AppMgr>.Instance.Account.UserData.UDID = CustomUtility.CustomUniqueID.GetUniqueID(
			Singleton<AppMgr>.Instance.Account.UserData.Nickname);
		// Three club slots, valid indices 0 to 2. CrateNewUser only allocates this array, so
		// CreateBlankClubSlot must put a club into a slot before CreateClubData fills it.
		Singleton<AppMgr>.Instance.Account.UserData.ClubDatas = new PlayerClubContainer[3];
		
		
	}

	public void CreateBlankClubSlot(int slot)
	{
		// Replaces whatever the slot held; slot must be 0, 1 or 2, the size of the array made in
		// CrateNewUser.
		Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot] = new PlayerClubContainer();
	}
	
	/// <summary>
	/// Writes a new club's starting values into an existing slot; clubIdx is narrowed to short, so
	/// a value outside the short range wraps.
	/// </summary>
	public void CreateClubData(int slot, int clubIdx)
	{
		Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].ClubIdx = (short)clubIdx;
		Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].Stamina = 20;
		Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].Gold = 0;
		Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].Cash = 0;


		Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].Level = 1;
		// Four sponsor levels, all starting at 0; the loop repeats the zeroing a new short array
		// already has.
		Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].sponserLv = new short[4];
		for(int i=0; i<Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].sponserLv.Length; i++)
		{
			Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].sponserLv[i] = 0;			
		}
		
		// Six deck entries, only the first set to 10; the rest stay 0.
		Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].Decks = new short[6];
		Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].Decks [0] = 10;
		
		Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].CurrentCoachListIdx = 0;
		
		
		// Five starting slots holding the values 0 to 4 in order.
		Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].startingMemberListIdxs = new short[5];
		for(short i=0; i<Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].startingMemberListIdxs.Length; i++)
		{
			Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].startingMemberListIdxs[i]	= i;
		}
		
		
		// SecondProfitLevel gets three entries, all 0.
		Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].SecondProfitLevel 
			= new short[3];
		for(short i=0; i<Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].SecondProfitLevel.Length; i++)
		{
			Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].SecondProfitLevel[i] = 0;
		}		
		
		
		// Player and coach storage both start as empty lists.
		Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].playerStorage	= new List<PlayerStorageContainer> ();
		Singleton<AppMgr>.Instance.Account.UserData.ClubDatas[slot].coachStoarge =  new List<CoachContainer> ();
	}
	#endregion
	//리그개시
	public void AuthLeague()
	{
		// Starts the first season of the current club. Replacing curLeague and LeagueStat drops
		// any earlier league, and the single LeagueStatContainer added here is this season's stat
		// entry.
		Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague = new LeagueContainer ();
		Singleton<AppMgr>.Instance.Account.CurrentClub().LeagueStat = new List<LeagueStatContainer> ();
		Singleton<AppMgr>.Instance.Account.CurrentClub().LeagueStat.Add (new LeagueStatContainer ());
		
		Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade	= 1;
		// The league name is looked up under "L" plus the grade, e.g. grade 1 gives key "L1"; the
		// same key form indexes LeagueInfoData in MakeSchedule and AddClubData.
		Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueName	= DataMgr.Tables.LanNameData["L"
		+Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade.ToString()];

		Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.CurrentRound = 0;
		Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueEnemyClubs 
			= AddClubData(Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade);
		Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueSchedule 
			= MakeSchedule(Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade);
		
		// One rank slot per AI club plus one for the user's club, e.g. 9 opponents give 10
		// entries.
		Singleton<AppMgr>.Instance.Account.CurrentLeague().RankArray	= new short[Singleton<AppMgr>.Instance.Account.CurrentLeague().LeagueEnemyClubs.Count+1];

	}
	
	//새로운 리그 개시.
	public void NewLeague()
	{
		// Archives each stored player's season. The stat object gets the deposit and the grade
		// just played, then is added to SeasonHistory. A fresh object takes its place, so the
		// history keeps the old object itself.
		for (int i=0; i<Singleton<AppMgr>.Instance.Account.CurrentClub().playerStorage.Count; i++) 
		{
			Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(i).CurrentSeasonStat.seasonDeposit
				= Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(i).Deposit;
			Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(i).CurrentSeasonStat.leagueGrade
				= Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade;
			Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(i).SeasonHistory.Add(
				Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(i).CurrentSeasonStat);
			Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(i).CurrentSeasonStat
				= new PlayerSeasonDataContainer();
		}
		
		// The key is built from the grade of the season that just ended, before the promotion or
		// relegation below, so the reward and TeamMax lookups use the finished league.
		string grade	= "L"+Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade.ToString();
		//보상
		
		//우승 일 경우 골드 보상
		if (Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonRank == 0) 
		{
			// Rank 0 is first place and earns that grade's ChampGold in addition to promotion.
			Singleton<AppMgr>.Instance.Account.CurrentClub().Gold += DataMgr.Tables.LeagueRwdInfoData[grade]["ChampGold"];
		}
		
		// Ranks 0 and 1 move up one grade, capped at 10; e.g. rank 1 in grade 10 stays in grade
		// 10.
		if(Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonRank < 2)
		{
			if(Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade < 10)
			{
				Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade ++ ;
			}
		}
		else if((Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonRank 
			> (DataMgr.Tables.LeagueInfoData[grade]["TeamMax"]-3))
			&& Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade>1)
		{
			// Relegation covers ranks above TeamMax minus 3, e.g. TeamMax 9 gives ranks 7, 8 and
			// 9, and never goes below grade 1.
			Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade --;
		}
		// The new season's blank stat entry, added after the finished season's rank is read.
		Singleton<AppMgr>.Instance.Account.CurrentClub().LeagueStat.Add(new LeagueStatContainer());
	
		
		// From here the setup matches AuthLeague's but keeps the possibly changed grade, so name,
		// opponents and schedule belong to the new league.
		Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueName	= DataMgr.Tables.LanNameData["L"
		+Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade.ToString()];

		Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.CurrentRound = 0;
		Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueEnemyClubs 
			= AddClubData(Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade);
		Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueSchedule 
			= MakeSchedule(Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade);

		// RankArray is rebuilt for the new league's opponent count.
		Singleton<AppMgr>.Instance.Account.CurrentLeague().RankArray	= new short[Singleton<AppMgr>.Instance.Account.CurrentLeague().LeagueEnemyClubs.Count+1];

	}

	//리그 스케줄 생성.
	List<ScheduleContainer> MakeSchedule(int leagueGrade)
	{
		// Builds TotalGame rounds, each holding matchesPerRound matches. Club index 0 is the
		// user's club, and 1 to max are the AI clubs in LeagueEnemyClubs order.
		List<ScheduleContainer> schedule = new List<ScheduleContainer>();
		int max = DataMgr.Tables.LeagueInfoData["L"+leagueGrade.ToString()]["TeamMax"];
		// count is the number of clubs including the user's club, e.g. TeamMax 9 gives 10 clubs and
		// 5 matches per round.
		int count = max + 1;
		int matchesPerRound = count/2;
		int TotalGame =  DataMgr.Tables.LeagueInfoData["L"+leagueGrade.ToString()]["TotalGame"];

		short[] rivalOrder = new short[max];
		// Random.Range with int arguments excludes the upper bound, so the start value is 1 to
		// max.
		int random = Random.Range(1, count);
		

		for(int i=0; i<TotalGame; i++)
		{
			ScheduleContainer scheduleContainer = new ScheduleContainer();
			scheduleContainer.round = (i+1);
			scheduleContainer.leagueMatch = new MatchHistoryContainer[matchesPerRound];
			// Fills rivalOrder with a rotation of 1 to max, e.g. max 9 and random 3 give
			// 4,5,6,7,8,9,1,2,3; the loop adds max to random.
			for(short j=0; j<rivalOrder.Length; j++)
			{
				rivalOrder[j] = (short)(random % max +1);
				random++;
			}
			// One extra step shifts the next round's rotation by one. Without it, random would
			// only grow by max, and every round would get the same order.
			random++;



			for(int j=0; j<scheduleContainer.leagueMatch.Length; j++)
			{
				scheduleContainer.leagueMatch[j] = new MatchHistoryContainer();
				scheduleContainer.leagueMatch[j].leagueType = 0;

				// Match 0 always pits the user's club (index 0) against the first club in the
				// rotation, on a random side; PlayLeague plays it and MatchBattle is never called
				// for it.
				if(j==0)
				{
					// Random.Range(0,2) gives 0 or 1, matched against the RED and BLUE constants.
					int side = Random.Range(0,2);

					switch(side)
					{
					case DataType.TeamType.RED:
						scheduleContainer.leagueMatch[j].RedSideIdx	= 0;
						scheduleContainer.leagueMatch[j].BlueSideIdx = rivalOrder[0];
						break;
					case DataType.TeamType.BLUE:
						scheduleContainer.leagueMatch[j].RedSideIdx	= rivalOrder[0];
						scheduleContainer.leagueMatch[j].BlueSideIdx = 0;
						break;

					}
				}
				else
				{
					scheduleContainer.leagueMatch[j].RedSideIdx	= rivalOrder[j];
					// Pairs entry j with entry j+matchesPerRound-1; e.g. 5 matches pair 1 with 5, 2
					// with 6, 3 with 7, 4 with 8.
					scheduleContainer.leagueMatch[j].BlueSideIdx = rivalOrder[j+(matchesPerRound-1)];
				}
			}

			schedule.Add (scheduleContainer);
		}

		return schedule;
	}



	#region 상대팀 리그 생성.
	/// <summary>
	/// The A, B and C lists below are filled and never read; the clubs come from SetLeagueInAIClub.
	/// </summary>
	List<AIClubContainer> AddClubData(short leagueNumber)
	{
		List<AIClubContainer>	newList	= new List<AIClubContainer>();

		List<string> C_ClubList	= new List<string> ();
		List<string> A_ClubList	= new List<string> ();
		List<string> B_ClubList	= new List<string> ();


		for(int i=0; i< DataMgr.Tables.LeagueInfoData["L"+leagueNumber.ToString()]["ACnt"]; i++)
		{
			A_ClubList.Add(i.ToString()+"A");
		}


		for(int i=0; i< DataMgr.Tables.LeagueInfoData["L"+leagueNumber.ToString()]["BCnt"]; i++)
		{
			B_ClubList.Add(i.ToString()+"B");
		}


		for(int i=0; i< DataMgr.Tables.LeagueInfoData["L"+leagueNumber.ToString()]["CCnt"]; i++)
		{
			C_ClubList.Add(i.ToString()+"C");
		}

		
		// Tiers are added S, A, B, then C, so LeagueEnemyClubs holds clubs in that order and
		// schedule index n refers to element n-1.
		SetLeagueInAIClub(ref newList, "L", "S", leagueNumber);
		SetLeagueInAIClub(ref newList, "L", "A", leagueNumber);
		SetLeagueInAIClub(ref newList, "L", "B", leagueNumber);
		SetLeagueInAIClub(ref newList, "L", "C", leagueNumber);



		return newList;
	}



	/// <summary>
	/// Picks LeagueInfoData[key][tier] distinct clubs from candidates 1 to the tier's Cnt value.
	/// IDs read like "1" + grade + "00" + candidate + tier, e.g. grade 3, candidate 2, tier A gives
	/// "13002A", which must exist in AIClubData. The pick count must not exceed the candidate
	/// count, or leagueList[pick] fails on the emptied list.
	/// </summary>
	void SetLeagueInAIClub(ref List<AIClubContainer> lcc, string leagueType, string tier, short leagueNumber)
	{
		List<string> leagueList	= new List<string> ();
		string key	= leagueType+leagueNumber.ToString ();
		string key2	= tier+"Cnt";

		for(int i=1; i<DataMgr.Tables.LeagueInfoData[key][key2]+1; i++)
		{
			leagueList.Add(i.ToString ()+tier);
		}
		for(int i=0; i< DataMgr.Tables.LeagueInfoData[key][tier]; i++)
		{
			
			int pick	= Random.Range(0, leagueList.Count);
			string aiClubIdx	= "1"+leagueNumber.ToString()+"00"+leagueList[pick];
			
			AIClubContainer newClub	= new AIClubContainer();
			newClub.ClubAIID			= aiClubIdx;
			// ClubIdx is stored as text in the table and must parse as a short.
			newClub.ClubIdx		= short.Parse(DataMgr.Tables.AIClubData[aiClubIdx]["ClubIdx"]);
			newClub.ClubAIName		= DataMgr.Tables.AIClubData[aiClubIdx]["ClubName"];
			
			
			newClub.playerStorage	= new List<PlayerStorageContainer> ();
			// Players are added in Top, Jug, Mid, Adc, Sup order, so storage indices 0 to 4 line
			// up with the starting slots set below.
			CreatePlayer(ref newClub.playerStorage, aiClubIdx, "Top", leagueNumber);
			CreatePlayer(ref newClub.playerStorage, aiClubIdx, "Jug", leagueNumber);
			CreatePlayer(ref newClub.playerStorage, aiClubIdx, "Mid", leagueNumber);
			CreatePlayer(ref newClub.playerStorage, aiClubIdx, "Adc", leagueNumber);
			CreatePlayer(ref newClub.playerStorage, aiClubIdx, "Sup", leagueNumber);

			// Removing the used candidate keeps later picks in this tier distinct.
			leagueList.RemoveAt(pick);
			
			
			newClub.startingMemberListIdxs = new short[5];
			
			for(short j=0; j<newClub.startingMemberListIdxs.Length; j++)
			{
				newClub.startingMemberListIdxs[j] = j;			
			}
			newClub.CurSeasonStat			= new LeagueStatContainer();
			
			lcc.Add (newClub);
		}

	}

	//ai클럽에 소속된 팀원들 생성
	void CreatePlayer(ref List<PlayerStorageContainer> lpsc, string aiClubIdx, string posistionIdx, short leagueGrade)
	{
		// Builds one AI player at level 1 and grade 0 with 80 of 80 games left; idx is read from
		// the club's column for the position, and the season stat records the league grade.
		PlayerStorageContainer aiPlayer = new PlayerStorageContainer ();
		aiPlayer.CurrentSeasonStat	= new PlayerSeasonDataContainer();
		
		aiPlayer.CurrentSeasonStat.leagueGrade			= leagueGrade;
		aiPlayer.CurrentSeasonStat.InfoVal				= 0;
		aiPlayer.CurrentSeasonStat.seasonKill			= 0;
		aiPlayer.CurrentSeasonStat.seasonDeath			= 0;
		aiPlayer.CurrentSeasonStat.seasonAssist			= 0;
		aiPlayer.CurrentSeasonStat.seasonRateAverage	= 0;
		
		aiPlayer.idx				= DataMgr.Tables.AIClubData[aiClubIdx][posistionIdx];
		aiPlayer.staminaVal			= 99;
		aiPlayer.conditionVal		= 0;
		aiPlayer.level				= 1;
		aiPlayer.exp				= 0;
		aiPlayer.grade				= 0;
		aiPlayer.totalExpireGame	= 80;
		aiPlayer.expireGame			= 80;
		aiPlayer.Deposit	= 0;
		lpsc.Add(aiPlayer);

	}
	#endregion

}
