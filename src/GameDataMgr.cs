/*
 * Builds the per-match display data for the two sides and maps each match participant to a name
 * and a face on their own side. Begin runs ReadParticipant first, which turns each participant's
 * lane and role into a position index from 0 to 4 stored by participant id. It then runs
 * SetTeamData, which fills each side's team name, user name, nicknames and face types from the
 * account's club and today's opponent. GetNickFromSlot and GetFaceTypeFromSlot combine the two:
 * TeamCheck picks the side from the id, and ParticipantSlot picks the entry within that side's
 * arrays. Intialization must run before Begin so that the five-entry arrays exist.
 */
using UnityEngine;

public class GameDataMgr : AdvanceNativeManager
{
    public InGameTeamDataContainer[] TeamData;
    public int MvpSlot;
    public int UserTeamId;
    /// <summary>
    /// Indexed by participant id minus one. Each value is a position index from 0 to 4 into a
    /// side's nickNames and faceTypes; any entry that no participant sets stays 0.
    /// </summary>
    public int[] ParticipantSlot = new int[10];

    /// <summary>
    /// Looked up again from the account on every get, using the current round.
    /// </summary>
    public MatchHistoryContainer MatchData
    {
        get
        {
            return Singleton<AppMgr>.Instance.Account.MyMatchHistoryFromRound(Singleton<AppMgr>.Instance.Account.CurrentRound());
        }
        private set { }
    }
    public override void Intialization()
    {
        MatchData = new MatchHistoryContainer();
        // Two sides: SetTeamData puts the red side in element 0 and the blue side in element 1.
        TeamData = new InGameTeamDataContainer[2];
        for(int i = 0; i < TeamData.Length; i++)
        {
            TeamData[i] = new InGameTeamDataContainer();
            TeamData[i].nickNames = new string[5];
            TeamData[i].faceTypes = new short[5];
        }
    }

    public override void Begin()
    {
        ReadParticipant();
        SetTeamData();
    }

    void SetTeamData()
    {
        string redSideTeamName = string.Empty;
        string redSidePlayerNickName = string.Empty;
        string blueSideTeamName = string.Empty;
        string blueSidePlayerNickName = string.Empty;
        // The first of today's league matches decides the layout. A RedSideIdx of 0 puts the
        // user's club on red (element 0) and the opponent on blue; any other value swaps them.
        if (Singleton<AppMgr>.Instance.Account.CurrentLeagueTodaySchedule().leagueMatch[0].RedSideIdx == 0)
        {
            redSideTeamName = Singleton<AppMgr>.Instance.Parse.GetClubNameFromidx(Singleton<AppMgr>.Instance.Account.CurrentClub().ClubIdx);
            redSidePlayerNickName = Singleton<AppMgr>.Instance.Account.GetNickName();
            blueSideTeamName = Singleton<AppMgr>.Instance.Parse.GetClubNameFromidx(Singleton<AppMgr>.Instance.Account.TodayMatchClub().ClubIdx);
            blueSidePlayerNickName = Singleton<AppMgr>.Instance.Account.TodayMatchClub().ClubAIName;
            // Both loops write into the five-entry arrays from Intialization, so the starting list
            // and the opponent's storage must each hold at most five players. GetNickFromSlot
            // later reads these entries by the position index from ParticipantSlot.
            for (int i = 0; i < Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs.Length; i++)
            {
                TeamData[0].nickNames[i] = Singleton<AppMgr>.Instance.Parse.GetPlayerNick(Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(i).idx);
                TeamData[0].faceTypes[i] = Singleton<AppMgr>.Instance.Parse.GetFaceTypeFromStartingSlot(i);
            }
            for (int i = 0; i < Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage.Count; i++)
            {
                TeamData[1].nickNames[i] = Singleton<AppMgr>.Instance.Parse.GetPlayerNick(Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[i].idx);
                TeamData[1].faceTypes[i] = Singleton<AppMgr>.Instance.Parse.GetFaceTypeFromTodayMatchClubSlot(i);
            }
        }
        else
        {
            blueSideTeamName = Singleton<AppMgr>.Instance.Parse.GetClubNameFromidx(Singleton<AppMgr>.Instance.Account.CurrentClub().ClubIdx);
            blueSidePlayerNickName = Singleton<AppMgr>.Instance.Account.GetNickName();
            redSideTeamName = Singleton<AppMgr>.Instance.Parse.GetClubNameFromidx(Singleton<AppMgr>.Instance.Account.TodayMatchClub().ClubIdx);
            redSidePlayerNickName = Singleton<AppMgr>.Instance.Account.TodayMatchClub().ClubAIName;
            for (int i = 0; i < Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs.Length; i++)
            {
                TeamData[1].nickNames[i] = Singleton<AppMgr>.Instance.Parse.GetPlayerNick(Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(i).idx);
                TeamData[1].faceTypes[i] = Singleton<AppMgr>.Instance.Parse.GetFaceTypeFromStartingSlot(i);
            }
            for (int i = 0; i < Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage.Count; i++)
            {
                TeamData[0].nickNames[i] = Singleton<AppMgr>.Instance.Parse.GetPlayerNick(Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[i].idx);
                TeamData[0].faceTypes[i] = Singleton<AppMgr>.Instance.Parse.GetFaceTypeFromTodayMatchClubSlot(i);
            }
        }
        TeamData[0].teamName = redSideTeamName;
        TeamData[0].PlayerNickName = redSidePlayerNickName;
        TeamData[1].teamName = blueSideTeamName;
        TeamData[1].PlayerNickName = blueSidePlayerNickName;
    }

