/*
 * Fills one pick-list row from the player card table, keyed by the playerIdx string, with one role
 * label, card year, nickname, club name and innate ability total.
 */
using UnityEngine;

public class UIPickPlayerListComponent : MonoBehaviour {

	public UILabel[] posLabels;
	public UILabel yearLabel;
	public UILabel nickLabel;
	public UILabel clubLabel;
	public UILabel totalLabel;

	public void SetComponent(string playerIdx){
		for(int i=0; i< posLabels.Length;i++){
			posLabels[i].gameObject.SetActive(false);	
		}
		// Role is one-based, so Role 1 activates posLabels[0] once all the labels have been
		// hidden.
		int roleIdx = DataMgr.Tables.PlayerCardData[playerIdx].Role -1;
		posLabels[roleIdx].gameObject.SetActive(true);
		posLabels[roleIdx].text = Singleton<AppMgr>.Instance.Parse.GetPlayerRoleNameFromIdx(playerIdx, false);

		yearLabel.text = DataMgr.Tables.PlayerCardData[playerIdx].CardYear.ToString();
		nickLabel.text = DataMgr.Tables.PlayerCardData[playerIdx].Nickname.ToString();

		clubLabel.text = Singleton<AppMgr>.Instance.Parse.GetClubNameFromidx(DataMgr.Tables.PlayerCardData[playerIdx].ClubIdx);

		// The total shown is the innate ability value from CardParse.
		totalLabel.text = Singleton<AppMgr>.Instance.CardParse.GetPlayerInnateAbility(playerIdx).ToString();
	}


}
