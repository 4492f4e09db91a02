/// <summary>
/// Per-team match summary: names, total hero damage, nicknames and face types.
/// </summary>
public class InGameTeamDataContainer
{
    public string teamName;
    public string PlayerNickName;
    public int teamTotalHitDmgToHero;
    public string[] nickNames;

    public short[] faceTypes;
}
