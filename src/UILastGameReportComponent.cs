/*
 * Fills a post-round report panel from the account singleton. WokingReport writes the club's
 * value, its running income totals and its last-round figures. SetComponent writes the round, MVP
 * and reward values it is given. ResetComponent sets up a UIWrapContent list, and RoundWarpUpdate
 * fills each of its rows with one result from LastRoundMatchData. The handler is subscribed once,
 * and the wrap range is negative, so the callback gets non-positive realIndex values that it turns
 * into row numbers with Mathf.Abs.
 */
using UnityEngine;

public class UILastGameReportComponent : MonoBehaviour {

	public UILabel roundLabel;
	public UILabel mvpNickLabel;
	public UISprite mvpFace;
	public UILabel rankValueLabel;
	public UILabel goldLabel;
	public UILabel expLabel;

	public UIWrapContent reportWrap;

	/// <summary>
	/// Becomes true once InitComponent has subscribed RoundWarpUpdate, so later ResetComponent
	/// calls do not add the handler again and run it twice per item.
	/// </summary>
	bool isInit = false;


	//Working Report
	public UILabel clubValueLabel;
	public UILabel RatingsAvgLabel;
	public UILabel RatingsIncomeLabel;
	public UILabel SponserIncomeLabel;
	public UILabel GoodsIncomeLabel;
	public UILabel VictoryIncomeLabel;
	public UILabel WinnerIncomeLabel;
	
	public UILabel lastRatingsLabel;
	public UILabel lastRatingsIncomeLabel;
	public UILabel lastSponserLabel;
	public UILabel lastGoodsLabel;
	public UILabel lastVictoryLabel;
	public UILabel lastTotalLabel;
	
	public void WokingReport(){
		clubValueLabel.text = "$" + Singleton<AppMgr>.Instance.Parse.GetGoldString (Singleton<AppMgr>.Instance.Account.GetEnterpriseValue ());
		RatingsAvgLabel.text = Singleton<AppMgr>.Instance.Parse.GetGoldString (Singleton<AppMgr>.Instance.Account.CurrentClub ().totalRatings);
		RatingsIncomeLabel.text = "$" + Singleton<AppMgr>.Instance.Parse.GetGoldString (Singleton<AppMgr>.Instance.Account.CurrentClub ().totalRatingIncome);
		SponserIncomeLabel.text = "$" + Singleton<AppMgr>.Instance.Parse.GetGoldString (Singleton<AppMgr>.Instance.Account.CurrentClub ().totalSponserIncome);
		GoodsIncomeLabel.text = "$" + Singleton<AppMgr>.Instance.Parse.GetGoldString (Singleton<AppMgr>.Instance.Account.CurrentClub ().totalGoodsIncome);
		VictoryIncomeLabel.text = "$" + Singleton<AppMgr>.Instance.Parse.GetGoldString (Singleton<AppMgr>.Instance.Account.CurrentClub ().totalVictoryIncome);
		WinnerIncomeLabel.text = "$" + Singleton<AppMgr>.Instance.Parse.GetGoldString (Singleton<AppMgr>.Instance.Account.CurrentClub ().totalWinnerIncome);

		lastRatingsLabel.text = Singleton<AppMgr>.Instance.Parse.GetGoldString (Singleton<AppMgr>.Instance.Account.CurrentClub ().LastViewer);
		lastRatingsIncomeLabel.text = "$" + Singleton<AppMgr>.Instance.Parse.GetGoldString (Singleton<AppMgr>.Instance.Account.CurrentClub ().LastViewerIncome);
		lastSponserLabel.text = "$" + Singleton<AppMgr>.Instance.Parse.GetGoldString (Singleton<AppMgr>.Instance.Account.CurrentClub ().LastSponserIncome);
		lastGoodsLabel.text = "$0";
		lastVictoryLabel.text = "$" + Singleton<AppMgr>.Instance.Parse.GetGoldString (Singleton<AppMgr>.Instance.Account.CurrentClub ().LastGold);
		// The total adds viewer income, sponsor income and LastGold, so 100 + 50 + 30 is formatted
		// as "$" plus the gold string of 180; goods income is not part of the sum.
		lastTotalLabel.text = "$" + Singleton<AppMgr>.Instance.Parse.GetGoldString (Singleton<AppMgr>.Instance.Account.CurrentClub ().LastViewerIncome + Singleton<AppMgr>.Instance.Account.CurrentClub ().LastSponserIncome + Singleton<AppMgr>.Instance.Account.CurrentClub ().LastGold);
	}


