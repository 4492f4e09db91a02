// A league match, league screen and player ranks, schedule board, management, player info popup.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// These tests drive whole screens through typed commands and check the label text each component
/// shows.
/// </summary>
public class ScreenTests
{
    static AppMgr App { get { return Singleton<AppMgr>.Instance; } }

    /// <summary>
    /// Values collects the value of every ".field: x" line across all dumped components. The field
    /// is a regex, so callers can pass patterns such as conPhyLabels\[\d\].
    /// </summary>
    static string[] Values(string shown, string field)
    {
        return Regex.Matches(shown, @"\." + field + @": (.*)").Select(m => m.Groups[1].Value.Trim()).ToArray();
    }

    static int Sum(string shown, string field)
    {
        // Values like "3 - 5" are split on " - " and every number is added; for example, "3 - 5"
        // and "2" give 10.
        return Values(shown, field).SelectMany(v => v.Split(" - ")).Sum(int.Parse);
    }

    static string Nick(int slot) { return Play.Account.CurrentPlayerInStorage(slot).Nickname; }

    [Fact]
    public void LeagueMatchReplaysRecordAndPaysRewards()
    {
        Play.Home();
        AIClubContainer rival = Play.Account.TodayMatchClub();
        // Play.UserBlue swaps the sides when the user is on red, so the user's team in the record
        // is team 200.
        Play.UserBlue();
        // A far stronger rival: the user loses, and the record's winner, team 200, is the user's blue side.
        rival.playerStorage.ForEach(p => p.level = 40);
        Play.Has(Play.Do("tap PlayMgr.PlayRound", "frames 60", "show GameUITopComponents"), "[0].teamUserNameLabel: " + rival.ClubAIName,
            "[1].teamNameLabel: " + App.Parse.GetClubNameFromidx(100), "[1].teamUserNameLabel: Alice");
        // Starting the round spends one of the 20 stamina.
        Assert.Equal(19, Play.Club.Stamina);
        // The replay record is the JSON file named after the round. Event types are counted by
        // matching their quoted names in the raw text.
        string json = File.ReadAllText(Path.Combine(Play.Data, "PDat_And.ab", App.RoundMgr.RoundName() + ".json"));
        int[] n = new[] { "TOWER_BUILDING", "DRAGON", "BARON_NASHOR", "CHAMPION_KILL" }.Select(w => Regex.Matches(json, "\"" + w + "\"").Count).ToArray();
        // The "1win_" prefix of the round name must agree with IsRoundWin.
        bool win = App.RoundMgr.RoundName().StartsWith("1win_");
        Assert.Equal(win, App.RoundMgr.IsRoundWin());
        // The season stat takes the user team's own inhibitors and gold.
        JsonElement record = JsonDocument.Parse(json).RootElement;
        // num returns 0 when a property is absent, since a record may leave out zero counts.
        Func<JsonElement, string, int> num = (e, k) => e.TryGetProperty(k, out JsonElement v) ? v.GetInt32() : 0;
        JsonElement[] players = record.GetProperty("participants").EnumerateArray().ToArray();
        LeagueStatContainer stat = Play.Account.CurrentLeagueStat();
        // The user is blue, so teams[1] and participants 6–10 (Skip(5)) are the user's.
        Assert.Equal(new[] { num(record.GetProperty("teams")[1], "inhibitorKills"), players.Skip(5).Sum(p => num(p.GetProperty("stats"), "goldEarned")) },
            new[] { stat.CurrentSeasonInhibitor, stat.CurrentSeasonGoldErn });

        // A champion killed by a tower (killer 0) is a death, on the victim's card below, and no team's kill.
        int kills = Sum(Play.Do("show GameUITopComponents"), "teamKillCntLabel");
        // Killer 0 with victim 2 must leave both team kill totals unchanged.
        GamePlayer.Instance.SetKill(30, new PositionContainer(), 2, 0, null);
        Assert.Equal(kills, Sum(Play.Do("show GameUITopComponents"), "teamKillCntLabel"));
        // A frame with no events is passed over.
        List<FrameContainer> frames = GamePlayer.Instance.GameData.timeline.frames;
        // The inserted empty frame reuses frame 0's participant frames, so only its missing events
        // differ.
        frames.Insert(1, new FrameContainer { events = new List<EventContainer>(), participantFrames = frames[0].participantFrames });
        for (int i = 0; i < 3; i++) Play.Do("tap UIOptionDataMgr.ChangeGameSpeed");

        MessageMgr msg = GamePlayer.Instance.MesMgr;
        UITimerMgr timer = GamePlayer.Instance.InGameUIMgr.TimerMgr;
        GameObject result = GamePlayer.Instance.InGameUIMgr.ResultMgr.ThisPanel;
        Func<string> hunts = () => msg.dragonHuntLabel.text + msg.baronHuntLabel.text;
        string seen = hunts();
        int pauses = 0;
        // The loop runs up to 2000 frames until the result panel shows. Each time a hunt label
        // changes, ten more frames must leave the timer unchanged, so dragon and baron events each
        // count as one pause.
        for (int i = 0; i < 2000 && !result.activeSelf; i++)
        {
            Play.Do("frames 1");
            if (hunts() == seen) continue;
            seen = hunts();
            double at = timer.temptime;
            Play.Do("frames 10");
            Assert.Equal(at, timer.temptime);
            pauses++;
        }
        Assert.Equal(n[1] + n[2], pauses);

        string shown = Play.Do("show UIResultMgr", "show UIMatchBreakDownComponent");
        // The result screens must show the record's counts: towers, dragons, barons, and red plus
        // blue champion kills.
        Assert.Equal(n, new[] { Sum(shown, "destroyLabel"), Sum(shown, "huntDragonLabel"), Sum(shown, "huntGiantLabel"), int.Parse(Values(shown, "redLabel")[0]) + int.Parse(Values(shown, "blueLabel")[0]) });

        // Each card counts its own player's kills, deaths and assists.
        int[][] counts = players.Select(p => new[] { "kills", "deaths", "assists" }.Select(k => num(p.GetProperty("stats"), k)).ToArray()).ToArray();
        // Victim 2 is participant index 1, so the extra death from the SetKill above goes to
        // counts[1].
        counts[1][1]++;
        Assert.Equal(counts.Select(c => string.Join("/", c)), Values(Play.Do("show UIPlayerInfoComponents"), "kdaLabel"));

        PlayerClubContainer club = Play.Club;
        Assert.Equal(new[] { 1, win ? 1 : 0, win ? 0 : 1 }, new int[] { club.curLeague.CurrentRound, stat.CurrentSeasonWin, stat.CurrentSeasonLose });
        Assert.Equal(DataMgr.Tables.LeagueRwdInfoData["L1"][win ? "Rwd1Gold" : "Rwd2Gold"], club.LastGold);
        // Gold beyond viewer, reward and sponsor income is either 0 or the MVP bonus.
        Assert.Contains(club.Gold - club.LastViewerIncome - club.LastGold - club.LastSponserIncome, new[] { 0, DataMgr.Tables.LeagueRwdInfoData["L1"]["MvpGold"] });
        PlayerStorageContainer[] starters = club.startingMemberListIdxs.Select(s => club.playerStorage[s]).ToArray();
        Assert.All(starters, p => Assert.Equal(1, p.CurrentSeasonStat.win + p.CurrentSeasonStat.lose));
        // Season kills over the five starters and the rival's players add up to every champion
        // kill in the record.
        Assert.Equal(n[3], starters.Concat(rival.playerStorage).Sum(p => p.CurrentSeasonStat.seasonKill));

        Play.Has(Play.Do("tap UIResultMgr.ReturnToMenu", "frames 5", "show"), "UILastGameReportComponent.roundLabel: ROUND1", "UILastGameReportComponent.goldLabel: +" + club.LastGold);
        Assert.Equal(DataType.UIState.Home_Overview, App.UIState);

        club.curLeague.LeagueGrade = 6;
        Play.Club.Stamina = 1;
        // At grade 6 with 1 stamina, playing is refused with an alert and no stamina is spent.
        Assert.Contains("msgLabel: Not enough stamina.", Play.Do("tap PlayMgr.PlayRound", "frames 60", "show AlertWindowMgr"));
        Assert.Equal(1, Play.Club.Stamina);
    }

