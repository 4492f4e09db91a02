/*
 * Fills one season-history row for the stored player playerIdx. idx selects the SeasonHistory
 * entry, and the row shows that index with the entry's league name, kills, deaths, assists, MVP
 * count and deposit.
 */
using UnityEngine;

public class UIPlayerInfoHistoryComponent : MonoBehaviour {

	public UILabel idxLabel;
	public UILabel leagueLabel;
	public UILabel killLabel;
	public UILabel deathLabel;
	public UILabel assistLabel;
	public UILabel mvpLabel;
	public UILabel depositLabel;

	public void SetComponent(int playerIdx, int idx){
		idxLabel.text = idx.ToString ();
		// The league name is looked up in LanNameData with the key "L" plus the grade, so grade 2
		// uses key "L2".
		leagueLabel.text = DataMgr.Tables.LanNameData["L" + Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage (playerIdx).SeasonHistory[idx].leagueGrade.ToString()];
		killLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage (playerIdx).SeasonHistory[idx].seasonKill.ToString();
		deathLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage (playerIdx).SeasonHistory[idx].seasonDeath.ToString();
		assistLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage (playerIdx).SeasonHistory[idx].seasonAssist.ToString();
		mvpLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage (playerIdx).SeasonHistory[idx].seasonMVP.ToString();
		depositLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage (playerIdx).SeasonHistory[idx].seasonDeposit.ToString();
	}
}
