/*
 * Fills one player row of a management list from the account's stored player at playerSlot. The
 * toggle is checked only when playerSlot equals currentSlot. CurrentPlayerInStorage supplies role,
 * nickname and stat values. GetPlayerFromStorage supplies stamina, deposit and condition.
 * GetPlayerCurSeasonHistoryFromSlot supplies the season kills, deaths, assists and rating.
 */
using UnityEngine;

public class UIManagePlayerInfoComponent : MonoBehaviour {

	public UIToggle toggle;
	public UILabel[] roleLabels; //5포지션을 보고 활성화 
	public UILabel nickLabel;
	public UILabel kdaLabel;
	public UILabel staminaLabel;
	public UISprite staminaProgress;

	public UILabel csValLabel;
	public UILabel posValLabel;
	public UILabel reactValLabel;
	public UILabel mentalValLabel;
	public UILabel healthValLabel;
	public UILabel depositLabel;

	public UIGrid rateGrid;
	public GameObject[] rateStars;

	public UISprite conditionSprite;



	public void SetComponent(int playerSlot, int currentSlot){
		if(playerSlot != currentSlot){
			toggle.Set(false);
		}
		else{
			toggle.Set(true);

		}
		//Role
		for (int i = 0; i < roleLabels.Length; i++){
			roleLabels[i].gameObject.SetActive(false);
		}
		// Role is one-based, so Role 1 shows roleLabels[0]; every label was hidden just above, so
		// only this one is visible.
		int roleIdx = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(playerSlot).Role - 1;
		roleLabels[roleIdx].gameObject.SetActive(true);
		roleLabels[roleIdx].text = Singleton<AppMgr>.Instance.Parse.GetRoleNameFromRoleIdx(Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(playerSlot).Role, false);
		//nick
		nickLabel.text = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(playerSlot).Nickname;
		//kda
		float kdaCal = 0;
		int killAssistVal = Singleton<AppMgr>.Instance.Account.GetPlayerCurSeasonHistoryFromSlot(playerSlot).seasonKill + Singleton<AppMgr>.Instance.Account.GetPlayerCurSeasonHistoryFromSlot(playerSlot).seasonAssist;
		int deathVal = Singleton<AppMgr>.Instance.Account.GetPlayerCurSeasonHistoryFromSlot(playerSlot).seasonDeath;
		// With zero deaths, KDA is kills plus assists, which avoids dividing by zero: 6 kills and
		// 4 assists show "10.00", or "5.00" once there are 2 deaths.
		if(deathVal == 0){
			kdaCal = killAssistVal;
		}
		else{
			kdaCal = (float)killAssistVal / deathVal;
		}
		kdaLabel.text = string.Format("{0:F2}", kdaCal);


		for (int i = 0; i < rateStars.Length; i++) {
			rateStars[i].gameObject.SetActive(false);

			// Star i is shown while i is below seasonRateAverage, so an average of 3 lights the
			// first three stars.
			if(i < Singleton<AppMgr>.Instance.Account.GetPlayerCurSeasonHistoryFromSlot(playerSlot).seasonRateAverage){
				rateStars[i].gameObject.SetActive(true);
			}
		}
		// Repositioning after the stars are toggled lets the grid lay out only the active ones.
		rateGrid.repositionNow = true;


		int stamina = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(playerSlot).staminaVal;
		// The text caps a full 100 at 99, but the bar below uses the raw value, so 100 still fills
		// it to 1.0.
		if (stamina == 100) {
			stamina = 99;
		}
		//staminaVal
		staminaLabel.text = stamina.ToString();
		staminaProgress.fillAmount = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(playerSlot).staminaVal * 0.01f;
		//csVal
		csValLabel.text = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(playerSlot).CSValue.ToString();
		//posVal
		posValLabel.text = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(playerSlot).PositioningValue.ToString();
		//reactVal
		reactValLabel.text = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(playerSlot).ReactionVelocityValue.ToString();
		//$mental
		mentalValLabel.text = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(playerSlot).MentalValue.ToString();
		//$health
		healthValLabel.text = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(playerSlot).HealthValue.ToString();
		//$deposit
		depositLabel.text = Singleton<AppMgr>.Instance.Parse.GetDepositString(Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(playerSlot).Deposit);

		conditionSprite.aspectRatio = 1.0f;
		// The condition icon's sprite is named by the numeric conditionVal.
		conditionSprite.spriteName = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(playerSlot).conditionVal.ToString();
	}
}