    [Fact]
    public void LeagueScreenRanksClubsAndPlayers()
    {
        Play.Home();
        // Play.Match plays today's round at raised speed through to the result, then returns home.
        Play.Match();
        Play.Match();
        LeagueStatContainer stat = Play.Account.CurrentLeagueStat();
        PlayerSeasonDataContainer[] starters = Play.Club.startingMemberListIdxs.Select(s => Play.Club.playerStorage[s].CurrentSeasonStat).ToArray();
        Assert.Equal(new[] { starters.Sum(s => s.seasonKill), starters.Sum(s => s.seasonDeath), starters.Sum(s => s.seasonAssist) },
            new int[] { stat.CurrentSeasonKills, stat.CurrentSeasonDeaths, stat.CurrentSeasonAssists });
        // A rival's totals sum its players' over its matches against the user and the AI.
        Assert.All(Play.Account.CurrentLeague().LeagueEnemyClubs, c => Assert.Equal(c.playerStorage.Sum(p => p.CurrentSeasonStat.seasonKill), c.CurSeasonStat.CurrentSeasonKills));
        // KDA over games played: (7 + 0) / 2 / 2.
        foreach (LeagueStatContainer s in new[] { stat, Play.Account.CurrentLeague().LeagueEnemyClubs[0].CurSeasonStat })
        {
            s.CurrentSeasonKills = 7; s.CurrentSeasonAssists = 0; s.CurrentSeasonDeaths = 2;
        }
        string shown = Play.Do("tap UIManager.MenuBtnEvents 6", "frames 2", "show UILeagueInfoComponent", "show UILeagueRankComponent");
        LeagueContainer league = Play.Account.CurrentLeague();
        Assert.Contains("leagueNameLabel: Amateur League", shown);
        Assert.Equal(new[] { "1st", "2nd", "3rd", "4th", "5th", "6th" }, Values(shown, "rankLabel"));
        string[] names = Values(shown, "clubNameLabel");
        Assert.Equal(league.LeagueEnemyClubs.Select(c => c.ClubAIName).Append("Alice").OrderBy(n => n), names.OrderBy(n => n));
        int[] points = Values(shown, "teamPointsLabel").Select(int.Parse).ToArray();
        Assert.Equal(points.OrderByDescending(p => p), points);
        // Two rounds of three matches give six wins, six losses and six MVPs across the table.
        Assert.Equal(new[] { 6, 6, 6 }, new[] { Sum(shown, "teamWinLabel"), Sum(shown, "teamLoseLabel"), Sum(shown, "teamMvpLabel") });
        // CurrentSeasonRank is zero-based, so it equals the user's row index in the displayed
        // order.
        Assert.Equal(Array.IndexOf(names, "Alice"), stat.CurrentSeasonRank);
        string[] kdas = Values(shown, "teamKdaLabel");
        Assert.Equal(new[] { "1.75", "1.75" }, new[] { kdas[Array.IndexOf(names, "Alice")], kdas[Array.IndexOf(names, league.LeagueEnemyClubs[0].ClubAIName)] });

        string ranks = Play.Do("tap LeagueMgr.OpenSubMenu 1", "frames 2", "show UIMemberComponents");
        int[] mvps = Values(ranks, "valLabel").Select(int.Parse).ToArray();
        Assert.Equal(mvps.OrderByDescending(v => v), mvps);
        string[] listed = Play.Club.startingMemberListIdxs.Select(s => Play.Club.playerStorage[s].idx)
            .Concat(league.LeagueEnemyClubs.SelectMany(c => c.playerStorage.Select(p => p.idx))).ToArray();
        // The player ranking lists the user's starters and every player of every enemy club.
        Assert.Equal(listed.Select(id => DataMgr.Tables.PlayerCardData[id].Nickname).OrderBy(n => n), Values(ranks, "nickLabel").OrderBy(n => n));
        // Switching to the first tab shows no nickname rows at all.
        Assert.Empty(Values(Play.Do("tap TopBtnMgr.PushBtns 0", "frames 2", "show UIMemberComponents"), "nickLabel"));
    }

