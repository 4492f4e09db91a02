/*
 * Serializable season summary for one player: league grade, win and loss counts, kills, deaths,
 * assists, MVPs, rating average and deposit.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerSeasonDataContainer
{
    public short leagueGrade;
    public short  InfoVal;
    public short  win;
    public short  lose;
    public short  seasonKill;
    public short  seasonDeath;
    public short  seasonAssist;
    public short  seasonMVP;
    public short  seasonRateAverage;
    public int    seasonDeposit;
}
