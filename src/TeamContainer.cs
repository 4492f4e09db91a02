/// <summary>
/// One team's end-of-match record: its id, a winner flag, which objectives it took first, and kill
/// counts for towers, inhibitors, dragons, barons and other objectives.
/// </summary>
public class TeamContainer
{
    public int baronKills;
    public long dominionVictoryScore;
    public int dragonKills;
    public bool firstBaron;
    public bool firstBlood;
    public bool firstDragon;
    public bool firstInhibitor;
    public bool firstRiftHerald;
    public bool firstTower;
    public int inhibitorKills;
    public int riftHeraldKills;
    public int teamId;
    public int towerKills;
    public int vilemawKills;
    public bool winner;
}
