/*
 * xUnit tests that drive the game through Play. Each test boots or reaches the home screen, sets
 * club or account values directly, then feeds Play.Do command strings ("tap Class.Method arg",
 * "frames n", "show Class") and checks both the game state and the text that the show commands
 * return. Expected numbers are read from DataMgr.Tables where they depend on data, so edited
 * tables move the targets with them. EndSeason is shared by the season test, which calls it three
 * times in a row, so each call starts from the grade and season count that the previous call left.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

public class ContentTests
{
    /// <summary>
    /// Reads one integer cell of the league table for a grade key such as "L1"; the season helper
    /// uses it for the number of games and for the rival count.
    /// </summary>
    static int Table(string grade, string column) { return DataMgr.Tables.LeagueInfoData[grade][column]; }

    [Fact]
    public void ScoutBuysAndOpensPacks()
    {
        Play.Home();
        // 2,500 gold buys exactly five packs at 500 each, which the zero balance after five buys
        // confirms; a sixth tap must raise the alert and leave the deck count at 5.
        Play.Club.Gold = 5 * 500;
        Play.Do("tap UIManager.MenuBtnEvents 10", "frames 2");
        for (int i = 0; i < 5; i++) Play.Do("tap ScoutMgr.BuyCard 1");
        Assert.Equal(0, Play.Club.Gold);
        Assert.Equal(5, Play.Club.Decks[1]);
        Assert.Contains("Basic Scout x5", Play.Do("show ScoutMgr"));
        Assert.Contains("Not enough gold.", Play.Do("tap ScoutMgr.BuyCard 1", "show AlertWindowMgr"));
        Assert.Equal(5, Play.Club.Decks[1]);

        // Five packs from a four-card deck: each a new player or a flagged duplicate, at least one duplicate.
        CardOpenMgr opener = UIManager.Instance.CardMgr();
        Play.Do("tap AlertWindowMgr.AlertWindowTouch", "tap ScoutMgr.OpenCard 1", "frames 2");
        int duplicates = 0;
        for (int i = 0; i < 5; i++)
        {
            int held = Play.Club.playerStorage.Count;
            string shown = Play.Do("tap CardOpenMgr.ActiveCard", "frames 70", "show UICardComponents");
            string card = opener.LastOpenCardIdx;
            Assert.Contains("nickLabel: " + DataMgr.Tables.PlayerCardData[card].Nickname, shown);
            // A card counts as a duplicate when the storage did not grow. A duplicate must show
            // the overlay at alpha 1; a new card must show it at alpha 0 and must be the last
            // player stored.
            bool duplicate = Play.Club.playerStorage.Count == held;
            if (duplicate) duplicates++;
            else Assert.Equal(card, Play.Club.playerStorage.Last().idx);
            Assert.Contains(Play.Club.playerStorage, p => p.idx == card);
            Assert.Equal(duplicate ? 1f : 0f, opener.mOverLabAlpha.value);
        }
        // Five draws from four distinct cards force a repeat, so this holds whatever order the
        // cards come in.
        Assert.True(duplicates > 0);
        Assert.Equal(0, Play.Club.Decks[1]);
    }

    [Fact]
    public void SponsorSignedAndPaid()
    {
        Play.Home();
        Play.Club.Gold = 1500;
        Play.Do("tap UIManager.MenuBtnEvents 7", "frames 2", "tap UISponserPanel.OpenContract 0", "tap UIIncomeContractComponent.SignContract", "frames 2");
        // 1,500 minus the 500 left means that signing sponsor 0 to level 1 costs 1,000 gold.
        Assert.Equal(500, Play.Club.Gold);
        Assert.Equal(1, Play.Club.sponserLv[0]);
        string shown = Play.Do("show UISponserComponent");
        Assert.Contains("UISponserComponent[0].groupLvLabel: Lv.1", shown);
        Assert.Contains("UISponserComponent[0].groupCostLabel: $400 Per 1 Round", shown);
        Play.Do("tap UIManager.MenuBtnEvents 5", "frames 2");
        int mvps = Play.Account.CurrentLeagueStat().CurrentSeasonMvp;
        Play.Match();
        // The match result isn't fixed, so MVP gold is derived from the MVPs gained in this match
        // times the L1 reward.
        int mvpGold = (Play.Account.CurrentLeagueStat().CurrentSeasonMvp - mvps) * DataMgr.Tables.LeagueRwdInfoData["L1"]["MvpGold"];
        Assert.Equal(400, Play.Club.LastSponserIncome);
        Assert.Contains("lastSponserLabel: $400", Play.Do("show UILastGameReportComponent"));
        // Expected balance: the 500 left after signing, plus viewer income, match gold, MVP gold
        // and the 400 sponsor payment.
        Assert.Equal(500 + Play.Club.LastViewerIncome + Play.Club.LastGold + mvpGold + 400, Play.Club.Gold);
    }

    [Fact]
    public void CashShopAdPacks()
    {
        Play.Home();
        Play.Club.Stamina = 5;
        Play.Do("tap CashShopMgr.OpenThisPanel", "tap CashShopMgr.PurchaseItems 0", "frames 2");
        // Pack 0 gives 1,000 gold and starts a cooldown more than two minutes long. A second
        // purchase during it must change neither the gold nor the stored time.
        Assert.Equal(1000, Play.Club.Gold);
        string cooldown = Play.Club.Gold1ChargeTime;
        Assert.True(DateTime.Parse(cooldown) > DateTime.UtcNow.AddMinutes(2));
        Assert.Contains("UIItemComponent[0].costLabel: 0H 2M remaining.", Play.Do("show UIItemComponent"));
        Assert.Contains("mGoldLabel: 1,000", Play.Do("show TopUserInfoMgr"));

        Play.Do("tap CashShopMgr.PurchaseItems 0", "frames 2");
        Assert.Equal(1000, Play.Club.Gold);
        Assert.Equal(cooldown, Play.Club.Gold1ChargeTime);

        Play.Do("tap CashShopMgr.SwitchMenu 1", "tap CashShopMgr.PurchaseItems 1", "frames 2");
        // Pack 1 in the second menu adds 10 stamina, so 5 becomes 15.
        Assert.Equal(15, Play.Club.Stamina);
        string shown = Play.Do("show UIItemComponent");
        Assert.Contains("UIItemComponent[0].costLabel: WATCH NOW", shown);
        Assert.Contains("UIItemComponent[1].costLabel: 0H 9M remaining.", shown);

        // The cooldowns are saved in a form that reads back under another culture.
        CultureInfo was = CultureInfo.CurrentCulture;
        // The game is saved under de-DE and booted from the same GAME_SAVE folder under en-US. The
        // culture in use before the switch is restored before the comparison.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        UnityEngine.Host.Quit();
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        Play.Boot(Environment.GetEnvironmentVariable("GAME_SAVE"));
        Play.Do("tap LoginMgr.LocalLoginEvent", "frames 5");
        CultureInfo.CurrentCulture = was;
        Assert.Equal(cooldown, Play.Club.Gold1ChargeTime);
    }

    [Fact]
    public void StaminaRegenerates()
    {
        Play.Home();
        Play.Club.Stamina = 10;
        Assert.Contains("mStaminaCntLabel: 10/20", Play.Do("frames 2", "show TopUserInfoMgr"));
        // 17 minutes overdue: the point due plus two full 8-minute periods.
        DateTime[] due = (DateTime[])typeof(TimeMgr).GetField("mChargeType", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        due[TimeMgr.TIME_STAMINACHARGE] = DateTime.UtcNow.AddMinutes(-17);
        string shown = Play.Do("frames 2", "show TopUserInfoMgr");
        Assert.Contains("mStaminaCntLabel: 13/20", shown);
        Assert.Contains("mStaminaTimeLabel: 7:5", shown);
    }

    // Plays the season's last round with the ranks forced (above: the rivals placed over the user), then starts the next season.
    static void EndSeason(int above, int next, string message, int titles)
    {
        short was = Play.Account.CurrentLeague().LeagueGrade;
        string grade = "L" + was;
        // Setting the round to TotalGame - 1 makes the next match the last of the season.
        Play.Account.CurrentLeague().CurrentRound = (short)(Table(grade, "TotalGame") - 1);
        // 40 wins for the user and 50 for the first `above` rivals put exactly that many clubs
        // ahead, so the expected rank is above + 1.
        Play.Account.CurrentLeagueStat().CurrentSeasonWin = 40;
        foreach (AIClubContainer c in Play.Account.CurrentLeague().LeagueEnemyClubs.Take(above)) c.CurSeasonStat.CurrentSeasonWin = 50;
        Play.Match();
        // Home from another screen over the finished season closes that screen for the season result.
        Play.Do("tap UIManager.MenuBtnEvents 6", "frames 2", "tap UIManager.MenuBtnEvents 5", "frames 2");
        Assert.False(UIManager.Instance.LeagueMgr().ThisPanel.activeSelf);
        string shown = Play.Do("show SeasonResultMgr");
        Assert.Contains("mRankLabel: " + (above + 1), shown);
        Assert.Contains("mLeagueWinCountLabel: " + titles, shown);
        Assert.Contains("LeagueTypeLabel: " + DataMgr.Tables.LanNameData[grade], shown);
        // Gold and the season count are read before the new season starts, so the checks below
        // measure only what CallNewSeason adds: the champion's gold when above is 0, and one new
        // LeagueStat entry.
        int gold = Play.Club.Gold, seasons = Play.Club.LeagueStat.Count;
        shown = Play.Do("tap SeasonResultMgr.CallNewSeason", "frames 2", "show LeagueGradeMsgMgr", "tap LeagueGradeMsgMgr.CloseMsgPanel");
        Assert.Equal(gold + (above == 0 ? DataMgr.Tables.LeagueRwdInfoData[grade]["ChampGold"] : 0), Play.Club.Gold);
        Assert.Equal(next, Play.Account.CurrentLeague().LeagueGrade);
        Assert.Contains("subMsgLabel: your team" + message, shown);
        Assert.Contains("leagueTypeMsgLabel: " + DataMgr.Tables.LanNameData["L" + next], shown);
        Assert.Equal(0, Play.Account.CurrentLeague().CurrentRound);
        Assert.Equal(seasons + 1, Play.Club.LeagueStat.Count);
        // Each stored player gets one history entry per finished season. The newest entry holds
        // the player's deposit and the grade just left (was).
        Assert.All(Play.Club.playerStorage, p => Assert.Equal(seasons, p.SeasonHistory.Count));
        Assert.All(Play.Club.playerStorage, p => Assert.Equal(new[] { p.Deposit, was }, new int[] { p.SeasonHistory.Last().seasonDeposit, p.SeasonHistory.Last().leagueGrade }));
    }

    [Fact]
    public void SeasonEndPromotesAndRelegates()
    {
        Play.Home();
        // Winning L1 promotes the club to L2, two rivals ahead in L2 keep it there, and finishing
        // behind TeamMax rivals relegates it to L1. The title count stays 1 because only the first
        // season was won.
        EndSeason(0, 2, "'s promotion to the", 1);
        EndSeason(2, 2, "'s stay to the", 1);
        EndSeason(Table("L2", "TeamMax"), 1, " was relegated to the", 1);
    }

    [Fact]
    public void SoundOffAndOn()
    {
        Play.Home();
        SoundManager sound = Singleton<SoundManager>.Instance;
        // After menu button 13, SetSound 0 must disable both audio sources and SetSound 1 must
        // enable them again with the music playing.
        Assert.Contains("soundLabel: ON", Play.Do("tap UIManager.MenuBtnEvents 13", "frames 2", "show ConfigureMgr"));
        Assert.Contains("soundLabel: OFF", Play.Do("tap ConfigureMgr.SetSound 0", "show ConfigureMgr"));
        Assert.False(sound.mBgmSource.enabled || sound.mEffectSource.enabled);
        Assert.Contains("soundLabel: ON", Play.Do("tap ConfigureMgr.SetSound 1", "show ConfigureMgr"));
        Assert.True(sound.mBgmSource.enabled && sound.mEffectSource.enabled && sound.mBgmSource.isPlaying);
    }

    [Fact]
    public void NoticesShownAtLogin()
    {
        Play.Boot();
        string shown = Play.Do("show NoticeMgr");
        // Skip(1) drops the header row. Splitting with a count of 2 keeps any commas inside the
        // notice text, so each line's text after its first comma must appear.
        foreach (string line in File.ReadAllLines(Path.Combine(Play.Data, "Notice.csv")).Skip(1))
            Assert.Contains(": " + line.Split(new[] { ',' }, 2)[1], shown);
        // The loading indicator must be hidden once the notices are shown.
        Assert.False(UIManager.Instance.NoticeMgr().mNoti_indicateLoader.activeSelf);
    }
}