    [Fact]
    public void ScheduleBoardShowsRoundsAndTodaysMatches()
    {
        Play.Home();
        Play.UserBlue();
        Play.Match();
        string shown = Play.Do("tap UIManager.MenuBtnEvents 8", "frames 2", "show UIRoundObjectComponent", "show UIScheduleMatchComponents", "show TopBtnMgr");
        Assert.Contains("TopBtnMgr.BtnLabels[0]: BOARD", shown);
        Assert.Equal(new[] { "Round1", "Round2", "Round3" }, Values(shown, "RoundLabel"));
        // Each round's listed club is the enemy the schedule pairs with the user; enemy slots are
        // one-based, hence the −1.
        Assert.Equal(Enumerable.Range(0, 3).Select(r => Play.Account.CurrentLeagueEnemyClub(Play.Account.MatchClubSlotEnemyFromRound(r) - 1).ClubAIName),
            Values(shown, "ClubNameLabel"));
        short[] kills = Play.Account.MyMatchHistoryFromRound(0).killCount;
        // The user is blue, so the score shows kills[1] first, then kills[0].
        Assert.Equal(kills[1] + " - " + kills[0], Values(shown, "ScoreLabel")[0]);
        UIRoundObjectComponent[] rows = Host.Roots.SelectMany(g => g.GetComponentsInChildren<UIRoundObjectComponent>()).ToArray();
        // The played round shows "w" or "l", and the two rounds not yet played show "d".
        Assert.Equal(new[] { App.RoundMgr.IsRoundWin() ? "w" : "l", "d", "d" }, rows.Select(r => r.WinLoseDrawIcon.spriteName));
        Assert.Equal(new[] { "Match 1", "Match 2", "Match 3" }, Values(shown, "mMatchTitleLabel"));
    }

