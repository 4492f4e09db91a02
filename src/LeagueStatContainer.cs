/*
 * Serializable per-season tally for a club: wins, losses, MVP count, rank, kills, deaths, assists
 * and objective counts.
 */
using UnityEngine;
using System;

[Serializable]
public class LeagueStatContainer
{
    public short CurrentSeasonWin;
    public short CurrentSeasonLose;
    public short CurrentSeasonMvp;
    public short CurrentSeasonRank;
    public short CurrentSeasonKills;
    public short CurrentSeasonDeaths;
    public short CurrentSeasonAssists;
    public short CurrentSeasonDragon;
    public short CurrentSeasonBaron;
    public short CurrentSeasonInhibitor;
    /// <summary>
    /// The only int counter here, so it is not bound by the 32,767 ceiling of the short fields
    /// above.
    /// </summary>
    public int   CurrentSeasonGoldErn;
}
