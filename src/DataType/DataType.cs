/*
 * Shared lookup arrays and constants for player roles, card types, teams, game event strings and
 * UI states, with no behaviour of their own.
 */
namespace DataType
{
    public class PlayerRoleType
    {


        /// <summary>
        /// Five entries indexed from 0, so a role value used as an index must stay between 0 and 4.
        /// </summary>
        public static string[] RoleName =
            new string[] { "T", "J", "M", "A", "S" };

        /// <summary>
        /// Index 0 is an empty string, so card type values 1 through 6 index their display names
        /// directly, and any value above 6 falls outside the array.
        /// </summary>
        public static string[] CardType =
            new string[] { "", "League Card", "International League Card", "World League Card", "AllStar Card", "Amature Card", "Special Card" };
    }
    public class TeamType
    {
        public const int RED = 0;
        public const int BLUE = 1;
        public const int MINION = 2;
    }
    public class GameEventType
    {
        public const string KILLHERO = "CHAMPION_KILL";
        public const string KILLOBJECT = "ELITE_MONSTER_KILL";
        public const string KILL_BARON = "BARON_NASHOR";
        public const string KILL_DRAGON = "DRAGON";
        public const string DESTROYBUILD = "BUILDING_KILL";
        public const string DESTROY_INHIBITOR = "INHIBITOR_BUILDING";
        public const string DESTROY_TOWER = "TOWER_BUILDING";
        public const string DESTROY_TOWER_BASE = "BASE_TURRET";
        public const string DESTROY_TOWER_FOUNTAIN = "FOUNTAIN_TURRET";
        public const string DESTROY_TOWER_INNER = "INNER_TURRET";
        public const string DESTROY_TOWER_NEXUS = "NEXUS_TURRET";
        public const string DESTROY_TOWER_OUTER = "OUTER_TURRET";
        public const string DESTROY_TOWER_UNDEFINED = "UNDEFINED_TURRET";
    }
    /// <summary>
    /// Every member has an explicit value, so the numbers stay fixed even if members are reordered
    /// or new ones are added.
    /// </summary>
    public enum UIState
    {
        Patch = 0,
        Login = 1,
        SelectClubData = 2,
        TutoCardOpen = 3,
        Main = 4,
        Home = 5,
        League = 6,
        Income = 7,
        Schedule = 8,
        Management = 9,
        Scout = 10,
        Home_Overview = 11,
        PlayerRanks = 12,
        Configure = 13
    }
}
