/*
 * Reads the day's match records from JSON text assets and spreads them into game state. Begin
 * first reads the user's round in full, filling GamePlayer's GameData with teams, participants and
 * timeline frames. It then walks every other entry of TodayMatchData and adds only totals and
 * season stats for the clubs in those AI rounds. Both paths share the roundData and jn fields, and
 * each round overwrites them. Many writes add onto counters held elsewhere, so reading the same
 * day twice counts its kills, objectives and gold twice.
 */
using UnityEngine;
using SimpleJSON;

public class PlayDataReader : AdvanceNativeManager
{
    /// <summary>
    /// Holds the asset of whichever round was loaded last; StartUserRound and MatchRound both
    /// replace it, and jn below is replaced the same way.
    /// </summary>
    TextAsset roundData;
    JSONNode jn;

    public PlayDataReader ()
    {
    }
    
    public override void Intialization ()
    {
    }
    
    public override void Begin ()
    {
        // Entry 0 of TodayMatchData is the user's match, so the loop starts at 1; with only one
        // match, only the user's round is read.
        StartUserRound ();
        for (int i = 1; i < Singleton<AppMgr>.Instance.Account.TodayMatchData ().Length; i++) { 
            MatchRound (i);
        }
    }
    
    public void StartUserRound ()
    {
        // The round name picks the text asset, and its string form is parsed, so the asset must
        // hold JSON with matchId, matchDuration, teams, participants and timeline.
        roundData = Singleton<AppMgr>.Instance.ResourceMgr.GetPData (Singleton<AppMgr>.Instance.RoundMgr.RoundName ());
        jn = JSON.Parse (roundData.ToString ());
        
        GamePlayer.Instance.GameData.matchId = jn ["matchId"].AsLong;
        // FrameData adds its frames list to this container, so it must be created before the call
        // at the end of this method.
        GamePlayer.Instance.GameData.timeline = new TimelineContainter ();
        GamePlayer.Instance.GameData.timeline.frameInterval = jn ["timeline"] ["frameInterval"].AsLong;

        // The user's match is entry 0 of TodayMatchData, matching the loop in Begin.
        Singleton<AppMgr>.Instance.Account.TodayMatchData () [0].battleTime = jn ["matchDuration"].AsInt;
        // Teams must be parsed before participants so UserTeamId is set and the teams list
        // exists.
        TeamsInfoParse (jn ["teams"]);
        ParticipantStats (jn ["participants"]);
        FrameData (jn ["timeline"] ["frames"]);

    }

    /// <summary>
    /// Reads an AI round only for results: battle time, team objectives and per-player season
    /// stats. GameData and the user's league stat are left untouched.
    /// </summary>
    void MatchRound (int roundIdx)
    {
        roundData = Singleton<AppMgr>.Instance.ResourceMgr.GetPData (Singleton<AppMgr>.Instance.RoundMgr.AIRound (roundIdx));
        jn = JSON.Parse (roundData.ToString ());
        Singleton<AppMgr>.Instance.Account.TodayMatchData () [roundIdx].battleTime = jn ["matchDuration"].AsInt;
        AITeamInfoParse (roundIdx, jn ["teams"]);
        AIParticipantStats (roundIdx, jn ["participants"]);
    }

    /// <summary>
    /// Team id 100 maps to index 0 and 200 to index 1 (100 / 100 - 1 = 0, 200 / 100 - 1 = 1). The
    /// counts are added onto what the match entry already holds, not assigned.
    /// </summary>
    void AITeamInfoParse (int rndIdx, JSONNode j)
    {
        for (int i = 0; i < j.Count; i++) {
            int teamIdx = j [i] ["teamId"].AsInt / 100 - 1;
            Singleton<AppMgr>.Instance.Account.TodayMatchData () [rndIdx].dragonCount [teamIdx] += j [i] ["dragonKills"].AsShort;
            Singleton<AppMgr>.Instance.Account.TodayMatchData () [rndIdx].baronCount [teamIdx] += j [i] ["baronKills"].AsShort;
            Singleton<AppMgr>.Instance.Account.TodayMatchData () [rndIdx].inhibitorCount [teamIdx] += j [i] ["inhibitorKills"].AsShort;
        }
    }

