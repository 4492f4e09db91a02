/*
 * Top-level data for one match: identifying and setup fields, team and participant lists, the
 * event timeline, and the first-blood participant and time.
 */
using System;
using System.Collections.Generic;

public class MatchContainer 
{
    public int mapId;
    public long matchCreation;
    public long matchDuration;
    public long matchId;
    public String matchMode;
    public String matchType;
    public String matchVersion;
    public String platformId;
    public String queueType;
    public String region;
    public String season;
    public List<TeamContainer> teams;
    public List<ParticipantContainer> participants; 
    public TimelineContainter timeline;
    public int firstBloodParticipantId;
    public long firstBloodTime;
}
