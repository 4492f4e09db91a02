/*
 * Plays one league round and settles its results on the account. PlayLeague scores the user's
 * starters against the day's opponent with CalculateWinDice, gives that chance to
 * RoundMgr.RunRound for match 0, resolves every other scheduled match between AI clubs in
 * MatchBattle, and books viewer income. CalculateWinDice turns two CalculateWinPoint totals into
 * team B's win chance and reports each side's highest-scoring player. LeagueResult uses
 * RoundMgr.IsRoundWin to pay match rewards and sponsor income, advances CurrentRound, and resets
 * condition and stamina through InhouseServer.
 */
using UnityEngine;
using System.Collections.Generic;

public class InhousePlay
{

	
	public void PlayLeague()
	{
		// Receive each side's best-player index from CalculateWinDice; 0 stays if no player scores
		// above 0.
		int tmpAteamKeyPlayer	= 0;
		int tmpBteamKeyPlayer	= 0;
		// The user's starters play, in lane order, so the key player is a lane slot.
		List<PlayerStorageContainer> starters = new List<PlayerStorageContainer> ();
		for (int i=0; i<Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs.Length; i++)
			starters.Add (Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(i));
		// Passing true makes CalculateWinPoint spend one game and one stamina point from each
		// starter; the opponent's players are not charged.
		int canPlayerWinDice = CalculateWinDice (true, Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage,
		                                         starters, 
		                                         ref tmpAteamKeyPlayer,
		                                         ref tmpBteamKeyPlayer);
		
		// The user's club goes in as team B, so team A is the opponent; a win shows the user's key player.
		Singleton<AppMgr>.Instance.RoundMgr.RunRound(0, canPlayerWinDice, tmpBteamKeyPlayer, tmpAteamKeyPlayer);

		//다른 경기는 여기서 계산.
		for (int i=1; i<Singleton<AppMgr>.Instance.Account.TodayMatchData().Length; i++)
		{
			// Starts at 1 because match 0 is the user's, played above.
			MatchBattle(i);
		}
		// Viewer income is added to gold here, while LastSponserIncome, LastGold and LastExp are
		// cleared until LeagueResult sets them.
		int viewer = Singleton<AppMgr>.Instance.Account.GetRatings();
		Singleton<AppMgr>.Instance.Account.CurrentClub().totalRatings += viewer;
		Singleton<AppMgr>.Instance.Account.CurrentClub().LastViewer =viewer;
		Singleton<AppMgr>.Instance.Account.CurrentClub().LastViewerIncome = Singleton<AppMgr>.Instance.Account.GetRatingsIncome();
		Singleton<AppMgr>.Instance.Account.CurrentClub().LastSponserIncome	=0;
		Singleton<AppMgr>.Instance.Account.CurrentClub().LastGold = 0;
		Singleton<AppMgr>.Instance.Account.CurrentClub().LastExp = 0;
		
		Singleton<AppMgr>.Instance.Account.CurrentClub().totalRatingIncome += Singleton<AppMgr>.Instance.Account.CurrentClub().LastViewerIncome;
		Singleton<AppMgr>.Instance.Account.CurrentClub().Gold += Singleton<AppMgr>.Instance.Account.CurrentClub().LastViewerIncome;
		
		
	}
	//타클럽간 경기승부로 기록계산.
	void MatchBattle(int matchRound)
	{
		// Schedule indices count the user's club as 0, so subtracting 1 gives the position in
		// LeagueEnemyClubs; e.g. side index 3 is enemy club 2.
		short RedAIClubIdx	 = (short)(Singleton<AppMgr>.Instance.Account.CurrentLeagueTodaySchedule().leagueMatch [matchRound].RedSideIdx - 1); 
		short BlueAIClubIdx = (short)(Singleton<AppMgr>.Instance.Account.CurrentLeagueTodaySchedule().leagueMatch [matchRound].BlueSideIdx-1); 
		
		int tmpRedAIKeyPlayer = 0;
		int tmpBlueAIKeyPlayer	= 0;
		
		
		// The dice is team B's win chance and a true RunRound is a red win, so red goes in as team B.
		int canLeagueWinDice = CalculateWinDice (false, Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(BlueAIClubIdx).playerStorage,
		                                         Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(RedAIClubIdx).playerStorage, 
		                                        ref tmpBlueAIKeyPlayer,
		                                         ref tmpRedAIKeyPlayer);
		
		short winIdx = 0, loseIdx = 0;
		short winSide = 0;
		int leagueKeyPlayer = 0;
		// The branch sets winner, loser and key player together, and the key player always comes
		// from the winning side's own list.
		if(Singleton<AppMgr>.Instance.RoundMgr.RunRound(matchRound, canLeagueWinDice, tmpRedAIKeyPlayer, tmpBlueAIKeyPlayer))
		{
			winSide = DataType.TeamType.RED;
			winIdx = RedAIClubIdx;
			loseIdx = BlueAIClubIdx;
			leagueKeyPlayer	= tmpRedAIKeyPlayer;
		}
		
		else
		{
			winSide = DataType.TeamType.BLUE;
			winIdx = BlueAIClubIdx;
			loseIdx = RedAIClubIdx;
			leagueKeyPlayer	= tmpBlueAIKeyPlayer;
		}
		
		// Only the winner's MVP count and its key player's seasonMVP rise; the loser just gets a
		// loss.
		Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(winIdx).CurSeasonStat.CurrentSeasonWin++;
		
		Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(winIdx).CurSeasonStat.CurrentSeasonMvp++;
		Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(winIdx).playerStorage[leagueKeyPlayer].CurrentSeasonStat.seasonMVP++;
		
		Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(loseIdx).CurSeasonStat.CurrentSeasonLose++;
		
		// Stores the winning side's constant on the match entry in today's data.
		Singleton<AppMgr>.Instance.Account.TodayMatchData()[matchRound].WhosWinIdx = winSide;
		
		
	}

