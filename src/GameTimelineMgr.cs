/*
 * Replays a match timeline in step with game time. Each UpdateMgr call, driven from
 * GamePlayer.FixedUpdate, advances a millisecond clock by the frame time scaled by a selectable
 * speed. It applies each frame's participant data once, when the cursor reaches that frame, and
 * fires that frame's events one at a time as the clock passes their timestamps. Events are sorted
 * by type into champion kills, monster kills and building kills and handed to GamePlayer, which
 * updates the counters and the UI. Past the last frame, it switches the game to the Result state.
 */
using UnityEngine;

public class GameTimelineMgr : AdvanceNativeManager
{
    /// <summary>
    /// SetPlaySpeed steps through these in order and wraps around: 0.5, 1, 2, 4, then back to 0.5.
    /// </summary>
    float[] gameSpd = new float[] { 0.5f, 1, 2, 4 };
    /// <summary>
    /// Match time in milliseconds. It is compared against event timestamps and shown by the timer.
    /// </summary>
    double currentPlayTime;
    /// <summary>
    /// The minute read back from the timer just before an event fires; the handlers use it for
    /// sounds and messages.
    /// </summary>
    int currentPlayMinTime;

    int currentFrame;
    /// <summary>
    /// Index of the next frame whose participant data has not been applied yet. It stays equal to
    /// currentFrame or one past it, so each frame's data is applied only once.
    /// </summary>
    int participantFrame;
    /// <summary>
    /// Position of the next unfired event inside the current frame; it is reset to 0 when the frame
    /// advances.
    /// </summary>
    int eventIdx;
    /// <summary>
    /// GetPlaySpeed returns this slot index, not the multiplier, to the options UI.
    /// </summary>
    public int gameSpdSlot;
    bool isPause;
    float speedMultiplier;

    public override void Intialization()
    {
        // Starts at slot 0, the 0.5 multiplier that the speed label shows as x1.
        speedMultiplier = 0.5f;
        gameSpdSlot = 0;
        currentPlayTime = 0;
        participantFrame = 0;
        eventIdx = 0;
        currentFrame = 0;
    }

    public override void Begin()
    {
        
    }

    public override void UpdateMgr()
    {
        // The message manager sets this around monster effects; while it is set, neither the clock
        // nor the frame cursor moves.
        if (isPause) return;
        if (currentFrame < GamePlayer.Instance.GameData.timeline.frames.Count)
        {
            // Frame delta in seconds times 10000 per unit of speed; at multiplier 1, 0.02 s adds
            // 200 ms of match time.
            currentPlayTime += Time.deltaTime * 10000 * speedMultiplier;
            GamePlayer.Instance.SetTimer(currentPlayTime);

            if (currentFrame == participantFrame)
            {
                InitParticipantData();
                // Starts at 1: the reader puts participant n at element n, so element 0 stays empty.
                for (int i = 1; i < GamePlayer.Instance.GameData.timeline.frames[currentFrame].participantFrames.Length; i++)
                {
                    ParticipantAnalys(GamePlayer.Instance.GameData.timeline.frames[currentFrame].participantFrames[i]);
                }

                participantFrame += 1;
            }

            if (GamePlayer.Instance.GameData.timeline.frames[currentFrame].events != null && GamePlayer.Instance.GameData.timeline.frames[currentFrame].events.Count > 0)
            {
                // At most one event fires per update, so a dense frame spreads over several
                // updates; a frame with no events moves on at once.
                if (currentPlayTime > GamePlayer.Instance.GameData.timeline.frames[currentFrame].events[eventIdx].timestamp)
                {
                    // Read from the timer UI rather than computed from currentPlayTime.
                    currentPlayMinTime = (int)GamePlayer.Instance.InGameUIMgr.TimerMgr.minute;
                    EventTypeAnalys(GamePlayer.Instance.GameData.timeline.frames[currentFrame].events[eventIdx]);
                    eventIdx += 1;
                }

                // Checked after firing, so the frame advances in the same update as its last
                // event. The next update then applies the new frame's participant data.
                if (GamePlayer.Instance.GameData.timeline.frames[currentFrame].events.Count == eventIdx)
                {
                    eventIdx = 0;
                    currentFrame += 1;
                }
            }
            else
                currentFrame += 1;
        }
        else
        {
            GamePlayer.Instance.SetGameState(GameState.Result);
        }
    } 

