/*
 * Loads the game's data tables once into a shared static TableContainer. LoadData creates the
 * container, then InitLoadTable fetches each named table's text through AppMgr's BundleMgr and
 * hands it to a TableGenerator converter suited to that table's shape. The two roster tables are
 * parsed here instead: each CSV row becomes a PlayerContainer keyed by its first cell, and
 * ParsePlayerContainer maps header names to fields. Other code reads the results through
 * DataMgr.Tables, which is null until LoadData has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataMgr
{
    // tableData path
    public const string NONPLAYERRT_PATH = "NonPlayerRt";
    /// <summary>
    /// Each of these names selects one table from BundleMgr in InitLoadTable and fills the matching
    /// Tables field.
    /// </summary>
    public const string ROASTERBASIC_PATH = "Roaster";
    public const string CLUBBASIC_PATH = "Club";
    public const string AICLUB_PATH = "AIClubList";
    public const string LEAGUEINFO_PATH = "LeagueTable";
    public const string LEAGUERWD_PATH = "RwdTable";
    public const string EXP_PATH = "PlayerExp";
    public const string SCOUTTABLE_PATH = "ScoutTable";

    public const string TUTODECK_PATH = "TutoDeck";
    public const string BASICDECK_PATH = "BasicDeck";
    public const string ROOKIEDECK_PATH = "RookieDeck";
    public const string MINORDECK_PATH = "MinorDeck";
    public const string CLASSDECK_PATH = "ClassDeck";
    public const string CLASSADECK_PATH = "ClassADeck";

    public const string SPONSER_PATH = "SponserTable";
    public const string CASHTABLE_PATH = "CashShopTable";

    /// <summary>
    /// These two are read with GetLanTableFromBundle rather than GetTableFromBundle.
    /// </summary>
    public const string LAN_NAME_PATH = "UILanguage";
    public const string LAN_ROLEPART_PATH = "RolePartVal";

    // member
    static DataMgr dataMgr;
    /// <summary>
    /// Null until LoadData runs; LoadData never replaces it afterwards, so the same instance is
    /// kept for the rest of the run.
    /// </summary>
    public static TableContainer Tables;

    static Dictionary<string /*FileName*/, int /*line ind*/> rp;
    static Dictionary<string , int> rq;

    /// <summary>
    /// The dataMgr instance serves only as a loaded flag, so every call after the first returns
    /// before touching Tables.
    /// </summary>
    public static void LoadData()
    {
        if (dataMgr != null)
            return;
        // The flag is set before loading starts, so if InitLoadTable throws, later calls still
        // return early and leave Tables partly filled.
        dataMgr = new DataMgr();
        Tables = new TableContainer();
        InitLoadTable();
    }

    static void InitLoadTable()
    {
        Tables.ClubBasicData = TableGenerator.GetIntKeyToStringPair(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(CLUBBASIC_PATH));
        Tables.AIClubData =TableGenerator.GetStringKeyToStringPair(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(AICLUB_PATH));
        Tables.LeagueInfoData = TableGenerator.GetStringKeyToStringIntPair(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(LEAGUEINFO_PATH));
        Tables.LeagueRwdInfoData = TableGenerator.GetStringKeyToStringIntPair(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(LEAGUERWD_PATH));

        Tables.TutoDeckData = TableGenerator.GetStringList(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(TUTODECK_PATH));
        Tables.BasicDeckData = TableGenerator.GetStringList(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(BASICDECK_PATH));
        Tables.RookieDeckData = TableGenerator.GetStringList(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(ROOKIEDECK_PATH));
        Tables.MinorDeckData = TableGenerator.GetStringList(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(MINORDECK_PATH));
        Tables.ClassDeckData = TableGenerator.GetStringList(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(CLASSDECK_PATH));
        Tables.ClassADeckData = TableGenerator.GetStringList(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(CLASSADECK_PATH));

        Tables.PlayerExpData = TableGenerator.GetIntegerList(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(EXP_PATH));
        Tables.SponserData = TableGenerator.GetIntKeyToStringPair(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(SPONSER_PATH));
        Tables.ScoutData = TableGenerator.GetIntKeyToStringPair(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(SCOUTTABLE_PATH));
        Tables.CashShopTable= TableGenerator.GetStringKeyToStringPair(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(CASHTABLE_PATH));

        // LeagueGradeMsgMgr reads LanNameData with keys built as "L" plus a league grade.
        Tables.LanNameData = TableGenerator.GetStKeyToStValue(Singleton<AppMgr>.Instance.BundleMgr.GetLanTableFromBundle(LAN_NAME_PATH));
        Tables.LanPartData = TableGenerator.GetShortKeyToShortStingPair(Singleton<AppMgr>.Instance.BundleMgr.GetLanTableFromBundle(LAN_ROLEPART_PATH));

        // Both roster tables add into the same PlayerCardData. An id present in both makes Add
        // throw, which stops this method and leaves the rest of NonPlayerRt unloaded.
        GetClubPlayerData(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(ROASTERBASIC_PATH));
        GetNonPlayerData(Singleton<AppMgr>.Instance.BundleMgr.GetTableFromBundle(NONPLAYERRT_PATH));
    }

    /// <summary>
    /// Parses CSV text whose first line names the columns and whose first column holds the card id;
    /// every row is added to PlayerCardData without filtering.
    /// </summary>
    static void GetNonPlayerData(string text)
    {
        // Splitting on '\r' and '\n' separately turns each "\r\n" ending into an extra empty
        // entry, which the IsNullOrEmpty check below skips.
        string[] allLines = text.Split(new[]{'\r','\n'});
        // Headers use a plain comma split while rows use SplitCsvLine, and cell j is paired with
        // headers[j], so a row must not have more cells than the header line.
        string[] headers = allLines[0].Split(new[]{','});
        for(int i = 1; i < allLines.Length; i++)
        {
            if (string.IsNullOrEmpty(allLines[i])) continue;

            PlayerContainer pc = new PlayerContainer();
            string[] cells = TableGenerator.SplitCsvLine(allLines[i]);
            for(int j = 0; j < cells.Length; j++)
            {
                // Column 0 is the id, read after the loop, so it is never passed to
                // ParsePlayerContainer.
                if(j==0) continue;
                ParsePlayerContainer(ref pc, headers[j], cells[j]);
            }
            string id = cells[0];
            // Dictionary.Add throws on an id that is already present, which ends the whole load.
            Tables.PlayerCardData.Add(id, pc);
        }
    }

    /// <summary>
    /// Parses rows the same way as GetNonPlayerData, but keeps a row only when its id starts with
    /// 1, 2, 3 or 4.
    /// </summary>
    static void GetClubPlayerData(string text)
    {
        string [] allLines = text.Split(new []{'\r','\n'});
        string [] headers = allLines[0].Split(new []{','});
        for(int i = 1; i< allLines.Length; i++)
        {
            if (string.IsNullOrEmpty(allLines[i])) continue;

            PlayerContainer pc = new PlayerContainer();
            string[] cells = TableGenerator.SplitCsvLine(allLines[i]);
            for(int j = 0; j < cells.Length; j++)
            {
                if(j == 0) continue;
                ParsePlayerContainer(ref pc, headers[j], cells[j]);
            }

            string id = cells[0];

            // Example: id "2105" gives "2" and is added, while "5001" matches no case and is
            // dropped. An empty id cell makes Substring throw.
            string sClubIdx = cells[0].Substring(0, 1);
            switch (sClubIdx)
            {
                case "1":
                    Tables.PlayerCardData.Add(id, pc);
                    break;
                case "2"://상대팀 카드
                    Tables.PlayerCardData.Add(id, pc);
                    break;
                case "3":
                    Tables.PlayerCardData.Add(id, pc);//다양한 국적팀 카드들
                    break;
                case "4":
                    Tables.PlayerCardData.Add(id, pc);//기본 무소속 카드들
                    break;
            }
        }
    }

    /// <summary>
    /// Maps one header name to its PlayerContainer field; matching is exact and case-sensitive, and
    /// any header not listed here is ignored.
    /// </summary>
    static void ParsePlayerContainer(ref PlayerContainer pc, string key, string val)
    {
        switch (key)
        {
            case "Nick":
                pc.Nickname = val;
                break;
            case "Name":
                pc.Fullname = val;
                break;
            case "ClubIdx":
                // Numeric columns go through short.Parse, so an empty, non-numeric or out-of-range
                // cell (outside -32768 to 32767) throws and stops the load.
                pc.ClubIdx = short.Parse(val);
                break;
            case "FaceType":
                pc.FaceType = short.Parse(val);
                break;
            case "Year":
                pc.CardYear =  short.Parse(val);
                break;
            case "CardType":
                pc.CardType =  short.Parse(val);
                break;
            case "Birth":
                pc.Birth = val;
                break;
            case "Country":
                pc.Country = val;
                break;
            case "Role":
                pc.Role =  short.Parse(val);
                break; 
            case "Cs":
                pc.CSValue =  short.Parse(val);
                break; 
            case "Positioning":
                pc.PositioningValue =  short.Parse(val);
                break; 
            case "React":
                pc.ReactionVelocityValue =  short.Parse(val);
                break;
            case "Mental":
                pc.MentalValue =  short.Parse(val);
                break;
            case "Health":
                pc.HealthValue =  short.Parse(val);
                break; 
            case "RoleVal1":
                pc.RoleVal1 =  short.Parse(val);
                break;
            case "RoleVal2":
                pc.RoleVal2 =  short.Parse(val);
                break;
            case "RoleVal3":
                pc.RoleVal3 =  short.Parse(val);
                break;
            case "RoleVal4":
                pc.RoleVal4 =  short.Parse(val);
                break;
            case "Pop":
                pc.PopValue =  short.Parse(val);
                break;
            case "BasicDeposit":
                pc.BasicDeposit =  short.Parse(val);
                break;
        }
    }
}

