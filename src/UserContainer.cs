/*
 * Serializable account record holding a device ID, a nickname and an array of the player's club
 * data.
 */
using UnityEngine;
using System;


[Serializable]
public class UserContainer
{
    public string               UDID;
    public string				Nickname;
	public PlayerClubContainer[]	ClubDatas;
}
