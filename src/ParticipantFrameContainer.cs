/// <summary>
/// Per-participant state within one timeline frame: gold, position, minion kills, level, experience
/// and scores.
/// </summary>
public class ParticipantFrameContainer
{
    public int currentGold;
    public PositionContainer position;
    public int minionsKilled;
    public int level;
    public int jungleMinionsKilled;
    public int totalGold;
    public int dominionScore;
    public int participantId;
    public int xp;
    public int teamScore;
}