    void TeamsInfoParse (JSONNode j)
    {
        // When the first league match of today's schedule has RedSideIdx 0 the user plays as team
        // 100, otherwise as 200; ParticipantStats later compares each teamId against this value.
        if (Singleton<AppMgr>.Instance.Account.CurrentLeagueTodaySchedule ().leagueMatch [0].RedSideIdx == 0) {
            GamePlayer.Instance.GameDataMgr.UserTeamId = 100;
        } else
            GamePlayer.Instance.GameDataMgr.UserTeamId = 200;
        // The list is rebuilt on each call and filled in JSON order, so teams[i] follows the
        // file's order, not the team id.
        GamePlayer.Instance.GameData.teams = new System.Collections.Generic.List<TeamContainer> ();
		
        for (int i = 0; i < j.Count; i++) {
			
            GamePlayer.Instance.GameData.teams.Add (new TeamContainer ());
			
            GamePlayer.Instance.GameData.teams [i].winner = j [i] ["winner"].AsBool;
			
            // Only the user's team adds its dragon, baron and inhibitor kills to the user's season
            // stat; the other team's objectives are not recorded by this method.
            if (j [i] ["teamId"].AsInt == GamePlayer.Instance.GameDataMgr.UserTeamId) {
                Singleton<AppMgr>.Instance.Account.CurrentLeagueStat ().CurrentSeasonDragon += j [i] ["dragonKills"].AsShort;
				
                Singleton<AppMgr>.Instance.Account.CurrentLeagueStat ().CurrentSeasonBaron += j [i] ["baronKills"].AsShort;
                Singleton<AppMgr>.Instance.Account.CurrentLeagueStat ().CurrentSeasonInhibitor += j [i] ["inhibitorKills"].AsShort;
            }
			
        }

    }

    /// <summary>
    /// Role wins over lane: lane BOTTOM with role DUO_CARRY gives slot 3, and lane JUNGLE with role
    /// NONE gives 1. An unknown lane with no duo role falls to slot 0, the same as TOP, so two
    /// players of one team can land in one slot.
    /// </summary>
    int GetParticipantSlot (string lane, string role)
    {
        int slot = 0;
        switch (lane) {
        case "TOP":
            slot = 0;
            break;
        case "JUNGLE":
            slot = 1;
            break;
        case "MIDDLE":
            slot = 2;
            break;
        case "MID":
            slot = 2;
            break;
        }

        switch (role) {
        case "DUO_CARRY":
            slot = 3;
            break;
        case "DUO_SUPPORT":
            slot = 4;
            break;

        }

        return slot;
			
    }

    /// <summary>
    /// Participant ids 1 to 5 (team 100) return tag 0, ids above 5 return tag 1, as team 100 is
    /// index 0 in AITeamInfoParse; the tag also indexes killCount and goldCount.
    /// </summary>
    int CheckTeam (int participantId)
    {
        if (participantId > 5)
            return DataType.TeamType.BLUE;

        return DataType.TeamType.RED;
    }

