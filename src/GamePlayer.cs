/*
 * Drives playback of a recorded match in the scene. It owns three scene-side managers (UI,
 * messages, map simulation) and three plain managers (play data reader, timeline, game data).
 * Awake initializes them, the Start coroutine begins them, and FixedUpdate then ticks the timeline
 * while the state is Play. The timeline calls the Set methods for each participant frame and each
 * event. Each of those methods resolves a side with GameDataMgr.TeamCheck, updates the round's
 * match history counters, and forwards the change to the top bar, the side panels, the message
 * feed and the map pins. Other managers reach all of this through the static Instance and the
 * typed properties at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlayer : MonoBehaviour
{
    public const int AM_UIMGR = 0;
    public const int AM_MESMGR = 1;
    public const int AM_SMIULATERMGR = 2;
    public const int ANM_PLAYREADER = 0;
    public const int ANM_TIMELINE = 1;
    public const int ANM_GAMEDATA = 2;

    /// <summary>
    /// Set at the top of Awake, so the managers can already use it from their own Intialization and
    /// Begin.
    /// </summary>
    public static GamePlayer Instance;
    GameState mCurGameState;
    public GameMode mCurGameMode;
    /// <summary>
    /// Filled in the scene. The entries must be ordered UI manager, message manager, simulator
    /// manager, at AM_UIMGR, AM_MESMGR and AM_SMIULATERMGR; otherwise the casts in the properties
    /// below throw.
    /// </summary>
    public AdvanceManager[] mComponentsMgrs;
    /// <summary>
    /// Holds one container for each match scheduled today, but GameData exposes only element 0.
    /// </summary>
    MatchContainer[] mGamePlayData;
    List<AdvanceNativeManager> mMgrs = new List<AdvanceNativeManager>();


    PlayDataReader mPDR = new PlayDataReader();
    GameTimelineMgr mGTM = new GameTimelineMgr();
    GameDataMgr mGDM = new GameDataMgr();

    void Awake()
    {
        Instance = this;
        // The add order matches ANM_PLAYREADER, ANM_TIMELINE and ANM_GAMEDATA, and it is also the
        // order in which Begin runs.
        mMgrs.Add(mPDR);
        mMgrs.Add(mGTM);
        mMgrs.Add(mGDM);
        mGamePlayData = new MatchContainer[Singleton<AppMgr>.Instance.Account.TodayMatchData().Length];
        for (int i = 0; i < Singleton<AppMgr>.Instance.Account.TodayMatchData().Length; i++)
        {
            mGamePlayData[i] = new MatchContainer();
        }
        
        // Scene managers initialize before the plain managers, and both happen inside Awake, so
        // every Intialization finishes before any Begin call in Start.
        for (int i = 0; i < mComponentsMgrs.Length; i++)
        {
            mComponentsMgrs[i].Intialization();
        }
        for (int i = 0; i < mMgrs.Count; i++)
        {
            mMgrs[i].Intialization();
        }
    }

    IEnumerator Start()
    {
        int tmpCnt = 0;
        while (tmpCnt < mComponentsMgrs.Length)
        {
            mComponentsMgrs[tmpCnt].Begin();
            tmpCnt++;
        }
        int mgrCnt = 0;
        // GameDataMgr's Begin reads GameData.participants and the account's schedule; it runs last
        // of the plain managers.
        while (mgrCnt < mMgrs.Count)
        {
            mMgrs[mgrCnt].Begin();
            mgrCnt++;
        }

        SetSideName(DataType.TeamType.RED, "RED SIDE");
        SetSideName(DataType.TeamType.BLUE, "BLUE SIDE");
        
        // Reads the names that SetTeamData has just filled, so this step must follow the Begin
        // loop.
        SetTeamName(DataType.TeamType.RED, GameDataMgr.TeamData[DataType.TeamType.RED].teamName);
        SetUserName(DataType.TeamType.RED, GameDataMgr.TeamData[DataType.TeamType.RED].PlayerNickName);
        SetTeamName(DataType.TeamType.BLUE, GameDataMgr.TeamData[DataType.TeamType.BLUE].teamName);
        SetUserName(DataType.TeamType.BLUE, GameDataMgr.TeamData[DataType.TeamType.BLUE].PlayerNickName);

        InGameUIMgr.OptionDataMgr.SetBasicData(0, TimelineMgr.GetPlaySpeed());

        // Only from this point does FixedUpdate advance the timeline, after every manager has
        // begun and the top bar is filled.
        mCurGameState = GameState.Play;
        Singleton<SoundManager>.Instance.PlayInGameBgm();
        yield return null;
    }

    void FixedUpdate()
    {
        if (mCurGameState == GameState.Play)
        {
            // Time.deltaTime read inside FixedUpdate is the fixed timestep, so the playback clock
            // does not depend on frame rate.
            mGTM.UpdateMgr();
        }
    }

    public void SetTimer(double timeVal)
    {
        InGameUIMgr.TimerMgr.SetTimerLabel(timeVal);
    }

    public void SetSideName(int teamType, string val)
    {
        InGameUIMgr.TopDataMgr.SetTitle(teamType, val);
    }

    public void SetTeamName(int teamType, string val)
    {
        InGameUIMgr.TopDataMgr.SetTeamName(teamType, val);
    }

    public void SetUserName(int teamType, string val)
    {
        InGameUIMgr.TopDataMgr.SetUerName(teamType, val);
    }

    public void SetPlayer(int participantId, int lane)
    {
    }

    public void SetKill(int time, PositionContainer pc, int victimId, int killerId, int[] assistingParticipantIds)
    {
        // time is the match minute. From minute 20 on, Random.Range(0,3) yields 0, 1 or 2, so the
        // crowd yell plays on about one kill in three.
        if(time >= 20 && Random.Range(0,3) == 0)
            Singleton<SoundManager>.Instance.PlayYelling();

        // The kill goes to the victim's opponents; a champion killed by a tower or minion
        // (killer 0) is a death that no player or team is credited with.
        int teamSlot = 1 - GameDataMgr.TeamCheck(victimId);
        // A killer of 0 adds no kill, but the counter label, the death card and the victim's pin
        // are still updated.
        if (killerId != 0)
            mGDM.MatchData.killCount[teamSlot]++;

        InGameUIMgr.TopDataMgr.SetKillCnt(teamSlot, mGDM.MatchData.killCount[teamSlot]);
        MesMgr.MsgKillHero(time, killerId, victimId);

        SimulaterMgr.MovePin(pc, 1);

        if(killerId != 0)
            SimulaterMgr.MovePlayerPin(killerId, pc);
        // teamSlot is the killer's side. In the RED case the kill and the assists go to red cards,
        // and the death goes to a blue card.
        switch (teamSlot)
        {
            case DataType.TeamType.RED:
                // id - 1 is the index into ParticipantSlot, which gives the player's card.
                if (killerId != 0)
                    InGameUIMgr.SideDataMgr.RedPlayerKill(killerId - 1);
                InGameUIMgr.SideDataMgr.BluePlayerDeath(victimId - 1);

                // Assist ids are participant ids counted from 1, so they are made zero-based like
                // the killer's id.
                if (assistingParticipantIds != null )
                    for (int i = 0; i < assistingParticipantIds.Length; i++)
                    {
                        int crrentGetPlayerSlot = assistingParticipantIds[i] - 1;
                        InGameUIMgr.SideDataMgr.RedPlayerAssist(crrentGetPlayerSlot);
                    }
                
                break;
            case DataType.TeamType.BLUE:
                if (killerId != 0)
                    InGameUIMgr.SideDataMgr.BluePlayerKill(killerId - 1);
                InGameUIMgr.SideDataMgr.RedPlayerDeath(victimId - 1);

                if (assistingParticipantIds != null)
                    for (int i = 0; i < assistingParticipantIds.Length; i++)
                    {
                        int crrentGetPlayerSlot = assistingParticipantIds[i] - 1;
                        InGameUIMgr.SideDataMgr.BluePlayerAssist(crrentGetPlayerSlot);
                    }
                
                break;
        }

        // Runs for both sides, after the killer's pin has moved to the kill position.
        SimulaterMgr.DeadPlayerPine(victimId);
    }

    public void SetGlobalGold(int participantId, int val)
    {
        // Participants 1–5 add to red and 6–10 add to blue. The timeline zeroes both totals before
        // each participant frame, so after the ten calls each side holds the sum of its players'
        // totalGold. For example, five red players at 500 each give 2500.
        int teamSlot = GameDataMgr.TeamCheck(participantId);
        mGDM.MatchData.goldCount[teamSlot] += val;
        InGameUIMgr.TopDataMgr.SetGlobalGold(teamSlot, mGDM.MatchData.goldCount[teamSlot]);
    }

    public void SetPlayerStat(int participantId, int cs, int gold, int lv)
    {
        int teamSlot = GameDataMgr.TeamCheck(participantId);
        // Made zero-based before the side panels get it; participant 8 becomes index 7 on the blue
        // side.
        participantId -= 1;

        switch (teamSlot)
        {
            case DataType.TeamType.RED:
                InGameUIMgr.SideDataMgr.RedPlayerUpdate(participantId, cs, gold, lv);
                break;
            case DataType.TeamType.BLUE:
                InGameUIMgr.SideDataMgr.BluePlayerUpdate(participantId, cs, gold, lv);
                break;
        }
    }

    public void SetKillDragonCount(int time, PositionContainer pc, int killerId)
    {
        // After minute 20 a yell plays about one time in three. At minute 20 or earlier, the
        // monster sound plays every time.
        if (time > 20)
        {
            if (Random.Range(0,3) == 0)
                Singleton<SoundManager>.Instance.PlayYelling();
        }
        else
            Singleton<SoundManager>.Instance.PlayMon1Sound();

        // The side of the killing participant; a killerId of 0 or 1–5 counts for red.
        int teamSlot = GameDataMgr.TeamCheck(killerId);
        mGDM.MatchData.dragonCount[teamSlot]++;
        InGameUIMgr.TopDataMgr.SetDragonCnt(teamSlot, mGDM.MatchData.dragonCount[teamSlot]);
        // The message manager pauses the timeline here until its dragon effect is done.
        MesMgr.MsgKillDragon(time, teamSlot, killerId);

        SimulaterMgr.MovePin(pc, 2);
        switch (teamSlot)
        {
            case DataType.TeamType.RED:
                InGameUIMgr.SideDataMgr.RedTeamKillDragon();
                break;
            case DataType.TeamType.BLUE:
                InGameUIMgr.SideDataMgr.BlueTeamKillDragon();
                break;
        }
    }

    public void SetKillBaronCount(int time, PositionContainer pc, int killerId)
    {
        // From minute 20 on, a baron kill plays either a yell (about one in three) or the monster
        // sound. Before minute 20 it plays nothing.
        if (time >= 20)
        {
            if (Random.Range(0, 3) == 0)
                Singleton<SoundManager>.Instance.PlayYelling();
            else
                Singleton<SoundManager>.Instance.PlayMon2Sound();
        }

        int teamSlot = GameDataMgr.TeamCheck(killerId);
        mGDM.MatchData.baronCount[teamSlot]++;
        InGameUIMgr.TopDataMgr.SetBaronCnt(teamSlot, mGDM.MatchData.baronCount[teamSlot]);
        MesMgr.MsgKillBarron(time, teamSlot, killerId);

        SimulaterMgr.MovePin(pc, 3);
        switch (teamSlot)
        {
            case DataType.TeamType.RED:
                InGameUIMgr.SideDataMgr.RedTeamKillBaron();
                break;
            case DataType.TeamType.BLUE:
                InGameUIMgr.SideDataMgr.BlueTeamKillBaron();
                break;
        }
    }

    public void SetDestroyTurretCount(int time, PositionContainer pc, int teamId, string laneType, string towerType, int killerId, int[] assistingParticipantIds)
    {
        Singleton<SoundManager>.Instance.PlayExplosionSound();
        // Counted under the side that TeamCheck gives for the event's team id, not under the
        // killer's side.
        int teamSlot = GameDataMgr.TeamCheck(teamId);
        mGDM.MatchData.towerCount[teamSlot]++;
        InGameUIMgr.TopDataMgr.SetDesTurretCnt(teamSlot, mGDM.MatchData.towerCount[teamSlot]);
        MesMgr.MsgDestroyTurret(time, teamSlot, laneType, towerType);

        SimulaterMgr.MovePinDestroyBuild(pc, 0);
        SimulaterMgr.DestroyBuildGraphic(teamSlot, 0, laneType, towerType);
    }

    public void SetDestroyInhibitor(int time, PositionContainer pc,  int teamId, string laneType, int killerId, int[] assistingParticipantIds)
    {
        Singleton<SoundManager>.Instance.PlayExplosionSound();
        int teamSlot = GameDataMgr.TeamCheck(teamId);
        // Unlike turrets, inhibitors are only counted; no top-bar counter is updated.
        mGDM.MatchData.inhibitorCount[teamSlot]++;
        MesMgr.MsgDestroyInhibitor(time, teamSlot, laneType);

        SimulaterMgr.MovePinDestroyBuild(pc, 5);
        SimulaterMgr.DestroyBuildGraphic(teamSlot, 1, laneType);
    }

    public void SetDestroyNexus(int time, PositionContainer pc, string laneType, string towerType, int killerId, int[] assistingParticipantIds)
    {
        Singleton<SoundManager>.Instance.PlayExplosionSound();
        // No BUILDING_KILL branch in the timeline calls this, and no other code does, so the nexus
        // message and pin are never shown.
        int teamSlot = GameDataMgr.TeamCheck(killerId);
        MesMgr.MsgDestroyNexus(time, teamSlot);

        SimulaterMgr.MovePinDestroyBuild(pc, 6);
    }

    public void SetGameState(GameState gs)
    {
        mCurGameState = gs;
        switch (mCurGameState)
        {
            case GameState.Pause:
                break;
            case GameState.Result:
                // Runs once: FixedUpdate stops advancing the timeline when the state leaves Play.
                InGameUIMgr.ResultMgr.OpenPanel(Singleton<AppMgr>.Instance.RoundMgr.IsRoundWin());
                break;
        }
    }

    /// <summary>
    /// The setters are empty, so each of these properties always returns its backing field.
    /// </summary>
    public PlayDataReader PlayDataReaderMgr { get { return mPDR; } private set { } }
    public GameTimelineMgr TimelineMgr { get { return mGTM; } private set { } }
    public GameDataMgr GameDataMgr { get { return mGDM; } private set { } }
    /// <summary>
    /// Only the first of today's matches is played back.
    /// </summary>
    public MatchContainer GameData { get { return mGamePlayData[0]; } private set { } }
    public UIMgr InGameUIMgr { get { return (UIMgr)mComponentsMgrs[AM_UIMGR]; } private set { } }
    public MessageMgr MesMgr { get { return (MessageMgr)mComponentsMgrs[AM_MESMGR]; } private set { } }
    public SimulaterMgr SimulaterMgr { get { return (SimulaterMgr)mComponentsMgrs[AM_SMIULATERMGR]; } private set { } }
}
