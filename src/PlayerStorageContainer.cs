/*
 * Serializable owned-player entry for a club: level, experience, grade, stamina, condition, game
 * counters and deposit, plus current and past season stats.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class PlayerStorageContainer
{
	public string		idx;
	public short		level;
	public short		exp;
	public short		grade;
	public short		staminaVal;
	public short		conditionVal;
	public short		totalExpireGame;
	public short		expireGame;
    public int          Deposit;

    public PlayerSeasonDataContainer        CurrentSeasonStat;
    public List<PlayerSeasonDataContainer>  SeasonHistory;
}
