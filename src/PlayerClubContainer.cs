/*
 * Serializable save data for the player's own club. It extends the shared club fields with
 * stamina, gold and cash, last and total income figures, sponsor levels, and the league,
 * attendance and season-stat records. The charge-time strings are read and written by TimeMgr.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


[Serializable]
public class PlayerClubContainer : ClubContainer
{
	public int				Stamina;
	public int				Gold;
    public int              Cash;
    public int              LastGold;
    public int              LastExp;
    public int              LastViewer;
    public int              LastViewerIncome;
    public int              LastSponserIncome;
	public short[]			Decks;

    public int              totalRatings;
    public int              totalRatingIncome;
    public int              totalSponserIncome;
    public int              totalGoodsIncome;
    public int              totalVictoryIncome;
    public int              totalWinnerIncome;
    public short[]          sponserLv;

	/// <summary>
	/// These redeclare base-class fields of the same name and hide them, so code that reaches this
	/// object through a ClubContainer reference reads the base copies, not these.
	/// </summary>
	public short[]			startingMemberListIdxs;
	public short 			CurrentCoachListIdx;

    /// <summary>
    /// UTC deadlines kept as invariant-culture text. An empty value makes TimeMgr start a fresh
    /// 8-minute stamina wait for LastChargeTime and leave the pack cooldowns idle.
    /// </summary>
    public string           LastChargeTime;
    public string           Gold1ChargeTime;
    public string           Gold2ChargeTime;
    public string           Gold3ChargeTime;
    public string           Sta1ChargeTime;
    public string           Sta2ChargeTime;
    public string           Sta3ChargeTime;

    public short[]          SecondProfitLevel;

    public LeagueContainer  curLeague;
    public AttendenceContainer attendence;
    public List<LeagueStatContainer> LeagueStat;
}
