/*
 * Fills one tactic-list row for the storage player at idx: stamina bar, nickname, club, ability
 * value, the single position label for the player's role, and a condition icon. Stamina, ability
 * inputs and condition come from GetPlayerFromStorage, while name, club and role come from
 * CurrentPlayerInStorage with the same idx. Stamina is scaled by 0.01, so 100 fills the bar. The
 * row's toggle is reset to off.
 */
using UnityEngine;

public class UITacticPlayerComponent : MonoBehaviour 
{
    //HP만큼 Fill 조정.
    public UISprite healthBarSprite;

    public UISprite conditionSprite;

    public UILabel nickLabel;

    public UILabel clubLabel;

    public UILabel valLabel;

    //position Label은 포지션 갯수만큼의 차일드 갯수를 가진다.
    public UILabel[] posLabels;

    public UIToggle mToggle;
    
    public void SetComponent(int idx)
    {
        //체력바 Set----
        healthBarSprite.fillAmount = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(idx).staminaVal * 0.01f;
        
       
        //닉네임, 클럽, val, 포지션
        nickLabel.text = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(idx).Nickname;
        clubLabel.text = Singleton<AppMgr>.Instance.Parse.GetClubNameFromidx(Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(idx).ClubIdx);
        valLabel.text = Singleton<AppMgr>.Instance.CardParse.GetPlayerAbilityFromIdx(Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(idx).idx, Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(idx).level, Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(idx).grade).ToString();
        
        //플레이어가 가진 포지션은 전부 띄움. -  
        for (int k = 0; k < posLabels.Length; k++)
            posLabels[k].gameObject.SetActive(false);
        
        // Role is 1-based: role 1 maps to posLabels[0], so posLabels needs one entry per role.
        // Every label is hidden first so only this one shows.
        int tempRole = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(idx).Role - 1;

        posLabels[tempRole].gameObject.SetActive(true);
        posLabels[tempRole].text = Singleton<AppMgr>.Instance.Parse.GetRoleNameFromRoleIdx(Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(idx).Role, false);

        conditionSprite.spriteName = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(idx).conditionVal.ToString();
        conditionSprite.aspectRatio = 1.125f;

        mToggle.Set(false);

    }
	
}