    void ReadParticipant()
    {
        for (int i = 0; i < GamePlayer.Instance.GameData.participants.Count; i++)
        {
            // Participant ids start at 1, so id - 1 is the ParticipantSlot index; ids 1–10 fill
            // elements 0–9.
            SetParticipantData(GamePlayer.Instance.GameData.participants[i].participantId - 1, GamePlayer.Instance.GameData.participants[i].stats.timeline.lane, GamePlayer.Instance.GameData.participants[i].stats.timeline.role);
        }
    }

    /// <summary>
    /// The lane sets the slot first and the role then overrides it, which is how the two bottom
    /// players are told apart. For example, lane BOTTOM with role DUO_SUPPORT gives 4, and lane
    /// MIDDLE with role SOLO gives 2. A lane and role that match no case leave the entry as it was.
    /// </summary>
    void SetParticipantData(int currentSlot, string lane, string role)
    {
        switch (lane)
        {
            case "TOP":
                ParticipantSlot[currentSlot] = 0;
                break;
            case "JUNGLE":
                ParticipantSlot[currentSlot] = 1;
                break;
            case "MID":
            case "MIDDLE":
                ParticipantSlot[currentSlot] = 2;
                break;
            default:
                break;
        }
        switch (role)
        {
            case "DUO_CARRY":
                ParticipantSlot[currentSlot] = 3;
                break;
            case "DUO_SUPPORT":
                ParticipantSlot[currentSlot] = 4;
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// The slot is a participant id counted from 1. For example, participant 7 with lane JUNGLE has
    /// ParticipantSlot[6] = 1, and TeamCheck(7) gives BLUE, so the result is the blue side's
    /// nickNames[1]. An id of 0 fails the lower bound, logs an error and returns an empty string.
    /// </summary>
    public string GetNickFromSlot(int slot)
    {
        if (0 > slot-1 || ParticipantSlot.Length < slot-1)
        {
            Debug.LogError("Out Participant Slot : " + slot.ToString());
            return string.Empty;
        }

        return TeamData[TeamCheck(slot)].nickNames[ParticipantSlot[slot - 1]];
    }

    /// <summary>
    /// Reads the same way as GetNickFromSlot, but the guard checks only the upper end: an id above
    /// the array length logs an error and returns 0.
    /// </summary>
    public short GetFaceTypeFromSlot(int slot)
    {
        if(ParticipantSlot.Length < slot)
        {
            Debug.LogError("Out Participant Slot : " + slot.ToString());
            return 0;
        }

        return TeamData[TeamCheck(slot)].faceTypes[ParticipantSlot[slot - 1]];
    }

    /// <summary>
    /// Takes both participant ids and team ids. A value of 100, or ids 1–5, give RED; any value
    /// above 5 (ids 6–10, or 200) gives BLUE; 0 or a negative value gives RED.
    /// </summary>
    public int TeamCheck(int val)
    {
        if (val == 100)
            return DataType.TeamType.RED;
        else if(val > 5)
            return DataType.TeamType.BLUE;

        return DataType.TeamType.RED;
    }
}
