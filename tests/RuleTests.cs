// The game's rules: an account set up through the game, then the rule called and its result checked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Xunit;

/// <summary>
/// Each test builds an account through the game with Play.Home. It then calls one rule directly on
/// the in-house server or its private helpers and checks the result.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// These flags find only non-public instance members, which is what both Helper and Call look
    /// up.
    /// </summary>
    const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
    static InhouseServer Server { get { return Singleton<InhouseServer>.Instance; } }
    /// <summary>
    /// Helper reads a private field of the server singleton by name, such as "mManagePlay" or
    /// "mManageLeague".
    /// </summary>
    static object Helper(string field) { return typeof(InhouseServer).GetField(field, Hidden).GetValue(Server); }
    /// <summary>
    /// Call invokes a private instance method by name. Invoke writes out and ref results back into
    /// the args array, which the dice helper relies on.
    /// </summary>
    static object Call(object o, string method, params object[] args) { return o.GetType().GetMethod(method, Hidden).Invoke(o, args); }

    /// <summary>
    /// Team copies the card ids of a line-up and sets one level and condition for every player.
    /// Stamina and expireGame both start at 50, so any deduction shows against that value.
    /// </summary>
    static List<PlayerStorageContainer> Team(List<PlayerStorageContainer> like, short level, short condition)
    {
        return like.Select(p => new PlayerStorageContainer { idx = p.idx, level = level, conditionVal = condition, staminaVal = 50, expireGame = 50 }).ToList();
    }

    [Fact]
    public void WinDiceAndKeyPlayer()
    {
        Play.Home();
        object play = Helper("mManagePlay");
        List<PlayerStorageContainer> opp = Play.Account.TodayMatchClub().playerStorage, same = Enumerable.Repeat(opp[0], 5).ToList();
        // The dice helper returns the method's result plus argument slots 3 and 4 after the call.
        // Those slots start at −1 and hold the per-side player indexes that the assertions below
        // compare.
        Func<bool, List<PlayerStorageContainer>, List<PlayerStorageContainer>, int[]> dice = (user, a, b) =>
        {
            object[] r = { user, a, b, -1, -1 };
            return new[] { (int)Call(play, "CalculateWinDice", r), (int)r[3], (int)r[4] };
        };
        // Two identical line-ups at condition 0 give a result of exactly 50, and both indexes come
        // back as 0.
        Assert.Equal(new[] { 50, 0, 0 }, dice(false, Team(same, 1, 0), Team(same, 1, 0)));
        // Setting condition 1 on the second line-up pushes the result above 50, while condition 2
        // below pushes it below 50.
        Assert.InRange(dice(false, Team(same, 1, 0), Team(same, 1, 1))[0], 51, 99);
        Assert.InRange(dice(false, Team(same, 1, 0), Team(same, 1, 2))[0], -100, 49);
        // Level 40 against level 1 gives a result of 90.
        Assert.Equal(90, dice(false, Team(same, 1, 0), Team(same, 40, 0))[0]);
        List<PlayerStorageContainer> a = Team(same, 1, 0), b = Team(same, 1, 0);
        // Raising a[1] and b[3] to level 9 must make them the returned indexes. With the first
        // argument true, only line-up b loses one stamina and one expireGame.
        a[1].level = 9; b[3].level = 9;
        Assert.Equal(new[] { 1, 3 }, dice(true, a, b).Skip(1));
        Assert.All(a, p => Assert.Equal(new[] { 50, 50 }, new int[] { p.staminaVal, p.expireGame }));
        Assert.All(b, p => Assert.Equal(new[] { 49, 49 }, new int[] { p.staminaVal, p.expireGame }));

        // PlayLeague: the user's line-up (B) can't beat a far stronger club; match 1's weak red never wins, the last's strong red mostly does.
        PlayerClubContainer club = Play.Club;
        // The rival is raised to level 30, with one level-40 player. The user's players at storage
        // 3 and 7 are changed as well.
        opp.ForEach(p => p.level = 30); opp[4].level = 40; club.playerStorage[3].level = 20; club.playerStorage[7].level = 60;
        MatchHistoryContainer[] today = Play.Account.TodayMatchData();
        // today[1] is the first AI-only match. Side indexes are one-based for enemies because 0
        // stands for the user, hence the −1 when looking up clubs.
        MatchHistoryContainer ai = today[1];
        AIClubContainer red = Play.Account.CurrentLeagueEnemyClub(ai.RedSideIdx - 1), blue = Play.Account.CurrentLeagueEnemyClub(ai.BlueSideIdx - 1);
        blue.playerStorage.ForEach(p => p.level = 30);
        // The last match's red club is also set to level 30.
        Play.Account.CurrentLeagueEnemyClub(today[today.Length - 1].RedSideIdx - 1).playerStorage.ForEach(p => p.level = 30);
        Server.PlayLeague();
        RoundMgr round = Singleton<AppMgr>.Instance.RoundMgr;
        Assert.StartsWith("1lose_sup", round.RoundName());
        Assert.False(round.IsRoundWin());
        // The five starters end one stamina and one expireGame lower than the bench and rival
        // players.
        Assert.All(club.playerStorage.Take(5), p => Assert.Equal(new[] { 98, 79 }, new int[] { p.staminaVal, p.expireGame }));
        Assert.All(club.playerStorage.Skip(5).Concat(opp), p => Assert.Equal(new[] { 99, 80 }, new int[] { p.staminaVal, p.expireGame }));
        // In the AI match, blue is recorded as the winner, and each club's season stat gets
        // exactly one result.
        Assert.Equal(1, ai.WhosWinIdx);
        Assert.Equal(new[] { 1, 0, 0, 1 }, new int[] { blue.CurSeasonStat.CurrentSeasonWin, blue.CurSeasonStat.CurrentSeasonLose, red.CurSeasonStat.CurrentSeasonWin, red.CurSeasonStat.CurrentSeasonLose });

        // The recorded AI match credits its winners to the club MatchBattle made the winner.
        Call(new PlayDataReader(), "MatchRound", 1);
        Assert.All(blue.playerStorage, p => Assert.Equal(1, p.CurrentSeasonStat.win));
        Assert.All(red.playerStorage, p => Assert.Equal(1, p.CurrentSeasonStat.lose));
    }

    [Fact]
    public void ScheduleMeetsEveryRivalOnBothSides()
    {
        Play.Home();
        Dictionary<string, int> row = DataMgr.Tables.LeagueInfoData["L1"];
        int max = row["TeamMax"], total = row["TotalGame"];
        Assert.Equal(total, Play.Club.curLeague.LeagueSchedule.Count);
        List<ScheduleContainer> s;
        // TotalGame is raised to max × 8 for a single schedule build. The finally block restores
        // it, because the table is shared by every later read.
        row["TotalGame"] = max * 8;
        try { s = (List<ScheduleContainer>)Call(Helper("mManageLeague"), "MakeSchedule", 1); }
        finally { row["TotalGame"] = total; }
        Assert.Equal(max * 8, s.Count);
        for (int i = 0; i < s.Count; i++)
        {
            MatchHistoryContainer[] m = s[i].leagueMatch;
            Assert.Equal(i + 1, s[i].round);
            // Every round uses each index from 0 to max exactly once across its matches.
            Assert.Equal(Enumerable.Range(0, max + 1), m.SelectMany(x => new int[] { x.RedSideIdx, x.BlueSideIdx }).OrderBy(x => x));
            Assert.True(m[0].RedSideIdx == 0 || m[0].BlueSideIdx == 0);
        }
        // Side 0 is the user, so red plus blue in the user's match is the rival's index; for
        // example, 0 vs 3 gives 3. Over the first max rounds, each rival must come up once.
        Assert.Equal(Enumerable.Range(1, max), s.Take(max).Select(r => r.leagueMatch[0].RedSideIdx + r.leagueMatch[0].BlueSideIdx).OrderBy(x => x));
        Assert.Contains(s, r => r.leagueMatch[0].RedSideIdx == 0);
        Assert.Contains(s, r => r.leagueMatch[0].BlueSideIdx == 0);
    }

    [Fact]
    public void RankSortByPointsWithStableTies()
    {
        Play.Home();
        LeagueContainer league = Play.Club.curLeague;
        int n = league.RankArray.Length;
        // Before any sort, RankArray is the identity order 0..n−1.
        Assert.Equal(Enumerable.Range(0, n), league.RankArray.Select(x => (int)x));
        short[] wins = new short[n];
        // The wins are: user 1, enemy 1 has 3, enemy 2 has 1, the last enemy has 3, and all others
        // 0. Ties keep their index order, which gives the expected order 1, n−1, 0, 2, 3… below.
        wins[0] = 1; wins[1] = 3; wins[2] = 1; wins[n - 1] = 3;
        Play.Account.CurrentLeagueStat().CurrentSeasonWin = wins[0];
        for (int k = 1; k < n; k++) league.LeagueEnemyClubs[k - 1].CurSeasonStat.CurrentSeasonWin = wins[k];
        Server.CurrentLeagueRankSort();
        int[] order = new[] { 1, n - 1, 0, 2 }.Concat(Enumerable.Range(3, n - 4)).ToArray();
        Assert.Equal(order, league.RankArray.Select(x => (int)x));
        // Ranks are zero-based, so the user in third place gets rank 2.
        Assert.Equal(2, Play.Account.CurrentLeagueStat().CurrentSeasonRank);
        for (int k = 1; k < n; k++) Assert.Equal(Array.IndexOf(order, k), league.LeagueEnemyClubs[k - 1].CurSeasonStat.CurrentSeasonRank);
    }

    [Fact]
    public void NewLeaguePromotesAndRelegatesWithinBounds()
    {
        Play.Home();
        PlayerClubContainer c = Play.Club;
        int max = DataMgr.Tables.LeagueInfoData["L1"]["TeamMax"];
        // Each case is {grade, season rank, expected new grade}. Grades 10 and 1 stay where they
        // are, and at grade 5, rank max−2 moves to grade 4 while rank max−3 stays at 5.
        int[][] cases = { new[] { 10, 1, 10 }, new[] { 5, 2, 5 }, new[] { 5, max - 3, 5 }, new[] { 5, max - 2, 4 }, new[] { 1, max, 1 } };
        foreach (int[] k in cases)
        {
            c.curLeague.LeagueGrade = (short)k[0];
            c.curLeague.CurrentRound = 3;
            Play.Account.CurrentLeagueStat().CurrentSeasonRank = (short)k[1];
            int gold = c.Gold, seasons = c.LeagueStat.Count;
            Server.NewLeague();
            Assert.Equal(k[2], c.curLeague.LeagueGrade);
            Assert.Equal(gold, c.Gold);
            Assert.Equal(seasons + 1, c.LeagueStat.Count);
            // The closed season's record keeps the rank it ended with.
            Assert.Equal(k[1], c.LeagueStat[seasons - 1].CurrentSeasonRank);
            Assert.Equal(0, c.curLeague.CurrentRound);
            // Every new enemy id starts with "1", then the new grade, then "00"; grade 10 gives
            // "11000".
            Assert.All(c.curLeague.LeagueEnemyClubs, e => Assert.StartsWith("1" + k[2] + "00", e.ClubAIID));
            Assert.Equal(c.curLeague.LeagueEnemyClubs.Count + 1, c.curLeague.RankArray.Length);
        }
        // Each NewLeague call adds one SeasonHistory entry per player, so five cases give five
        // entries.
        Assert.All(c.playerStorage, p => Assert.Equal(cases.Length, p.SeasonHistory.Count));
    }

    [Fact]
    public void SponsorIncomeAndRoundDivisors()
    {
        Play.Home();
        AccountMgr acc = Play.Account;
        // col reads a sponsor table cell and parses it as an integer.
        Func<int, string, int> col = (s, k) => int.Parse(DataMgr.Tables.SponserData[s][k]);
        // With all sponsor levels at 0, a sponsor's income is 0, not its base columns.
        Assert.Equal(0, acc.GetSponserIncome(0));
        short[] lv = Play.Club.sponserLv;
        lv[0] = 1; lv[1] = 2; lv[2] = 3; lv[3] = 1;
        // Expected income is Profit + Win + Champion + level × LvBonus for each of the four
        // sponsors.
        int[] inc = Enumerable.Range(0, 4).Select(s => col(s, "Profit") + col(s, "Win") + col(s, "Champion") + lv[s] * col(s, "LvBonus")).ToArray();
        Assert.Equal(inc, Enumerable.Range(0, 4).Select(acc.GetSponserIncome));
        for (int round = 0; round < 2; round++)
        {
            Assert.Equal(round, acc.CurrentRound());
            int total = Play.Club.totalSponserIncome;
            Server.PlayLeague();
            Server.LeagueResult();
            // Sponsor 2 pays every round. Sponsors 0 and 1 pay only when the round divides by
            // their Round column, and round 0 divides by any of them.
            int want = inc[2] + (round % col(0, "Round") == 0 ? inc[0] : 0) + (round % col(1, "Round") == 0 ? inc[1] : 0);
            Assert.Equal(want, Play.Club.LastSponserIncome);
            Assert.Equal(total + want, Play.Club.totalSponserIncome);
        }
    }

    [Fact]
    public void RewardExpLevelsUpStartersOnce()
    {
        Play.Home();
        List<PlayerStorageContainer> s = Play.Club.playerStorage;
        int win = DataMgr.Tables.LeagueRwdInfoData["L1"]["Rwd1Exp"], lose = DataMgr.Tables.LeagueRwdInfoData["L1"]["Rwd2Exp"];
        int next = DataMgr.Tables.PlayerExpData[1];
        // s[0] ends exactly at the level threshold and stays at level 1. s[1] goes one past it,
        // becoming level 2 with 1 exp. s[2] holds three levels' worth but levels only once, to
        // level 2 with 2·next + win exp.
        s[0].exp = (short)(next - win); s[1].exp = (short)(next - win + 1); s[2].exp = (short)(next * 3);
        // After SetLane(4, 9), storage 9 gets the reward exp and storage 4 does not.
        Play.Account.SetLane(4, 9);
        Play.Account.SetRwdExpPlayPlayer("L", 1, true);
        Assert.Equal(new[] { 1, next }, new int[] { s[0].level, s[0].exp });
        Assert.Equal(new[] { 2, 1 }, new int[] { s[1].level, s[1].exp });
        Assert.Equal(new[] { 2, next * 2 + win }, new int[] { s[2].level, s[2].exp });
        Assert.Equal(new[] { 0, win }, new int[] { s[4].exp, s[9].exp });
        // A losing reward adds lose exp to s[3] on top of its earlier win exp. Bench player 8 gets
        // nothing.
        Play.Account.SetRwdExpPlayPlayer("L", 1, false);
        Assert.Equal(win + lose, s[3].exp);
        Assert.Equal(0, s[8].exp);
    }

    [Fact]
    public void StaminaCatchUp()
    {
        Play.Home();
        // mChargeType is a private static array of due times. The test both reads and overwrites
        // it through reflection.
        DateTime[] due = (DateTime[])typeof(TimeMgr).GetField("mChargeType", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // stamina, minutes overdue, stamina after a frame
        int[][] cases = { new[] { 10, 1, 11 }, new[] { 10, -5, 10 }, new[] { 18, 17, 20 }, new[] { 20, 17, 20 } };
        foreach (int[] k in cases)
        {
            Play.Club.Stamina = k[0];
            DateTime set = DateTime.UtcNow.AddMinutes(-k[1]);
            // This backdates the stamina charge so that it fell due the given number of minutes
            // ago; a negative value is still in the future.
            due[TimeMgr.TIME_STAMINACHARGE] = set;
            Play.Do("frames 1");
            Assert.Equal(k[2], Play.Club.Stamina);
            // When a charge happens, the next due time is set about eight minutes ahead. Otherwise
            // it is left exactly as the test set it.
            if (k[2] > k[0]) Assert.InRange((due[TimeMgr.TIME_STAMINACHARGE] - DateTime.UtcNow).TotalMinutes, 7.9, 8);
            else Assert.Equal(set, due[TimeMgr.TIME_STAMINACHARGE]);
        }
    }

    [Fact]
    public void CsvQuotesAndEmptyCells()
    {
        // The CSV parsing covers: blank lines skipped, a comma kept inside quotes, a trailing
        // empty cell, doubled quotes unescaped, and both \r\n and \n line ends.
        var t = TableGenerator.GetStringKeyToStringPair("key,a,b\r\n\r\nx,\"1,2\",\r\ny,\"say \"\"hi\"\"\",3\n");
        Assert.Equal(new[] { "x", "y" }, t.Keys);
        Assert.Equal(new[] { "1,2", "" }, new[] { t["x"]["a"], t["x"]["b"] });
        Assert.Equal(new[] { "say \"hi\"", "3" }, new[] { t["y"]["a"], t["y"]["b"] });
        Assert.Equal(new[] { "", "", "" }, TableGenerator.SplitCsvLine(",,"));
        // GetIntegerList returns the second column, and a quoted number parses too.
        Assert.Equal(new[] { 60, 100 }, TableGenerator.GetIntegerList("lv,exp\n0,60\n1,\"100\"\n"));
        Assert.Equal("League, one", TableGenerator.GetStKeyToStValue("k,v\nL1,\"League, one\"\n")["L1"]);
        var sh = TableGenerator.GetShortKeyToShortStingPair("k,a,b\n3,x,\n");
        Assert.Equal(new[] { "x", "" }, new[] { sh[3][0], sh[3][1] });
        Assert.Equal(7, TableGenerator.GetStringKeyToStringIntPair("k,n\nL1,7\n")["L1"]["n"]);
        // An empty integer cell throws FormatException instead of turning into 0.
        Assert.Throws<FormatException>(() => TableGenerator.GetStringKeyToStringIntPair("k,n\nL1,\n"));
    }

    [Fact]
    public void ParseFormats()
    {
        CultureInfo was = CultureInfo.CurrentCulture;
        // The invariant culture fixes the separators that GetGoldString and the other formatters
        // produce.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        ParseMgr p = new ParseMgr();
        Assert.Equal(new[] { "00:00", "01:05" }, new[] { p.GetTime(0), p.GetTime(65) });
        // GetK truncates: 1999 becomes "1k", and 12500.7 becomes "12k".
        Assert.Equal(new[] { "999", "1k", "12k" }, new[] { p.GetK(999), p.GetK(1999), p.GetK(12500.7f) });
        Assert.Equal(new[] { "1000", "1K" }, new[] { p.GetDepositString(1000), p.GetDepositString(1999) });
        // The rank index is zero-based, and 10 or −1 give an empty string.
        Assert.Equal(new[] { "1st", "2nd", "3rd", "10th", "", "" }, new[] { 0, 1, 2, 9, 10, -1 }.Select(p.GetRankString));
        Assert.Equal(new[] { "1,234,567", "1,234,567" }, new[] { p.GetGoldString(1234567), p.GetGoldString("1234567") });
        Assert.Throws<FormatException>(() => p.GetGoldString("12a"));
        Assert.Equal(new[] { "TOP", "A", "" }, new[] { p.GetRoleNameFromRoleIdx(1, false), p.GetRoleNameFromRoleIdx(4, true), p.GetRoleNameFromRoleIdx(9, false) });
        Assert.Equal(12, p.GetWinPoints(4));
        // The green channel must match 139/255 to four decimal places.
        Assert.Equal(139f / 255f, p.GetRoleColor(1).g, 4);
        CultureInfo.CurrentCulture = was;
    }

    [Fact]
    public void ParticipantSlotAndTeam()
    {
        PlayDataReader r = new PlayDataReader();
        // Each pair is {lane, role}. "MID" maps the same as "MIDDLE", a null lane with DUO_CARRY
        // gives slot 3, and BOTTOM with plain DUO falls to slot 0.
        string[][] lanes = { new[] { "TOP", "SOLO" }, new[] { "JUNGLE", "NONE" }, new[] { "MIDDLE", "SOLO" }, new[] { "MID", "SOLO" }, new[] { null, "DUO_CARRY" }, new[] { "BOTTOM", "DUO_SUPPORT" }, new[] { "BOTTOM", "DUO" } };
        Assert.Equal(new[] { 0, 1, 2, 2, 3, 4, 0 }, lanes.Select(l => (int)Call(r, "GetParticipantSlot", l[0], l[1])));
        int[] ids = Enumerable.Range(1, 10).ToArray();
        GameDataMgr g = new GameDataMgr();
        // Participant ids 1–5 are team 0 and 6–10 are team 1. TeamCheck also maps the team ids 100
        // and 200 to 0 and 1.
        Assert.Equal(ids.Select(i => i > 5 ? 1 : 0), ids.Select(i => (int)Call(r, "CheckTeam", i)));
        Assert.Equal(ids.Select(i => i > 5 ? 1 : 0), ids.Select(g.TeamCheck));
        Assert.Equal(new[] { 0, 1 }, new[] { g.TeamCheck(100), g.TeamCheck(200) });
    }
}