    [Fact]
    public void ManagementViewsRenewsAndChangesLineup()
    {
        Play.Home();
        string list = Play.Do("tap UIManager.MenuBtnEvents 9", "frames 2", "show UIManagePlayerPanel", "show UIManagePlayerInfoComponent");
        Assert.Contains("selectNickNameLabel: " + Nick(0), list);
        Assert.Equal(Enumerable.Range(0, 10).Select(Nick), Values(list, "nickLabel"));
        PlayerStorageContainer p = Play.Club.playerStorage[3];
        // expireGame 0 is what makes the contract view appear for this player.
        p.expireGame = 0;
        p.CurrentSeasonStat = new PlayerSeasonDataContainer { win = 3, seasonKill = 10, seasonDeath = 1, seasonAssist = 2, seasonMVP = 3, seasonRateAverage = 5 };
        string view = Play.Do("tap UIManagePlayerPanel.ViewPlayer 3", "tap UIManagePlayerPanel.ContractPlayer", "show UIManagePlayerPanel");
        // The deposit is shown with a "$" and at least three digits.
        string deposit = "$" + p.Deposit.ToString("D3");
        Play.Has(view, "selectNickNameLabel: " + Nick(3), "selectKillLabel: 10", "selectExpireDayLabel: Contract Player", "conSReportRateLabel: S", "conFinalDepositLabel: " + deposit);
        PlayerContainer card = Play.Account.CurrentPlayerInStorage(3);
        Assert.Equal(new[] { card.CSValue, card.PositioningValue, card.ReactionVelocityValue, card.MentalValue, card.HealthValue, card.PopValue }.Select(v => v.ToString()),
            Values(view, @"conPhyLabels\[\d\]"));

        Play.Club.Gold = 0;
        // A refused signing leaves both expireGame and gold at 0, and the alert quotes the
        // deposit.
        Assert.Contains("msgLabel: Not enough gold : " + deposit, Play.Do("tap UIManagePlayerPanel.SignContract", "show AlertWindowMgr"));
        Assert.Equal(new[] { 0, 0 }, new[] { p.expireGame, Play.Club.Gold });
        // Deposit + 1 gold must leave exactly 1 gold after signing, with expireGame reset to
        // totalExpireGame.
        Play.Club.Gold = p.Deposit + 1;
        // The earlier alert is dismissed first, so the sign button can be tapped again.
        string signed = Play.Do("tap AlertWindowMgr.AlertWindowTouch", "tap UIManagePlayerPanel.SignContract", "show UIManagePlayerPanel");
        Assert.Equal(new[] { 1, p.totalExpireGame }, new[] { Play.Club.Gold, p.expireGame });
        Assert.Contains("selectExpireDayLabel: EXPIRE DAY LEFT " + p.totalExpireGame, signed);
        Assert.False(UIManager.Instance.ManagelMgr().playersPanel.contractPanel.activeSelf);

        // This picks the first bench player (storage 5–9) whose role is 1, the same role as
        // starter slot 0.
        int bench = Enumerable.Range(5, 5).First(i => Play.Account.CurrentPlayerInStorage(i).Role == 1);
        string tactic = Play.Do("tap ManagementMgr.OpenSubMenu 1", "frames 2", "tap UIManageTacticPanel.SelectPlayers " + bench,
            "tap UIManageTacticPanel.SwitchStartingMember", "frames 2", "show UITacticStartingPlayerComponent", "show UITacticPlayerComponent");
        // The swap puts the bench player into starter slot 0, and the former starter 0 appears in
        // the bench list instead.
        Assert.Equal(bench, Play.Club.startingMemberListIdxs[0]);
        Assert.Contains("UITacticStartingPlayerComponent[0].nickLabel: " + Nick(bench), tactic);
        Assert.Contains(Nick(0), Values(tactic, "nickLabel").Skip(5));
        Assert.DoesNotContain(Nick(bench), Values(tactic, "nickLabel").Skip(5));
    }