	//주사위 계산식. 각각 맵 5개씩 가산합산 후 비율구한다.
	int CalculateWinDice(bool isPlayerQueue, List<PlayerStorageContainer> AteamPscList, List<PlayerStorageContainer> BteamPscList
		                     ,ref int tmpAteamKeyPlayer, ref int tmpBteamKeyPlayer)
	{
		// Each total is divided by 5 with integer division, then the chance is 50 plus B's value
		// minus A's, e.g. A 300 and B 350 give 60 and 70, so 60. A result above 99 is set to 90.
		int result	= 0;
		int team1AllPoint = CalculateWinPoint (AteamPscList, ref tmpAteamKeyPlayer, false);
		int team2AllPoint = CalculateWinPoint (BteamPscList, ref tmpBteamKeyPlayer, isPlayerQueue);
		
		
		team1AllPoint /= 5;
		team2AllPoint /= 5;
		
		result += (team2AllPoint - team1AllPoint);
		result += 50;
		if(result>99)
			result = 90;



		return result;
	}
	//플레이중인 플레이어의 스탯 계산.
	int CalculateWinPoint(List<PlayerStorageContainer> pscList, ref int keyWinPlayer, bool isPlayer)
	{
		// keyWinPlayer changes only when a player beats the best so far, and bestPoint starts at
		// 0. Ties therefore keep the earlier player, and a list with no positive score leaves the
		// caller's value.
		int allPoint = 0;
		int bestPoint = 0;
		for(int i=0; i<pscList.Count; i++)
		{
			//플레이어만 -.(Ai는 게임 끝난 후 한번에 계산.)
			if(isPlayer == true)
			{
				// Spends one game and one stamina point only for the user's starters, before the
				// stat lookup.
				pscList[i].expireGame--;
				pscList[i].staminaVal--;
				
				
			}
			
			
			PlayerContainer statCard	= Singleton<AppMgr>.Instance.CardParse.GetCardStat(pscList[i].idx, pscList[i].level, pscList[i].grade);
			
			//케릭터 본인 스탯
			short myCS	= (short)(statCard.CSValue*0.05f);
			short myPositioning = (short)(statCard.PositioningValue*0.1f);
			short myReactionVelocity = (short)(statCard.ReactionVelocityValue*0.15f);
			short myMental = (short)(statCard.MentalValue*0.2f);
			
			float ratioByCondition = 0;
			
			// Condition 1 adds 15 percent and condition 2 takes away 25 percent, of the core
			// points only; 0 and any other value leave them unchanged.
			switch(pscList[i].conditionVal)
			{
			case 0:
				ratioByCondition = 0;
				break;
			case 1:	//good condition
				ratioByCondition = 0.15f;
				break;
			case 2: // bad condintion
				ratioByCondition = -0.25f;
				break;
			}
			
			//서포트 스탯
			short ass1	= (short)(statCard.RoleVal1*0.05f);
			short ass2	= (short)(statCard.RoleVal2*0.1f);
			short ass3	= (short)(statCard.RoleVal3*0.15f);
			short ass4	= (short)(statCard.RoleVal4*0.2f);
			
			int currentPoint = myCS+myPositioning+myReactionVelocity+myMental;
			int assistPoint = ass1+ass2+ass3+ass4;
			
			
			
			// E.g. core 100 in condition 2 gives 100 - 25 = 75, plus the role points, which the
			// condition never scales.
			int playerPoint		= currentPoint + (int)(currentPoint*ratioByCondition) + assistPoint;
			
			if(bestPoint < playerPoint)
			{
				bestPoint = playerPoint;
				keyWinPlayer	= i;
			}
			
			
			allPoint	+= playerPoint;
		}
		
		
		
		
		return allPoint;
	}
	
	
	