/// <summary>
/// Filled by InitLoadTable; every field except PlayerCardData stays null until LoadData runs.
/// </summary>
public class TableContainer
{
    public Dictionary<int, Dictionary<string, string>> ClubBasicData;
    public Dictionary<string, Dictionary<string, string>> AIClubData;
    /// <summary>
    /// Created together with the container because the roster parsers add entries to it instead of
    /// assigning it.
    /// </summary>
    public Dictionary<string, PlayerContainer> PlayerCardData = new Dictionary<string, PlayerContainer>();

    public List<string> TutoDeckData;
    public List<string> BasicDeckData;
    public List<string> RookieDeckData;
    public List<string> MinorDeckData;
    public List<string> ClassDeckData;
    public List<string> ClassADeckData;
    public List<int> PlayerExpData;

    public Dictionary<string, Dictionary<string, int>> LeagueInfoData;
    /// <summary>
    /// The outer key is a row name such as "L3" and the inner key a column such as "ChampGold", as
    /// LeagueGradeMsgMgr reads it.
    /// </summary>
    public Dictionary<string, Dictionary<string, int>> LeagueRwdInfoData;

    public Dictionary<string, string> LanNameData;
    public Dictionary<short, Dictionary<short, string>> LanPartData;

    public Dictionary<int, Dictionary<string, string>> SponserData;
    public Dictionary<int, Dictionary<string, string>> ScoutData;
    public Dictionary<string, Dictionary<string, string>> CashShopTable;

}
