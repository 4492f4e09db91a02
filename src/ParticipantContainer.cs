/// <summary>
/// Links one participant id and team id to its end-of-match stats.
/// </summary>
public class ParticipantContainer
{
    public int participantId;
    public ParticipantStatContainer stats;
    public int teamId;
}
