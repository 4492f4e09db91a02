/*
 * Serializable base for player and AI clubs: a club index and level, short index fields and
 * arrays, and lists of player-storage and coach records.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class ClubContainer
{
	public short			ClubIdx;
	public short			Level;
	public short[]			startingMemberListIdxs;
	public short 			CurrentCoachListIdx;
	public List<PlayerStorageContainer>		playerStorage;
	public List<CoachContainer> 			coachStoarge;
}
