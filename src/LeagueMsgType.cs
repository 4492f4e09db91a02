/// <summary>
/// Holds league message type codes; only the season-start code is declared.
/// </summary>
public class LeagueMsgType
{
    public const int SEASON_START = 3;
}
