/*
 * Fills a pick-ready card from the player card table with one role label, card year, nickname and
 * innate ability total, and can play a fade tween.
 */
using UnityEngine;

public class UIPickReadyComponent : MonoBehaviour 
{
	public TweenAlpha alphaAnim;

	public UILabel[] posLabels;
	public UILabel yearLabel;
	public UILabel nickLabel;
	public UILabel totalLabel;

	public void SetComponent(string playerIdx, bool isAnimActive)
	{
		for(int i=0; i< posLabels.Length;i++)
		{
			posLabels[i].gameObject.SetActive(false);	
		}

		int roleIdx = DataMgr.Tables.PlayerCardData[playerIdx].Role-1;
		posLabels[roleIdx].gameObject.SetActive(true);
		posLabels[roleIdx].text = Singleton<AppMgr>.Instance.Parse.GetPlayerRoleNameFromIdx(playerIdx, false);
		
		yearLabel.text = DataMgr.Tables.PlayerCardData[playerIdx].CardYear.ToString();
		nickLabel.text = DataMgr.Tables.PlayerCardData[playerIdx].Nickname.ToString();
		totalLabel.text = Singleton<AppMgr>.Instance.CardParse.GetPlayerInnateAbility(playerIdx).ToString();

		// When isAnimActive is false, the alpha tween is not started and stays in its current
		// state.
		if (isAnimActive)
		{
			alphaAnim.PlayForward();
		}
	}
}
