// Boot and patch, new user, club choice, tutorial packs, home and season start, save and log back in.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts its own boot through Play, because the game lives in shared singletons. Play's
/// assembly attribute also turns off parallel runs, so no two tests touch those singletons or the
/// console at once.
/// </summary>
public class FlowTests
{
    /// <summary>
    /// This is shorthand for the shared AppMgr instance, whose UIState, BundleMgr and Account the
    /// assertions read after each step.
    /// </summary>
    static AppMgr App { get { return Singleton<AppMgr>.Instance; } }

    [Fact]
    public void BootPatchesToLoginAndMissingBundleFails()
    {
        // Play.Boot points the game at the real data folder and a new empty save. It then runs
        // five frames, taps the patch notice's close button and runs twenty more frames, so the
        // notice panel must be hidden by now.
        Play.Boot();
        Assert.False(UIManager.Instance.PatchManager().PatchNotiPanel.activeSelf);
        // The bundle name is passed as the assertion message, so a failure says which of the four
        // bundles did not load.
        foreach (string b in new[] { "Table", "LanTable", "Atlas", "PDat" }) Assert.True(App.BundleMgr.IsBundleLoaded(b), b);
        Assert.Equal("Amateur League", DataMgr.Tables.LanNameData["L1"]);
        Assert.Equal(DataType.UIState.Login, App.UIState);
        // A "show" command returns the named component's fields as "Component.field: value" lines,
        // so a plain substring check reads the progress label.
        Assert.Contains("loadTextProgress: SUCCESS", Play.Do("show AppCheckBarMgr"));

        // For the second boot, a new temporary folder becomes the data root. It is filled with a
        // copy of the real data, minus every path that contains the PDat_And bundle.
        string data = Play.NewSave();
        // The filter is a substring match on the full path, so it skips a bundle file of that name
        // and also anything under a folder of that name.
        foreach (string f in Directory.GetFiles(Play.Data, "*", SearchOption.AllDirectories).Where(f => !f.Contains("PDat_And")))
        {
            // Substring(Play.Data.Length) keeps the path relative to the data root, including its
            // leading separator, so appending it to the new folder mirrors the tree. The folders
            // are created first because File.Copy does not create missing directories.
            Directory.CreateDirectory(Path.GetDirectoryName(data + f.Substring(Play.Data.Length)));
            File.Copy(f, data + f.Substring(Play.Data.Length));
        }
        // Standard output is redirected only for this boot. The finally block restores it even if
        // Boot throws, so later tests still write to the real console.
        TextWriter stdout = Console.Out, log = new StringWriter();
        Console.SetOut(log);
        try { Play.Boot(data: data); }
        finally { Console.SetOut(stdout); }
        // The missing bundle must show up in the captured log as a not-found download of its .ab
        // file.
        Assert.Contains("404 Not Found: https://patch.example/files/PDat_And.ab", log.ToString());
        Assert.False(App.BundleMgr.IsBundleLoaded("PDat"));
        // With one bundle missing, boot stops in the Patch state instead of reaching Login, and
        // the progress label no longer reports success.
        Assert.Equal(DataType.UIState.Patch, App.UIState);
        Assert.DoesNotContain("SUCCESS", Play.Do("show AppCheckBarMgr"));
    }

    [Fact]
    public void NewUserTypesNicknameAndGetsClubChoice()
    {
        Play.Boot();
        // On an empty save, tapping local login and waiting five frames relabels the button to
        // Create and opens the nickname window.
        Assert.Contains("LoginMgr.LoginBtnLabel: Create", Play.Do("tap LoginMgr.LocalLoginEvent", "frames 5", "show LoginMgr"));
        Assert.True(UIManager.Instance.LogonMgr().CreateNickWindow.activeSelf);

        // With no component name, "show" dumps every visible component, so the club choice
        // screen's nickname label can be checked from this same text.
        string shown = Play.Do("type LoginMgr.CreateNickLabel Alice", "tap LoginMgr.LocalLoginEvent", "frames 5", "show");
        Assert.Equal("Alice", Play.Account.UserData.Nickname);
        // A new account starts with three club slots.
        Assert.Equal(3, Play.Account.UserData.ClubDatas.Length);
        Assert.Equal(DataType.UIState.SelectClubData, App.UIState);
        Assert.Contains("SelectClubWindowMgr.nickNameLabel: Alice", shown);
        UISprite[] icons = UIManager.Instance.SelectClubMgr().SelectClubComponents.ClubIconSpriteList;
        // Only club keys below 200 are checked. Key k must sit at icon index k − 100 with the
        // sprite name k + "_50"; for example, key 103 is icons[3] with the sprite "103_50".
        Assert.All(DataMgr.Tables.ClubBasicData.Keys.Where(k => k < 200), k => Assert.Equal(k + "_50", icons[k - 100].spriteName));
    }