    /// <summary>
    /// Walks one AI round's participants. It credits each player's club and slot with the win or
    /// loss and the kill, death and assist numbers, totals kills per side and gold per tag, and
    /// picks one MVP by most kills.
    /// </summary>
    void AIParticipantStats (int rndIdx, JSONNode j)
    {
        
        // Side indices are stored 1-based, so one is subtracted to get the club index; tag 0 (ids
        // 1 to 5) goes with the red side.
        int left = Singleton<AppMgr>.Instance.Account.TodayMatchData () [rndIdx].RedSideIdx - 1;
        int right = Singleton<AppMgr>.Instance.Account.TodayMatchData () [rndIdx].BlueSideIdx - 1;	
        Singleton<AppMgr>.Instance.Account.TodayMatchData () [rndIdx].killCount [0] = 0;
        Singleton<AppMgr>.Instance.Account.TodayMatchData () [rndIdx].killCount [1] = 0;
        int mvpUnit = 0;
        int mvpTeam = 0;
        short leftKills = 0;
        short rightKills = 0;
        float mvpCheck = 0f;
        for (int i = 0; i < j.Count; i++) {
            int teamIdx = 0;
            int teamTag = CheckTeam (j [i] ["participantId"].AsInt);
            if (teamTag == 0)
                teamIdx = left;
            else
                teamIdx = right;
            
            // The slot indexes the club's playerStorage, so it decides which stored player gets
            // this participant's numbers.
            int slot = GetParticipantSlot (j [i] ["timeline"] ["lane"].AsString, j [i] ["timeline"] ["role"].AsString);
            if (j [i] ["stats"] ["winner"].AsBool == true)
                Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub (teamIdx).playerStorage [slot].CurrentSeasonStat.win++;
            else
                Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub (teamIdx).playerStorage [slot].CurrentSeasonStat.lose++;
            
            // The player's season kill, death and assist values accumulate over the rounds; this
            // round's numbers feed the match and club totals below.
            Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub (teamIdx).playerStorage [slot].CurrentSeasonStat.seasonKill += j [i] ["stats"] ["kills"].AsShort;
            Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub (teamIdx).playerStorage [slot].CurrentSeasonStat.seasonDeath += j [i] ["stats"] ["deaths"].AsShort;
            Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub (teamIdx).playerStorage [slot].CurrentSeasonStat.seasonAssist += j [i] ["stats"] ["assists"].AsShort;

            // These per-side sums are written into killCount only after the loop ends.
            if (teamTag == 0)
                leftKills += j [i] ["stats"] ["kills"].AsShort;
            else
                rightKills += j [i] ["stats"] ["kills"].AsShort;

            Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub (teamIdx).CurSeasonStat.CurrentSeasonKills += j [i] ["stats"] ["kills"].AsShort;
            Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub (teamIdx).CurSeasonStat.CurrentSeasonDeaths += j [i] ["stats"] ["deaths"].AsShort;
            Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub (teamIdx).CurSeasonStat.CurrentSeasonAssists += j [i] ["stats"] ["assists"].AsShort;
            // Gold is indexed by the tag (0 or 1), not the club index, so goldCount is kept per
            // side of this match.
            Singleton<AppMgr>.Instance.Account.TodayMatchData () [rndIdx].goldCount [teamTag] += j [i] ["stats"] ["goldEarned"].AsShort;

            // The strict comparison keeps the first of several players tied on kills: kills of 3,
            // 7 and 7 give the MVP to the first player with 7. If no one has a kill, mvpCheck
            // stays 0 and the MVP goes to slot 0 of club index 0.
            if (mvpCheck < j [i] ["stats"] ["kills"].AsShort) {
                mvpCheck = j [i] ["stats"] ["kills"].AsShort;
                mvpUnit = slot;
                mvpTeam = teamIdx;
            }	
			
        }			
        
        // killCount[0] receives the tag-0 side and killCount[1] the tag-1 side, replacing the
        // zeros set before the loop.
        Singleton<AppMgr>.Instance.Account.TodayMatchData () [rndIdx].killCount [0] = leftKills;
        Singleton<AppMgr>.Instance.Account.TodayMatchData () [rndIdx].killCount [1] = rightKills;
        Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub (mvpTeam).playerStorage [mvpUnit].CurrentSeasonStat.seasonMVP++;
        
    }

