/*
 * Serializable result of one match: the indices of the two sides and the winner, the league type,
 * the MVP's nickname and face type, per-side objective and gold counts, and the battle time.
 */
using UnityEngine;
using System;

[Serializable]
public class MatchHistoryContainer
{
	public short 				BlueSideIdx;
	public short				RedSideIdx;
	public short				WhosWinIdx;
    public int                  leagueType;
	public string				mvpNick;
    public short                mvpFaceType;
    public short[]              killCount;
    public short[]              dragonCount;
    public short[]              baronCount;
    public short[]              towerCount;
    public short[]              inhibitorCount;
    public int[]                goldCount;
    public int                  battleTime;

    /// <summary>
    /// Gives each per-side array two slots, one per side, so both entries can be indexed right
    /// after construction; every other field keeps its default value.
    /// </summary>
    public MatchHistoryContainer()
    {
        killCount = new short[2];
        dragonCount = new short[2];
        baronCount = new short[2];
        towerCount = new short[2];
        inhibitorCount = new short[2];
        goldCount = new int[2];
    }
}