    [Fact]
    public void ClubChoiceFillsSlotAndOpensTutorial()
    {
        // Play.NewUser boots the game, creates "Alice", selects club 100 and confirms it, then
        // runs five frames.
        Play.NewUser();
        Assert.Equal(App.Parse.GetClubNameFromidx(100), UIManager.Instance.SelectClubMgr().SelectClubComponents.SelectClubNameLabel.text);
        PlayerClubContainer club = Play.Account.UserData.ClubDatas[0];
        // Slot 0 holds club 100 with 20 stamina, no gold or cash, and level 1.
        Assert.Equal(new[] { 100, 20, 0, 0, 1 }, new[] { club.ClubIdx, club.Stamina, club.Gold, club.Cash, club.Level });
        // new short[4] is four zeros, so every sponsor level starts at 0.
        Assert.Equal(new short[4], club.sponserLv);
        // Decks[0] holds the 10 unopened tutorial packs that the card-left label reports below.
        Assert.Equal(new short[] { 10, 0, 0, 0, 0, 0 }, club.Decks);
        // The starter slots already point at storage indexes 0–4, even though the storage stays
        // empty until the packs are opened.
        Assert.Equal(new short[] { 0, 1, 2, 3, 4 }, club.startingMemberListIdxs);
        Assert.Empty(club.playerStorage);
        Assert.Equal(DataType.UIState.TutoCardOpen, App.UIState);
        Assert.True(UIManager.Instance.CardMgr().ThisPanel.activeSelf);
        // The close button is hidden, so the packs screen can't be left before opening them.
        Assert.False(UIManager.Instance.CardMgr().closeBtn.activeSelf);
        Assert.Contains("CardOpenMgr.mCardLeftLabel: 10", Play.Do("show CardOpenMgr"));
    }

    [Fact]
    public void TutorialPacksGiveTenPlayersThenHome()
    {
        Play.NewUser();
        // Each pack takes one tap plus 70 frames for its opening to finish. Ten rounds use up
        // exactly the ten packs counted in Decks[0].
        for (int i = 0; i < 10; i++) Play.Do("tap CardOpenMgr.ActiveCard", "frames 70");
        string[] ids = Play.Club.playerStorage.Select(p => p.idx).ToArray();
        // Ten distinct ids means no pack gave a duplicate card.
        Assert.Equal(10, ids.Distinct().Count());
        // The first five cards have roles 1 to 5 in order, one for each starter slot.
        Assert.Equal(new short[] { 1, 2, 3, 4, 5 }, ids.Take(5).Select(id => DataMgr.Tables.PlayerCardData[id].Role));
        Assert.Equal(0, Play.Club.Decks[0]);
        string picks = Play.Do("show UIPickReadyComponent");
        Assert.All(ids, id => Assert.Contains("nickLabel: " + DataMgr.Tables.PlayerCardData[id].Nickname, picks));

        // An eleventh tap, with no packs left, must not add a player. Closing the panel then leads
        // home.
        Play.Do("tap CardOpenMgr.ActiveCard", "frames 5", "tap CardOpenMgr.CloseCardOpenPanel", "frames 5");
        Assert.Equal(10, Play.Club.playerStorage.Count);
        Assert.Equal(DataType.UIState.Home, App.UIState);
    }

