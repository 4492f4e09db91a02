/*
 * Drives the player roster panel. Intialization hooks the recycled list's row callback, and
 * OpenPanel resets the selection to index 0, fills the list and shows that player. ViewPlayer
 * parses a storage index from a string, and list rows are named by their index. The index is kept
 * in selectTmpIdx, which PopMorePlayer, ContractPlayer and SignContract all act on. For a player
 * whose expireGame is 0, ContractPlayer scores season stats into stars, maps them to a grade and
 * deposit rate, and caches the cost in finalDepositVal. SignContract then charges that cost
 * against club gold.
 */
using System;
using UnityEngine;

public class UIManagePlayerPanel : MonoBehaviour
{
	public GameObject ThisPanel = null;
	
	public UIWrapContent playerListWrap = null;
	public UIGrid playerListGrid = null;
	public UIPanel playerListPanel = null;
	
	public UISprite selectPlayerFaceSprite = null;
	public UILabel selectNickNameLabel = null;
	public UILabel selectKillLabel = null;
	public UILabel selectAssistLabel = null;
	public UILabel selectDeathLabel = null;
	public UILabel selectWinLabel = null;
	public UILabel selectLoseLabel = null;
	public UILabel selectMvpLabel = null;
	public UILabel selectLvLabel = null;
	public UILabel selectExpireDayLabel = null;
	public UILabel selectExpLabel = null;
	public UISprite selectExpireDay = null;
	public UISprite selectExp = null;
	
	public UIToggle[] playerToggles;
	/// <summary>
	/// Storage index of the player currently shown; it is also passed to each list row so the row
	/// can reflect the selection.
	/// </summary>
	int selectTmpIdx = 0;
	
	// contract
	public GameObject contractPanel = null;
	public UILabel conSKLabel = null;
	public UILabel conSDLabel = null;
	public UILabel conSALabel = null;
	public UILabel conSMLabel = null;
	public UILabel conSWLabel = null;
	public UILabel conSLLabel = null;
	public UILabel conSRLabel = null;
	public UILabel[] conPhyLabels;
	public UILabel conSReportRateLabel = null;
	public UILabel conSReportLvLabel = null;
	public UILabel conSReportGraeLabel = null;
	public UILabel conRoundLabel = null;
	public UILabel conBeforeDepositLabel = null;
	public UILabel conFinalDepositLabel = null;
	/// <summary>
	/// Cost computed by the last ContractPlayer call. SignContract charges this value, so it must
	/// follow ContractPlayer for the same player.
	/// </summary>
	int finalDepositVal = 0;
	// Use this for initialization
	
	public void Intialization()
	{
		// Each call adds another subscription of PlayerWarpUpdate as the row filler.
		playerListWrap.onInitializeItem += PlayerWarpUpdate;
		// GetComponentsInChildren without arguments skips inactive objects, so only rows active at
		// this moment are collected.
		playerToggles = playerListGrid.GetComponentsInChildren<UIToggle>();
		
		ClosePanel(false);
	}
	
	public void OpenPanel(bool isOpenAnim)
	{
		// Clears every toggle and then sets the first, so the highlighted row matches selectTmpIdx
		// 0. This needs at least one toggle.
		for(int i = 0 ; i < playerToggles.Length ; i++)
		{
			playerToggles[i].Set(false);
		}
		playerToggles[0].Set(true);
		selectTmpIdx = 0;
		
		// selectTmpIdx is reset before the rows are built, because PlayerWarpUpdate hands it to
		// every row.
		initWrapPlayerList();

		ViewPlayer(selectTmpIdx.ToString());
		
		ThisPanel.gameObject.SetActive(true);
		// Forces the grid to lay out again now that the panel is active.
		playerListGrid.repositionNow = true;
		playerListGrid.enabled = true;
	}
	
	public void ClosePanel(bool isCloseAnim)
	{
		ThisPanel.gameObject.SetActive(false);
	}
	
	public void PopMorePlayer()
	{
		Singleton<SoundManager>.Instance.PlayBtnSound();
		
		UIManager.Instance.PlayerInfoMgr().PopupPlayerInfo(selectTmpIdx);
	}
	
	/// <summary>
	/// Face and nickname come from CurrentPlayerInStorage, while level, season stats, expiry and
	/// exp come from GetPlayerFromStorage, both keyed by the parsed index. int.Parse throws on text
	/// that is not a number.
	/// </summary>
	public void ViewPlayer(string idx)
	{
		// Set Player Name & type & grade
		selectTmpIdx = int.Parse(idx);
		
		Int16 selectFaceType = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(selectTmpIdx).FaceType;
		selectPlayerFaceSprite.atlas = Singleton<AppMgr>.Instance.ResourceMgr.GetFaceAtlasFromIdx(selectFaceType);
		// The atlas is chosen by face type and the sprite name is the face type number as text.
		selectPlayerFaceSprite.spriteName = selectFaceType.ToString();
		selectNickNameLabel.text = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(selectTmpIdx).Nickname;
		selectLvLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).level.ToString();
		
		selectKillLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.seasonKill.ToString();
		selectAssistLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.seasonAssist.ToString();
		selectDeathLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.seasonDeath.ToString();
		selectWinLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.win.ToString();
		selectLoseLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.lose.ToString();
		selectMvpLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.seasonMVP.ToString();
		
		// A positive expireGame is the number of games left on the contract; 0 or less shows
		// "Contract Player" and an empty bar.
		if(Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).expireGame > 0)
		{
			selectExpireDayLabel.text = "EXPIRE DAY LEFT " + Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).expireGame.ToString();
		}
		else
		{
			selectExpireDayLabel.text = "Contract Player";
		}
		
		if(Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).expireGame > 0)
		{
			// Fill is games left over the full term, e.g. 3 of 10 gives 0.3.
			selectExpireDay.fillAmount = (float)Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).expireGame/(float)Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).totalExpireGame;
		}
		else
		{
			selectExpireDay.fillAmount = 0;
		}
		
		// Level 20 and above is treated as the cap and shows a full bar.
		if(Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).level >= 20)
		{
			selectExp.fillAmount = 1;
			selectExpLabel.text = "FULL LEVEL";
		}
		else
		{
			// exp
			int totalExp = DataMgr.Tables.PlayerExpData[Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).level];
			// PlayerExpData, indexed by level, gives the exp needed. For example, 150 exp against
			// 300 gives a fill of 0.5 and the label "EXP (150/300)".
			Int16 currentExp = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).exp;
			
			selectExp.fillAmount = (float)currentExp/(float)totalExp;
			selectExpLabel.text = "EXP (" + currentExp.ToString() + "/" + totalExp.ToString() + ")";
		}
	}
	
	public void ContractPlayer()
	{
		Singleton<SoundManager>.Instance.PlayBtnSound();
		
		// Only a player with no games left gets a contract offer; otherwise this only plays the
		// button sound.
		if(Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).expireGame == 0)
		{
			// set player for contract
			contractPanel.gameObject.SetActive(true);
			conSKLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.seasonKill.ToString();
			conSALabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.seasonAssist.ToString();
			conSDLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.seasonDeath.ToString();
			conSWLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.win.ToString();
			conSLLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.lose.ToString();
			conSMLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.seasonMVP.ToString();
			conSRLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.seasonRateAverage.ToString();
			
			// Six labels are expected, in this order: CS, positioning, reaction, mental, health
			// and pop.
			conPhyLabels[0].text = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(selectTmpIdx).CSValue.ToString();
			conPhyLabels[1].text = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(selectTmpIdx).PositioningValue.ToString();
			conPhyLabels[2].text = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(selectTmpIdx).ReactionVelocityValue.ToString();
			conPhyLabels[3].text = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(selectTmpIdx).MentalValue.ToString();
			conPhyLabels[4].text = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(selectTmpIdx).HealthValue.ToString();
			conPhyLabels[5].text = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(selectTmpIdx).PopValue.ToString();
			
			// Each of the five categories below adds 1 to 3 stars, so the total runs from 5 to 15.
			int starCount = 0;
			
			// Games played
			int totalGame = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.win + Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.lose;
			// Share of the league's TotalGame played, read from LeagueInfoData under "L" plus the
			// club's league grade. For example, 17 of 20 gives 0.85 and 3 stars. Thresholds are
			// strict, so exactly 0.8 gives 2.
			float playedRate = ((float)totalGame/(float)DataMgr.Tables.LeagueInfoData["L" + Singleton<AppMgr>.Instance.Account.CurrentClub().curLeague.LeagueGrade.ToString()]["TotalGame"]);
			
			if(playedRate > 0.8f)
			{
				starCount = 3;
			}
			else if(playedRate > 0.6f)
			{
				starCount = 2;
			}
			else
			{
				starCount = 1;
			}
			
			// K&D
			float kda = (float)(Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.seasonKill + Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.seasonAssist) / (float)Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.seasonDeath;
			
			// The ratio is (kills + assists) / deaths in float. For example, (12 + 8) / 5 = 4
			// gives 2 stars. Zero deaths with any kills or assists gives infinity and 3 stars. 0/0
			// gives NaN, which fails both tests and gives 1 star.
			if(kda > 5)
			{
				starCount += 3;
			}
			else if(kda > 3)
			{
				starCount += 2;
			}
			else
			{
				starCount += 1;
			}
			
			// win / lose
			float winLose = (float)Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.win / (float)totalGame;
			
			// Win share of games played. With no games the value is NaN and scores 1 star.
			if(winLose > 0.7f)
			{
				starCount += 3;
			}
			else if(winLose > 0.5f)
			{
				starCount += 2;
			}
			else
			{
				starCount += 1;
			}
			
			// avg rate
			int seasonRate = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.seasonRateAverage;
			
			// seasonRateAverage is an integer, so 5 or more scores 3 stars, 3 or 4 scores 2, and
			// the rest score 1.
			if(seasonRate > 4)
			{
				starCount += 3;
			}
			else if(seasonRate > 2)
			{
				starCount += 2;
			}
			else
			{
				starCount += 1;
			}
			
			// mvp
			float mvp = (float)Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).CurrentSeasonStat.seasonMVP / (float)totalGame;
			
			// MVP awards as a share of games played, using the same 0.7 and 0.5 cutoffs as win
			// share.
			if(mvp > 0.7f)
			{
				starCount += 3;
			}
			else if(mvp > 0.5f)
			{
				starCount += 2;
			}
			else
			{
				starCount += 1;
			}
			
			float depositRate = 0f;
			// Bands map stars to a grade and rate: 15 is S at 1.0, 14 is +A at 0.7, 11–13 is A at
			// 0.5, 9–10 is +B at 0.2, 6–8 is B at 0, 4–5 is +C at -0.2, and 0–3 is C at -0.5.
			if(starCount == 15)
			{
				depositRate = 1;
				conSReportRateLabel.text = "S";
			}
			else if(starCount > 13)
			{
				depositRate = 0.7f;
				conSReportRateLabel.text = "+A";
			}
			else if(starCount > 10)
			{
				depositRate = 0.5f;
				conSReportRateLabel.text = "A";
			}
			else if(starCount > 8)
			{
				depositRate = 0.2f;
				conSReportRateLabel.text = "+B";
			}
			else if(starCount > 5)
			{
				depositRate = 0f;
				conSReportRateLabel.text = "B";
			}
			else if(starCount > 3)
			{
				depositRate = -0.2f;
				conSReportRateLabel.text = "+C";
			}
			else if(starCount >= 0)
			{
				depositRate = -0.5f;
				conSReportRateLabel.text = "C";
			}
			
			// The int cast truncates toward zero. For example, a 1000 deposit at grade A gives 500
			// and at +C gives -200; a negative value raises gold when SignContract subtracts it.
			finalDepositVal = (int)(Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).Deposit 
				* depositRate);
			// "D3" pads to at least three digits, e.g. 45 becomes "045".
			conBeforeDepositLabel.text = "$" + Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).Deposit.ToString("D3");
			conFinalDepositLabel.text = "$" + finalDepositVal.ToString("D3");
			
		}
	}
	public void CloseContractPlayer()
	{
		contractPanel.SetActive(false);
	}
	public void SignContract()
	{
		// Gold must be strictly greater than the cost, so equal gold goes to the alert branch. On
		// success the player's term is reset to totalExpireGame and the view is refreshed to show
		// the new expiry.
		if(Singleton<AppMgr>.Instance.Account.CurrentClub().Gold > finalDepositVal)
		{
			Singleton<AppMgr>.Instance.Account.CurrentClub().Gold -= finalDepositVal;
			Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).expireGame = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(selectTmpIdx).totalExpireGame;
			CloseContractPlayer();
			ViewPlayer(selectTmpIdx.ToString());
		}
		else
		{
			// The alert shows the absolute gap between gold and cost.
			UIManager.Instance.PopupMgr().PopupAlertWindow("Not enough gold : $" + Mathf.Abs(Singleton<AppMgr>.Instance.Account.CurrentClub().Gold - finalDepositVal).ToString("D3"));
		}
	}
	
	void initWrapPlayerList()
	{
		// Row indices run from -(count-1) up to 0, e.g. -4..0 for five players. PlayerWarpUpdate
		// recovers the storage index with Mathf.Abs.
		playerListWrap.minIndex = (Singleton<AppMgr>.Instance.Account.CurrentClub().playerStorage.Count - 1) * (-1);
		playerListWrap.maxIndex = 0;
		playerListWrap.enabled = true;
		playerListWrap.SortBasedOnScrollMovement();
		playerListWrap.WrapContent();
	}

	void PlayerWarpUpdate(GameObject go, int wrapIndex, int realIndex)
	{
		int setIdx = Mathf.Abs(realIndex);
		
		// Rows past the end of storage are hidden. Shown rows are named by their storage index and
		// given the current selection.
		if(setIdx < Singleton<AppMgr>.Instance.Account.CurrentClub().playerStorage.Count)
		{
			go.gameObject.SetActive(true);
			go.name = setIdx.ToString();
			go.GetComponent<UIManagePlayerInfoComponent>().SetComponent(setIdx, selectTmpIdx);
		}
		else
		{
			go.gameObject.SetActive(false);
		}

		playerListGrid.repositionNow = true;
		playerListGrid.enabled = true;
	}
}
