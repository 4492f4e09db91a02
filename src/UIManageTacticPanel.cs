/*
 * Drives the tactics screen, which compares a storage player with a starting slot and can move the
 * player into the slot for their role. OpenPanel resets both selections to 0, builds the storage
 * list, refreshes the starting-member widgets, then shows slot 0 and storage player 0.
 * SelectPlayers fills the left stat widgets from storage, and SelectStartMember fills the right
 * from the starting slot. SwitchStartingMember writes the selected storage index into the club's
 * startingMemberListIdxs, and the list hides every player already in that array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIManageTacticPanel : MonoBehaviour
{
	public GameObject ThisPanel = null;

	public UIWrapContent playersWrap = null;
	public UIGrid playersGrid = null;
	
	
	public UITacticStartingPlayerComponent[] startingMembers;
	/// <summary>
	/// currentStartIdx indexes starting slots, while currentPlayerIdx indexes club player storage.
	/// </summary>
	int currentStartIdx = 0;
	int currentPlayerIdx = 0;
	
	public UITaticPlayerCompareStatComponent[] leftPhysicalStatus;
	public UITaticPlayerCompareStatComponent[] leftRoleStatus;
	public UITaticPlayerCompareStatComponent[] rightPhysicalStatus;
	public UITaticPlayerCompareStatComponent[] rightRoleStatus;
	
	// Use this for initialization
	
	public void Intialization()
	{
		playersWrap.onInitializeItem += PlayersWarpUpdate;
		
		ClosePanel();
	}
	
	public void OpenPanel()
	{
		currentStartIdx = 0;
		currentPlayerIdx = 0;
		// List player card
		InitWrapPlayerList();
		
		InitStartingMember();
		
		SelectStartMember("0");
		SelectPlayers("0");
		ThisPanel.SetActive(true);
	}
	
	public void ClosePanel()
	{
		ThisPanel.SetActive(false);
	}
	
	public void SelectStartMember(string idx)
	{
		currentStartIdx = int.Parse(idx);
		ShowStartSelectStat();
	}
	
	public void SelectPlayers(string idx)
	{
		currentPlayerIdx = int.Parse(idx);
		ShowSelectStat();
	}
	
	void ShowSelectStat()
	{
		// Physical stats are computed by CardParse from the card idx, level and grade.
		PlayerContainer tmpPlayer = Singleton<AppMgr>.Instance.CardParse.GetCardStat(Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(currentPlayerIdx).idx.ToString(),
		                                           Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(currentPlayerIdx).level,
		                                           Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(currentPlayerIdx).grade);
		
		leftPhysicalStatus[0].SetComponent(tmpPlayer.CSValue);
		leftPhysicalStatus[1].SetComponent(tmpPlayer.PositioningValue);
		leftPhysicalStatus[2].SetComponent(tmpPlayer.ReactionVelocityValue);
		leftPhysicalStatus[3].SetComponent(tmpPlayer.MentalValue);
		leftPhysicalStatus[4].SetComponent(tmpPlayer.HealthValue);
		leftPhysicalStatus[5].SetComponent(tmpPlayer.PopValue);
		
		// LanPartData, indexed by the player's Role, supplies four role stat entries, paired in
		// order with RoleVal1 to RoleVal4.
		leftRoleStatus[0].SetComponent(DataMgr.Tables.LanPartData[Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(currentPlayerIdx).Role][0], 
			Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(currentPlayerIdx).RoleVal1);
		leftRoleStatus[1].SetComponent(DataMgr.Tables.LanPartData[Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(currentPlayerIdx).Role][1], 
			Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(currentPlayerIdx).RoleVal2);
		leftRoleStatus[2].SetComponent(DataMgr.Tables.LanPartData[Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(currentPlayerIdx).Role][2], 
			Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(currentPlayerIdx).RoleVal3);		
		leftRoleStatus[3].SetComponent(DataMgr.Tables.LanPartData[Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(currentPlayerIdx).Role][3], 
			Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(currentPlayerIdx).RoleVal4);
	}
	
	void ShowStartSelectStat()
	{
		PlayerContainer startPlayer = Singleton<AppMgr>.Instance.CardParse.GetCardStat(Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(currentStartIdx).idx.ToString(),
		                                                                              Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(currentStartIdx).level,
		                                                                              Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(currentStartIdx).grade);
		
		rightPhysicalStatus[0].SetComponent(startPlayer.CSValue);
		rightPhysicalStatus[1].SetComponent(startPlayer.PositioningValue);
		rightPhysicalStatus[2].SetComponent(startPlayer.ReactionVelocityValue);
		rightPhysicalStatus[3].SetComponent(startPlayer.MentalValue);
		rightPhysicalStatus[4].SetComponent(startPlayer.HealthValue);
		rightPhysicalStatus[5].SetComponent(startPlayer.PopValue);

		rightRoleStatus[0].SetComponent(DataMgr.Tables.LanPartData[Singleton<AppMgr>.Instance.Account.CurrentPlayerInStarting(currentStartIdx).Role][0],
			Singleton<AppMgr>.Instance.Account.CurrentPlayerInStarting(currentStartIdx).RoleVal1);
		rightRoleStatus[1].SetComponent(DataMgr.Tables.LanPartData[Singleton<AppMgr>.Instance.Account.CurrentPlayerInStarting(currentStartIdx).Role][1], 
			Singleton<AppMgr>.Instance.Account.CurrentPlayerInStarting(currentStartIdx).RoleVal2);
		rightRoleStatus[2].SetComponent(DataMgr.Tables.LanPartData[Singleton<AppMgr>.Instance.Account.CurrentPlayerInStarting(currentStartIdx).Role][2], 
			Singleton<AppMgr>.Instance.Account.CurrentPlayerInStarting(currentStartIdx).RoleVal3);
		rightRoleStatus[3].SetComponent(DataMgr.Tables.LanPartData[Singleton<AppMgr>.Instance.Account.CurrentPlayerInStarting(currentStartIdx).Role][3], 
			Singleton<AppMgr>.Instance.Account.CurrentPlayerInStarting(currentStartIdx).RoleVal4);
	}
	
	public void SwitchStartingMember()
	{
		// The slot is the player's Role minus one, e.g. Role 3 fills slot 2, so Role must lie
		// between 1 and the number of slots.
		int startSlot = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(currentPlayerIdx).Role - 1;
		
		// Nothing changes if the player already holds that slot.
		if(Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs[startSlot] != currentPlayerIdx)
		{
			Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs[startSlot] = (Int16)currentPlayerIdx;
			startingMembers[startSlot].SetComponent(startSlot);
			// Re-wrapping the list hides the newly started player and shows the displaced one
			// again, because rows are filtered against startingMemberListIdxs.
			playersWrap.SortBasedOnScrollMovement();
			playersWrap.WrapContent();			
		}
	}
	
	void InitStartingMember()
	{
		// The loop runs over startingMemberListIdxs, so startingMembers needs at least that many
		// entries.
		for(int i = 0 ; i < Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs.Length ; i++)
		{
			startingMembers[i].SetComponent(i);
		}
	}
	
	void InitWrapPlayerList()
	{
		// This uses the same negative index range as the roster list, from -(count-1) to 0, read
		// back with Mathf.Abs.
		playersWrap.minIndex = (Singleton<AppMgr>.Instance.Account.CurrentClub().playerStorage.Count - 1) * (-1);
		playersWrap.maxIndex = 0;
		playersWrap.enabled = true;
		playersWrap.SortBasedOnScrollMovement();
		playersWrap.WrapContent();
	}
	
	void PlayersWarpUpdate(GameObject go, int wrapIndex, int realIndex)
	{
		int setIdx = Mathf.Abs(realIndex);
		
		// A player in any starting slot gets a hidden row and an early return, which skips the
		// grid reposition for that row.
		for(int i = 0 ; i < Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs.Length ; i++)
		{
			if(Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs[i] == setIdx)
			{
				go.gameObject.SetActive(false);
				return;
			}
		}
		
		
		if(setIdx < Singleton<AppMgr>.Instance.Account.CurrentClub().playerStorage.Count)
		{
			go.gameObject.SetActive(true);
			go.name = setIdx.ToString();
			go.GetComponent<UITacticPlayerComponent>().SetComponent(setIdx);
		}
		else
		{
			go.gameObject.SetActive(false);
		}

		playersGrid.repositionNow = true;
		playersGrid.enabled = true;
	}
}
