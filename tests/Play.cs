// Drives the game as the example does: its scenes and frames, the real data folder, typed taps.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static readonly string Data = FindData();
    static StringWriter sErrors;

    static string FindData()
    {
        string d = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(d, "data", "ServerInfo.csv"))) d = Path.GetDirectoryName(d);
        return Path.Combine(d, "data");
    }

    public static string NewSave()
    {
        string s = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(s);
        return s;
    }

    // Boots the game on a save folder (a new one by default) and runs the patch to the login.
    public static void Boot(string save = null, string data = null)
    {
        Environment.SetEnvironmentVariable("GAME_DATA", data ?? Data);
        Environment.SetEnvironmentVariable("GAME_SAVE", save ?? NewSave());
        sErrors = new StringWriter();
        Console.SetError(sErrors);
        Scenes.Boot();
        Do("frames 5", "tap AppCheckBarMgr.PatchNotiPanelClose", "frames 20");
    }

    // Runs typed commands; a failed command or an exception in a frame fails the test.
    public static string Do(params string[] lines)
    {
        string shown = "";
        foreach (string line in lines)
        {
            string r = Commands.Run(line);
            Assert.False(r.StartsWith("error"), line + ": " + r);
            Assert.True(sErrors.ToString() == "", line + ": " + sErrors);
            shown += r + "\n";
        }
        return shown;
    }

    // Each line must stand in what a command showed.
    public static void Has(string shown, params string[] lines)
    {
        foreach (string line in lines) Assert.Contains(line, shown);
    }

    public static AccountMgr Account { get { return Singleton<AppMgr>.Instance.Account; } }
    public static PlayerClubContainer Club { get { return Account.CurrentClub(); } }

    // A new user "Alice" with club 100, through the nickname and club choice.
    public static void NewUser()
    {
        Boot();
        Do("tap LoginMgr.LocalLoginEvent", "frames 5", "type LoginMgr.CreateNickLabel Alice", "tap LoginMgr.LocalLoginEvent", "frames 5",
            "tap UISelectClubCompents.SelectClub 100", "tap UISelectClubCompents.DecideClub", "frames 5");
    }

    // A new user at home, the ten tutorial packs opened and the season started.
    public static void Home()
    {
        NewUser();
        for (int i = 0; i < 10; i++) Do("tap CardOpenMgr.ActiveCard", "frames 70");
        Do("tap CardOpenMgr.CloseCardOpenPanel", "frames 5", "tap LeagueGradeMsgMgr.CloseMsgPanel");
    }

    // Puts the user's club on the blue side of today's match.
    public static void UserBlue()
    {
        MatchHistoryContainer m = Account.CurrentLeagueTodaySchedule().leagueMatch[0];
        if (m.RedSideIdx == 0) { m.RedSideIdx = m.BlueSideIdx; m.BlueSideIdx = 0; }
    }

    // Plays today's league match to its result and goes back home.
    public static string Match()
    {
        Do("tap PlayMgr.PlayRound", "frames 60");
        for (int i = 0; i < 3; i++) Do("tap UIOptionDataMgr.ChangeGameSpeed");
        string result = Do("frames 1200", "show UIResultMgr");
        Do("tap UIResultMgr.ReturnToMenu", "frames 5");
        return result;
    }
}
