/*
 * Serializable record for a computer-controlled club that adds an ID, a display name and
 * current-season league stats to the shared club fields.
 */
using UnityEngine;
using System;

[Serializable]
public class AIClubContainer : ClubContainer
{
    public string ClubAIID;
    public string ClubAIName;

    public LeagueStatContainer CurSeasonStat;
}