	public void SetComponent(short round, string mvpNick, short mvpFaceType, short rank, string rankVariable, int gold, int exp){
		// No space is inserted, so round 3 shows as "ROUND3".
		roundLabel.text = "ROUND" + round.ToString ();
		mvpFace.atlas = Singleton<AppMgr>.Instance.ResourceMgr.GetFaceAtlasFromIdx (mvpFaceType);
		mvpFace.spriteName = mvpFaceType.ToString ();
		mvpNickLabel.text = mvpNick;
		// For example, rank 2 with rankVariable "+1" shows "2 (+1)".
		rankValueLabel.text = rank.ToString () + " (" + rankVariable + ")";
		goldLabel.text = "+" + gold.ToString ();
		expLabel.text = "+" + exp.ToString ();
	}

	void InitComponent(){
		reportWrap.onInitializeItem += RoundWarpUpdate;
		isInit = true;
	}

	public void ResetComponent(){

		if (!isInit) {
			InitComponent();
		}
		int cnt = 0;
		// cnt stays 0 when CurrentRound is 0 or less, so LastRoundMatchData is not read before any
		// round has been played.
		if (Singleton<AppMgr>.Instance.Account.CurrentRound () > 0) {
			cnt = Singleton<AppMgr>.Instance.Account.LastRoundMatchData ().Length;
		}
		

		// The range runs from -cnt to 0; with cnt 4 the callback sees realIndex 0, -1, -2, -3 and
		// -4.
		reportWrap.minIndex = cnt * -1;
		reportWrap.maxIndex = 0;
		
		// Culling is switched on only when there are more than five entries.
		if (cnt > 5) {
			reportWrap.cullContent = true;
		} else {
			reportWrap.cullContent = false;
		}
		
		reportWrap.enabled = true;
	}


	void RoundWarpUpdate(GameObject go, int wrapIndex, int realIndex){
		// Given the negative range, Abs maps realIndex -3 to row 3.
		int r_index = Mathf.Abs(realIndex);
		if (Singleton<AppMgr>.Instance.Account.CurrentRound () > 0) {
			// Row 0 returns without changing the item's active state or contents.
			if (r_index == 0) {
				return;
			}
			// Only rows strictly below the array length are shown; with Length 4, row 4 falls to
			// the else branch and is hidden.
			if (Singleton<AppMgr>.Instance.Account.LastRoundMatchData ().Length > r_index) {
				go.SetActive (true);
				
				go.name = r_index.ToString ();
				int redTeamIdx = 0;
				int blueTeamIdx = 0;
				
				// Side indexes in the match data are one-based, so subtracting 1 gives the enemy
				// club slot that CurrentLeagueEnemyClub expects.
				redTeamIdx = Singleton<AppMgr>.Instance.Account.LastRoundMatchData () [r_index].RedSideIdx - 1;
				blueTeamIdx = Singleton<AppMgr>.Instance.Account.LastRoundMatchData () [r_index].BlueSideIdx - 1;
				
				// killCount[0] is passed as the red score and killCount[1] as the blue score, and
				// the row number doubles as the match number.
				go.GetComponent<UIMatchResultComponent> ().SetComponent (r_index, Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub (redTeamIdx).ClubAIName, Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub (blueTeamIdx).ClubAIName, Singleton<AppMgr>.Instance.Account.LastRoundMatchData () [r_index].killCount [0], Singleton<AppMgr>.Instance.Account.LastRoundMatchData () [r_index].killCount [1], Singleton<AppMgr>.Instance.Account.LastRoundMatchData () [r_index].WhosWinIdx);
			} else {
				go.SetActive (false);
			}
		} else {
			go.SetActive (false);
		}
	}
}
