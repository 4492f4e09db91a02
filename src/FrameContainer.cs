/*
 * One timeline snapshot: a timestamp, its events and per-participant frame data.
 */
using System.Collections.Generic;

public class FrameContainer 
{
    public long timestamp;
    public List<EventContainer> events;
    public ParticipantFrameContainer[] participantFrames;
}