    [Fact]
    public void HomeStartsSeasonAndShowsTodayAndOverview()
    {
        // Play.Home runs NewUser, opens all ten packs, closes the card panel and dismisses the
        // league grade message.
        Play.Home();
        LeagueContainer league = Play.Account.CurrentLeague();
        Assert.Equal(new[] { 1, 0 }, new int[] { league.LeagueGrade, league.CurrentRound });
        int teams = DataMgr.Tables.LeagueInfoData["L1"]["TeamMax"];
        // There is one enemy club per TeamMax in the L1 row. Each has its own AI id and five
        // players.
        Assert.Equal(teams, league.LeagueEnemyClubs.Select(c => c.ClubAIID).Distinct().Count());
        Assert.All(league.LeagueEnemyClubs, c => Assert.Equal(5, c.playerStorage.Count));
        Assert.Equal(DataMgr.Tables.LeagueInfoData["L1"]["TotalGame"], league.LeagueSchedule.Count);
        // Index 0 stands for the user, so a minimum side index of 0 means the user plays the first
        // match of every round.
        Assert.All(league.LeagueSchedule, r => Assert.Equal(0, Math.Min(r.leagueMatch[0].RedSideIdx, r.leagueMatch[0].BlueSideIdx)));
        // RankArray holds one entry per enemy club plus one for the user.
        Assert.Equal(teams + 1, league.RankArray.Length);

        Play.Has(Play.Do("show"), "UITodayMatchComponents.leagueTypeLabel: Amateur League", "UITodayMatchComponents.roundLabel: 1 ROUND",
            ".NickLabel: " + Play.Account.TodayMatchClub().ClubAIName, ".nick: " + Play.Account.CurrentPlayerInStorage(0).Nickname);
        // PushBtns 1 switches to the last game report, which shows round 0 before any match has
        // been played.
        Play.Has(Play.Do("tap TopBtnMgr.PushBtns 1", "show"), "UILastGameReportComponent.roundLabel: ROUND0");

        // Today's sides show their places in the table: the rival first, the user third.
        AIClubContainer rival = Play.Account.TodayMatchClub();
        rival.CurSeasonStat.CurrentSeasonWin = 3;
        league.LeagueEnemyClubs.First(c => c != rival).CurSeasonStat.CurrentSeasonWin = 2;
        Play.Account.CurrentLeagueStat().CurrentSeasonWin = 1;
        string sides = Play.Do("tap UIManager.MenuBtnEvents 5", "frames 2", "show UITodayMatchSideComponent");
        // Today's match can put the user on either side, so the user's entry index is found from
        // which entry shows "Alice".
        int user = sides.Contains("[0].NickLabel: Alice") ? 0 : 1;
        Play.Has(sides, "[" + user + "].SideRankLabel: 3", "[" + (1 - user) + "].SideRankLabel: 1");
    }

    [Fact]
    public void QuitSavesAndLoginGoesStraightHome()
    {
        Play.Home();
        // This reads back the save folder that Play.Boot stored in GAME_SAVE, so the next boot can
        // reuse it.
        string save = Environment.GetEnvironmentVariable("GAME_SAVE");
        // 1234 gold is a marker value. After reloading, the top bar must show it with a thousands
        // separator.
        Play.Club.Gold = 1234;
        string udid = Play.Account.UserData.UDID;
        string rival = Play.Account.TodayMatchClub().ClubAIID;
        // After quitting, the account must survive on disk, because the next boot on the same save
        // folder reads it back.
        Host.Quit();

        Play.Boot(save);
        string shown = Play.Do("tap LoginMgr.LocalLoginEvent", "frames 5", "show");
        Assert.Equal(DataType.UIState.Home, App.UIState);
        Assert.Equal(udid, Play.Account.UserData.UDID);
        // Getting the same rival back shows that the league schedule was reloaded and not
        // generated again.
        Assert.Equal(rival, Play.Account.TodayMatchClub().ClubAIID);
        Play.Has(shown, "TopUserInfoMgr.mNicknameLabel: Alice", "TopUserInfoMgr.mGoldLabel: 1,234");
        // No NoticeMgr fields in the dump means no notice window opened on this login.
        Assert.DoesNotContain("NoticeMgr.", shown);
    }
}