    /// <summary>
    /// Rebuilds the participants list for the user's match and adds the user team's gold to the
    /// user's league stat.
    /// </summary>
    void ParticipantStats (JSONNode j)
    {
        // Each participant gets a fresh container in JSON order, so participants[i] lines up with
        // the i-th entry of the file.
        GamePlayer.Instance.GameData.participants = new System.Collections.Generic.List<ParticipantContainer> ();
        for (int i = 0; i < j.Count; i++) {
            
            GamePlayer.Instance.GameData.participants.Add (new ParticipantContainer ());
			
            GamePlayer.Instance.GameData.participants [i].participantId = j [i] ["participantId"].AsInt;
            GamePlayer.Instance.GameData.participants [i].teamId = j [i] ["teamId"].AsInt;
            GamePlayer.Instance.GameData.participants [i].stats = new ParticipantStatContainer ();
            GamePlayer.Instance.GameData.participants [i].stats.assists = j [i] ["stats"] ["assists"].AsLong;
            GamePlayer.Instance.GameData.participants [i].stats.champLevel = j [i] ["stats"] ["champLevel"].AsLong;
            GamePlayer.Instance.GameData.participants [i].stats.combatPlayerScore = j [i] ["stats"] ["combatPlayerScore"].AsLong;
            GamePlayer.Instance.GameData.participants [i].stats.deaths = j [i] ["stats"] ["deaths"].AsLong;

            GamePlayer.Instance.GameData.participants [i].stats.doubleKills = j [i] ["stats"] ["doubleKills"].AsLong;
            GamePlayer.Instance.GameData.participants [i].stats.pentaKills = j [i] ["stats"] ["pentaKills"].AsLong;
            GamePlayer.Instance.GameData.participants [i].stats.quadraKills = j [i] ["stats"] ["quadraKills"].AsLong;

            
            GamePlayer.Instance.GameData.participants [i].stats.tripleKills = j [i] ["stats"] ["tripleKills"].AsLong;
            GamePlayer.Instance.GameData.participants [i].stats.kills = j [i] ["stats"] ["kills"].AsLong;
            GamePlayer.Instance.GameData.participants [i].stats.killingSprees = j [i] ["stats"] ["killingSprees"].AsLong;
            GamePlayer.Instance.GameData.participants [i].stats.largestCriticalStrike = j [i] ["stats"] ["largestCriticalStrike"].AsLong;

            GamePlayer.Instance.GameData.participants [i].stats.largestKillingSpree = j [i] ["stats"] ["largestKillingSpree"].AsLong;
            GamePlayer.Instance.GameData.participants [i].stats.largestMultiKill = j [i] ["stats"] ["largestMultiKill"].AsLong;
            GamePlayer.Instance.GameData.participants [i].stats.winner = j [i] ["stats"] ["winner"].AsBool;
            GamePlayer.Instance.GameData.participants [i].stats.goldEarned = j [i] ["stats"] ["goldEarned"].AsLong;
            // UserTeamId is set by TeamsInfoParse, which StartUserRound calls before this method.
            if (GamePlayer.Instance.GameData.participants [i].teamId == GamePlayer.Instance.GameDataMgr.UserTeamId)
                Singleton<AppMgr>.Instance.Account.CurrentLeagueStat ().CurrentSeasonGoldErn += j [i] ["stats"] ["goldEarned"].AsInt;


            GamePlayer.Instance.GameData.participants [i].stats.totalDamageDealtToChampions = j [i] ["stats"] ["totalDamageDealtToChampions"].AsLong;
            // teamId 100 adds to TeamData[0] and 200 to TeamData[1]. The damage is added onto what
            // TeamData already holds, and nothing in this method clears it first.
            GamePlayer.Instance.GameDataMgr.TeamData [(GamePlayer.Instance.GameData.participants [i].teamId) / 100 - 1].teamTotalHitDmgToHero += j [i] ["stats"] ["totalDamageDealtToChampions"].AsInt;
            GamePlayer.Instance.GameData.participants [i].stats.timeline = new ParticipantTimelineContainer ();
            GamePlayer.Instance.GameData.participants [i].stats.timeline.lane = j [i] ["timeline"] ["lane"].AsString;
            GamePlayer.Instance.GameData.participants [i].stats.timeline.role = j [i] ["timeline"] ["role"].AsString;
			
            // If more than one participant is flagged, the last one in the list wins, as each
            // match overwrites firstBloodParticipantId.
            if (j [i] ["stats"] ["firstBloodKill"].AsBool == true) {
                GamePlayer.Instance.GameData.firstBloodParticipantId = GamePlayer.Instance.GameData.participants [i].participantId;
			
	        }


	    }
	}

