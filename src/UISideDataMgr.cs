/*
 * Keeps the in-match scoreboard for the red and blue sides. UIStart collects the
 * UIPlayerInfoComponents under each parent and fills them with nicknames and face types. When the
 * first of today's league matches has RedSideIdx 0, the account's starting players go to red and
 * the opponent club's storage players go to blue; otherwise the sides swap. The event methods
 * update the entry at ParticipantSlot[slot] on the named side.
 */
using UnityEngine;

public class UISideDataMgr : GameUIBase
{
	public Transform redSideParent;
	public Transform blueSideParent;
	UIPlayerInfoComponents[] redSide = null;
	UIPlayerInfoComponents[] blueSide = null;
	
	/// <summary>
	/// The arrays are filled here, so any update method called before UIStart finds them null.
	/// </summary>
	public override void UIStart()
	{
		redSide = redSideParent.GetComponentsInChildren<UIPlayerInfoComponents>();
		blueSide = blueSideParent.GetComponentsInChildren<UIPlayerInfoComponents>();
		
		InitPlayerSideData();
	}

	void InitPlayerSideData()
	{
		if(Singleton<AppMgr>.Instance.Account.CurrentLeagueTodaySchedule().leagueMatch[0].RedSideIdx == 0)
		{
			for(int i = 0 ; i < redSide.Length ; i++)
			{
				// Entry i takes starting slot i, so each side's entry count must not exceed the
				// available slots.
				redSide[i].InitPlayerInfo(
					Singleton<AppMgr>.Instance.Parse.GetPlayerNick(Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(i).idx),
					Singleton<AppMgr>.Instance.Parse.GetFaceType(Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(i).idx),
					i, 0, 0, 1);
			}
			
			for(int i = 0 ; i < blueSide.Length ; i++)
			{
				// Opponent entries take playerStorage in order, so entry i is storage index i
				// rather than a starting slot.
				blueSide[i].InitPlayerInfo(
					Singleton<AppMgr>.Instance.Parse.GetPlayerNick(Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[i].idx),
					Singleton<AppMgr>.Instance.Parse.GetFaceType(Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[i].idx),
					i, 0, 0, 1);
			}
		}
		else
		{
			for(int i = 0 ; i < blueSide.Length ; i++)
			{
				blueSide[i].InitPlayerInfo(
					Singleton<AppMgr>.Instance.Parse.GetPlayerNick(Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(i).idx),
					Singleton<AppMgr>.Instance.Parse.GetFaceType(Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(i).idx),
					i, 0, 0, 1);
			}
			
			for(int i = 0 ; i < redSide.Length ; i++)
			{
				redSide[i].InitPlayerInfo(
					Singleton<AppMgr>.Instance.Parse.GetPlayerNick(Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[i].idx),
					Singleton<AppMgr>.Instance.Parse.GetFaceType(Singleton<AppMgr>.Instance.Account.TodayMatchClub().playerStorage[i].idx),
					i, 0, 0, 1);
			}
		}
	}
	
	/// <summary>
	/// Dragon and baron kills both call ActiveBaronAndDragon on every entry of the killing side.
	/// </summary>
	public void RedTeamKillDragon()
	{
		for(int i = 0 ; i < redSide.Length ; i++)
		{
			redSide[i].ActiveBaronAndDragon();
		}
	}
	public void BlueTeamKillDragon()
	{
		for(int i = 0 ; i < blueSide.Length ; i++)
		{
			blueSide[i].ActiveBaronAndDragon();
		}
	}
	public void RedTeamKillBaron()
	{
		for(int i = 0 ; i < redSide.Length ; i++)
		{
			redSide[i].ActiveBaronAndDragon();
		}
	}
	public void BlueTeamKillBaron()
	{
		for(int i = 0 ; i < blueSide.Length ; i++)
		{
			blueSide[i].ActiveBaronAndDragon();
		}
	}
	public void RedPlayerUpdate(int slot, int cs, int gold, int lv)
	{
		// The game's slot number is first translated through ParticipantSlot, and the result
		// indexes the side array.
		redSide[GamePlayer.Instance.GameDataMgr.ParticipantSlot[slot]].RefreshPlayerInfo(cs, gold, lv);
	}
	public void BluePlayerUpdate(int slot, int cs, int gold, int lv)
	{
		blueSide[GamePlayer.Instance.GameDataMgr.ParticipantSlot[slot]].RefreshPlayerInfo(cs, gold, lv);
	}
	public void RedPlayerKill(int slot)
	{
		redSide[GamePlayer.Instance.GameDataMgr.ParticipantSlot[slot]].AddKill();
	}
	public void BluePlayerKill(int slot)
	{
		blueSide[GamePlayer.Instance.GameDataMgr.ParticipantSlot[slot]].AddKill();
	}
	public void RedPlayerDeath(int slot)
	{
		redSide[GamePlayer.Instance.GameDataMgr.ParticipantSlot[slot]].AddDeath();
	}
	public void BluePlayerDeath(int slot)
	{
		blueSide[GamePlayer.Instance.GameDataMgr.ParticipantSlot[slot]].AddDeath();
	}
	public void RedPlayerAssist(int slot)
	{
		redSide[GamePlayer.Instance.GameDataMgr.ParticipantSlot[slot]].AddAssist();
	}
	public void BluePlayerAssist(int slot)
	{
		blueSide[GamePlayer.Instance.GameDataMgr.ParticipantSlot[slot]].AddAssist();
	}
}
