/// <summary>
/// Lane and role strings for one participant, with no parsing or validation.
/// </summary>
public class ParticipantTimelineContainer
{
    public string lane;
    public string role;
}