	//플레이어클럽의 리그결과 계산. 계산 후 플레이어 클럽에 보상 지급.
	public void LeagueResult()
	{
		// Reward keys use the current grade, e.g. "L3" for grade 3.
		string leagueLv	= "L"+Singleton<AppMgr>.Instance.Account.CurrentLeague().LeagueGrade.ToString();
		
		int rewardGold	= 0;
		int rewardExp	= 0;
		// A win adds to the user's wins and the day's opponent's losses and pays Rwd1; a loss does
		// the reverse and pays Rwd2.
		if (Singleton<AppMgr>.Instance.RoundMgr.IsRoundWin())
		{
			Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonWin ++;
			Singleton<AppMgr>.Instance.Account.TodayMatchClub().CurSeasonStat.CurrentSeasonLose ++;
			
			rewardGold	= DataMgr.Tables.LeagueRwdInfoData[leagueLv]["Rwd1Gold"];
			rewardExp	= DataMgr.Tables.LeagueRwdInfoData[leagueLv]["Rwd1Exp"];
			
			Singleton<AppMgr>.Instance.Account.SetRwdExpPlayPlayer("L",  Singleton<AppMgr>.Instance.Account.CurrentLeague().LeagueGrade, true);
			
		}
		
		else
		{
			Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonLose ++;
			Singleton<AppMgr>.Instance.Account.TodayMatchClub().CurSeasonStat.CurrentSeasonWin ++;
			
			rewardGold	= DataMgr.Tables.LeagueRwdInfoData[leagueLv]["Rwd2Gold"];
			rewardExp	= DataMgr.Tables.LeagueRwdInfoData[leagueLv]["Rwd2Exp"];
			
			Singleton<AppMgr>.Instance.Account.SetRwdExpPlayPlayer("L",  Singleton<AppMgr>.Instance.Account.CurrentLeague().LeagueGrade, false);
		}


		
		 
		Singleton<AppMgr>.Instance.Account.CurrentClub().Gold +=rewardGold;
		Singleton<AppMgr>.Instance.Account.CurrentClub().LastGold = rewardGold;
		// Only the gold reward is added here; rewardExp is just recorded in LastExp.
		Singleton<AppMgr>.Instance.Account.CurrentClub().LastExp = rewardExp;
		//스폰서 보상.
		Singleton<AppMgr>.Instance.Account.CurrentClub().LastSponserIncome	= 0;
		// Sponsors 0 and 1 pay when CurrentRound, read before the increment below, is a multiple
		// of their Round value; e.g. Round 3 pays at rounds 0, 3 and 6. Sponsor 2 pays every
		// round.
		if(Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.CurrentRound
		   %int.Parse(DataMgr.Tables.SponserData[0]["Round"])==0)
		{
			Singleton<AppMgr>.Instance.Account.CurrentClub().LastSponserIncome += Singleton<AppMgr>.Instance.Account.GetSponserIncome(0);
			Singleton<AppMgr>.Instance.Account.CurrentClub().totalSponserIncome += Singleton<AppMgr>.Instance.Account.GetSponserIncome(0);
		}
		if(Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.CurrentRound
		   %int.Parse(DataMgr.Tables.SponserData[1]["Round"])==0)
		{
			Singleton<AppMgr>.Instance.Account.CurrentClub().LastSponserIncome += Singleton<AppMgr>.Instance.Account.GetSponserIncome(1);
			Singleton<AppMgr>.Instance.Account.CurrentClub().totalSponserIncome += Singleton<AppMgr>.Instance.Account.GetSponserIncome(1);
		}
		
		Singleton<AppMgr>.Instance.Account.CurrentClub().LastSponserIncome 
			+= Singleton<AppMgr>.Instance.Account.GetSponserIncome(2);
		Singleton<AppMgr>.Instance.Account.CurrentClub().totalSponserIncome 
			+= Singleton<AppMgr>.Instance.Account.GetSponserIncome(2);
		// The round's sponsor total is added to gold once, after all three sponsors are summed.
		Singleton<AppMgr>.Instance.Account.CurrentClub().Gold += Singleton<AppMgr>.Instance.Account.CurrentClub().LastSponserIncome;
		
		//라운드 증가.
		Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.CurrentRound ++;
		
		//리포트가 보내진 후 체력, 컨디션 재설정.(실제 rond 증가 과정은 따지지 않음.)
		Singleton<InhouseServer>.Instance.SetPlayersCondition();
		// These resets go through the InhouseServer singleton, whose Initialize must already have
		// run.
		Singleton<InhouseServer>.Instance.SetPlayersStaminaAfterPlay();
	}
}
