/*
 * Serializable state of one league: name, grade, current round, a short rank array, the AI
 * opponent clubs and the round-by-round schedule.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class LeagueContainer
{
    public string LeagueName;
    public short  LeagueGrade;

    public short CurrentRound;
    public short[] RankArray;
    public List<AIClubContainer> LeagueEnemyClubs;
    public List<ScheduleContainer> LeagueSchedule;
}
