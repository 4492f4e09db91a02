/*
 * Match timeline: the frame interval plus the list of frame snapshots.
 */
using System.Collections.Generic;

public class TimelineContainter
{
    public long frameInterval;
    public List<FrameContainer> frames;
}