	/// <summary>
	/// Copies the timeline into GameData.timeline.frames, one FrameContainer per JSON frame, each
	/// with its participant snapshots and events.
	/// </summary>
	void FrameData(JSONNode j)
	{
		// The new list replaces any earlier one; it is attached to the timeline that
		// StartUserRound creates before calling this method.
		GamePlayer.Instance.GameData.timeline.frames = new System.Collections.Generic.List<FrameContainer>();

		for(int i = 0; i< j.Count; i++)
		{
			GamePlayer.Instance.GameData.timeline.frames.Add( new FrameContainer());
			GamePlayer.Instance.GameData.timeline.frames[i].timestamp = j[i]["timestamp"].AsLong;
			// A frame without participantFrames leaves that array unset, so code that reads frames
			// must allow for it.
			if(j[i]["participantFrames"] != null)
			{
				// Eleven entries leave room for participant keys "1" to "10" at their own index; more
				// than ten participant frames overflow the array.
				GamePlayer.Instance.GameData.timeline.frames[i].participantFrames = new ParticipantFrameContainer[11];
				for(int k = 1; k <= j[i]["participantFrames"].Count; k++)
				{
					GamePlayer.Instance.GameData.timeline.frames[i].participantFrames[k] = new ParticipantFrameContainer();
					// Participant frames are looked up by the string key k, so keys must run from
					// "1" without gaps up to Count.
					GamePlayer.Instance.GameData.timeline.frames[i].participantFrames[k].currentGold = j[i]["participantFrames"][k.ToString()]["currentGold"].AsInt;
					GamePlayer.Instance.GameData.timeline.frames[i].participantFrames[k].position = new PositionContainer(j[i]["participantFrames"][k.ToString()]["position"]["x"].AsInt,
					                                                                                                     j[i]["participantFrames"][k.ToString()]["position"]["y"].AsInt);
					GamePlayer.Instance.GameData.timeline.frames[i].participantFrames[k].level = j[i]["participantFrames"][k.ToString()]["level"].AsInt;
					GamePlayer.Instance.GameData.timeline.frames[i].participantFrames[k].jungleMinionsKilled = j[i]["participantFrames"][k.ToString()]["jungleMinionsKilled"].AsInt;
					GamePlayer.Instance.GameData.timeline.frames[i].participantFrames[k].totalGold = j[i]["participantFrames"][k.ToString()]["totalGold"].AsInt;
					GamePlayer.Instance.GameData.timeline.frames[i].participantFrames[k].participantId = j[i]["participantFrames"][k.ToString()]["participantId"].AsInt;
					GamePlayer.Instance.GameData.timeline.frames[i].participantFrames[k].xp = j[i]["participantFrames"][k.ToString()]["xp"].AsInt;


				}
			}


			// A frame without events leaves its events list unset, like the participant check
			// above.
			if(j[i]["events"] != null)
			{
				GamePlayer.Instance.GameData.timeline.frames[i].events = new System.Collections.Generic.List<EventContainer>();
				for(int k = 0; k<j[i]["events"].Count; k++)
				{
					EventContainer ec = new EventContainer();
					ec.ascendedType = j[i]["events"][k]["ascendedType"].AsString;
					// Events without assisting ids keep assistingParticipantIds unassigned;
					// otherwise the array is sized to the list and filled in order.
					if(j[i]["events"][k]["assistingParticipantIds"] != null)
					{
						ec.assistingParticipantIds = new int[j[i]["events"][k]["assistingParticipantIds"].Count];
						for(int m = 0; m < j[i]["events"][k]["assistingParticipantIds"].Count; m ++)
						{
							ec.assistingParticipantIds[m] = j[i]["events"][k]["assistingParticipantIds"][m].AsInt;
						}
					}
					// Every field is read for each event whatever its eventType, so fields an
					// event type lacks get the library's value for a missing key.
					ec.buildingType = j[i]["events"][k]["buildingType"].AsString;
					ec.creatorId =  j[i]["events"][k]["creatorId"].AsInt;
					ec.eventType =  j[i]["events"][k]["eventType"].AsString;
					ec.itemAfter =  j[i]["events"][k]["itemAfter"].AsInt;
					ec.itemBefore =  j[i]["events"][k]["itemBefore"].AsInt;
					ec.itemId =  j[i]["events"][k]["itemId"].AsInt;
					ec.killerId =  j[i]["events"][k]["killerId"].AsInt;
					ec.laneType =  j[i]["events"][k]["laneType"].AsString;
					ec.levelUpType =  j[i]["events"][k]["levelUpType"].AsString;
					ec.monsterType =  j[i]["events"][k]["monsterType"].AsString;
					ec.participantId =  j[i]["events"][k]["participantId"].AsInt;
					ec.pointCaptured =  j[i]["events"][k]["pointCaptured"].AsString;
					ec.position =  new PositionContainer(j[i]["events"][k]["position"]["x"].AsInt, j[i]["events"][k]["position"]["y"].AsInt);
					ec.skillSlot =  j[i]["events"][k]["skillSlot"].AsInt;
					ec.teamId =  j[i]["events"][k]["teamId"].AsInt;
					ec.timestamp =  j[i]["events"][k]["timestamp"].AsLong;
					ec.towerType =  j[i]["events"][k]["towerType"].AsString;
					ec.victimId =  j[i]["events"][k]["victimId"].AsInt;
					ec.wardType =  j[i]["events"][k]["wardType"].AsString;
					// Events are appended in file order, so their order within a frame follows the
					// JSON.
					GamePlayer.Instance.GameData.timeline.frames[i].events.Add(ec);
				}
			}
		}
	}
}