    [Fact]
    public void PlayerInfoPopupShowsCardAndHistory()
    {
        Play.Home();
        Play.Club.playerStorage[2].SeasonHistory.Add(new PlayerSeasonDataContainer { leagueGrade = 2, seasonKill = 7, seasonDeath = 3, seasonAssist = 9, seasonMVP = 4, seasonDeposit = 550 });
        string shown = Play.Do("tap UIManager.MenuBtnEvents 9", "frames 2", "tap UIManagePlayerPanel.ViewPlayer 2", "tap UIManagePlayerPanel.PopMorePlayer",
            "frames 2", "show PlayerInfoMgr", "show UIPlayerInfoHistoryComponent");
        PlayerContainer card = Play.Account.CurrentPlayerInStorage(2);
        // Level 1 and index 0 come from the card's own record. The league label uses the L2 name
        // because the added history entry has grade 2.
        Play.Has(shown, "nickLabel: " + card.Nickname, "nameLabel: " + card.Fullname, "birthLabel: " + card.Birth, "countryLabel: " + card.Country, "levelLabel: 1",
            "idxLabel: 0", "leagueLabel: " + DataMgr.Tables.LanNameData["L2"], "killLabel: 7", "deathLabel: 3", "assistLabel: 9", "mvpLabel: 4", "depositLabel: 550");
        // Player 1 has no season history, so the history component shows no kill label.
        Assert.Empty(Values(Play.Do("tap UIManagePlayerPanel.ViewPlayer 1", "tap UIManagePlayerPanel.PopMorePlayer", "show UIPlayerInfoHistoryComponent"), "killLabel"));
    }
}