    public void SetPlaySpeed()
    {
        // Example: from slot 3 (4x) the increment reaches 4, which equals the array length, so it
        // wraps to slot 0 (0.5x).
        gameSpdSlot ++;
        if (gameSpdSlot == gameSpd.Length)
            gameSpdSlot = 0;
        speedMultiplier = gameSpd[gameSpdSlot];
    }

    public int GetPlaySpeed()
    {
        return gameSpdSlot;
    }

    public void SetPause(bool pause)
    {
        isPause = pause;
    }

    void InitParticipantData()
    {
        // Both team totals restart at 0 because SetGlobalGold adds each participant's totalGold.
        // Without this reset, the totals would grow by the whole team's gold on every frame.
        GamePlayer.Instance.GameDataMgr.MatchData.goldCount[1] = 0;
        GamePlayer.Instance.GameDataMgr.MatchData.goldCount[0] = 0;
    }

    void ParticipantAnalys(ParticipantFrameContainer pfc)
    {
        GamePlayer.Instance.SetGlobalGold(pfc.participantId, pfc.totalGold);
        // CS counts lane and jungle minions together. The side panel gets currentGold, while the
        // team total uses totalGold.
        GamePlayer.Instance.SetPlayerStat(pfc.participantId, pfc.minionsKilled + pfc.jungleMinionsKilled, pfc.currentGold, pfc.level);

        GamePlayer.Instance.SimulaterMgr.MovePlayerPin(pfc.participantId, pfc.position);
    }

    void EventTypeAnalys(EventContainer ec)
    {
        // Event types other than these three do nothing, but they still take one update each to
        // pass.
        switch (ec.eventType)
        {
            //KILL HERO
            case "CHAMPION_KILL":
                GamePlayer.Instance.SetKill(currentPlayMinTime, ec.position, ec.victimId, ec.killerId, ec.assistingParticipantIds);
                break;

            //KILL BARON / DRAGON
            case "ELITE_MONSTER_KILL":
                EventKillObjAnalys(ec.position, ec.monsterType, ec.killerId);
                break;

            //DESTROY BUILDS
            case "BUILDING_KILL":
                EventDestroyBuildAnalys(ec.position, ec.teamId, ec.laneType, ec.buildingType, ec.towerType, ec.killerId, ec.assistingParticipantIds);
                break;
        }
    }

    void EventKillObjAnalys(PositionContainer pc, string monsterType, int killerId)
    {
        // Only DRAGON and BARON_NASHOR are handled; any other monster type fires nothing.
        switch (monsterType)
        {
            case "DRAGON":
                GamePlayer.Instance.SetKillDragonCount(currentPlayMinTime, pc, killerId);
               
                break;
            case "BARON_NASHOR":
                GamePlayer.Instance.SetKillBaronCount(currentPlayMinTime, pc, killerId);
               
                break;
        }
    }

    void EventDestroyBuildAnalys(PositionContainer pc, int teamId, string laneType, string buildType, string towerType, int killerId, int[] assistParticipantIds)
    {
        // Only tower and inhibitor buildings are handled.
        switch (buildType)
        {
            case "TOWER_BUILDING":
                GamePlayer.Instance.SetDestroyTurretCount(currentPlayMinTime, pc, teamId, laneType, towerType, killerId, assistParticipantIds);
                break;
            case "INHIBITOR_BUILDING":
                GamePlayer.Instance.SetDestroyInhibitor(currentPlayMinTime, pc, teamId, laneType, killerId, assistParticipantIds);
                break;
        }
    }
}
