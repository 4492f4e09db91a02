/*
 * Plain data holder for one timeline event: a timestamp, an event type string, and optional
 * details such as killer, victim and assisting ids, item changes, building or monster type, and
 * map position.
 */
using System;

public class EventContainer 
{
    public long timestamp;
    public String levelUpType;
    public int participantId;
    public String eventType;
    public int skillSlot;
    public int itemId;
    public String ascendedType;
    public int[] assistingParticipantIds;
    public String buildingType;
    public int creatorId;
    public int itemAfter;
    public int itemBefore;
    public int killerId;
    public String laneType;
    public String monsterType;
    public String pointCaptured;
    public PositionContainer position;
    public int teamId;
    public String towerType;
    public int victimId;
    public String wardType;
}
