/*
 * Serializable round of a league schedule, holding that round's matches.
 */
using UnityEngine;
using System;

[Serializable]
public class ScheduleContainer
{
    public int round;
    public MatchHistoryContainer[] leagueMatch;
}
