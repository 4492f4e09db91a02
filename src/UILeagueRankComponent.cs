/*
 * Fills one league standings row, either for the user's club or for an enemy club, depending on
 * clubSlot. Slot 0 is the user: the name comes from the account nickname and the stats from
 * CurrentLeagueStat. Any other slot is one-based; it is reduced by one and used to look up
 * CurrentLeagueEnemyClub and its CurSeasonStat. Both branches format KDA to two decimals and
 * compute points from the win count alone through GetWinPoints.
 */
using UnityEngine;

public class UILeagueRankComponent : MonoBehaviour 
{

	public UILabel rankLabel;
	public UISprite rankSprite;
	public UISprite clubIcon;
	public UILabel clubNameLabel;

	public UILabel teamKdaLabel;
	public UILabel teamMvpLabel;
	public UILabel teamGoldEarnLabel;
	public UILabel teamWinLabel;
	public UILabel teamLoseLabel;
	public UILabel teamPointsLabel;

	public void SetComponent(int rank, int clubSlot)
	{
		// The gold-earned label is hidden on every row, though its text is still written in both
		// branches below.
		teamGoldEarnLabel.gameObject.SetActive(false);
		
		if (clubSlot != 0) 
		{
			// Converts the one-based slot to an enemy index, so clubSlot 3 reads enemy club 2.
			clubSlot--;
			rankLabel.text = Singleton<AppMgr>.Instance.Parse.GetRankString(rank);
			clubIcon.atlas = Singleton<AppMgr>.Instance.ResourceMgr.GetClubAtlasFromClubIdx(Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).ClubIdx);
			// The sprite name is the club index followed by "_50", so club 7 uses "7_50".
			clubIcon.spriteName = Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).ClubIdx.ToString() + "_50";
			clubNameLabel.text = Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).ClubAIName;

			// The "0.00" format rounds to two decimals, so 1.456 shows as "1.46".
			teamKdaLabel.text = string.Format("{0:0.00}", Singleton<AppMgr>.Instance.Parse.GetEnemyClubKDA(clubSlot));
			teamMvpLabel.text = Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).CurSeasonStat.CurrentSeasonMvp.ToString();
			teamGoldEarnLabel.text = Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).CurSeasonStat.CurrentSeasonGoldErn.ToString();
			teamWinLabel.text = Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).CurSeasonStat.CurrentSeasonWin.ToString();
			teamLoseLabel.text = Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).CurSeasonStat.CurrentSeasonLose.ToString();
			teamPointsLabel.text = Singleton<AppMgr>.Instance.Parse.GetWinPoints(Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(clubSlot).CurSeasonStat.CurrentSeasonWin).ToString();

		} 
		else 
		{
			rankLabel.text = Singleton<AppMgr>.Instance.Parse.GetRankString(rank);
			clubIcon.atlas = Singleton<AppMgr>.Instance.ResourceMgr.GetClubAtlasFromClubIdx(Singleton<AppMgr>.Instance.Account.CurrentClub().ClubIdx);
			clubIcon.spriteName = Singleton<AppMgr>.Instance.Account.CurrentClub().ClubIdx.ToString() + "_50";
			// The user's row shows the account nickname instead of a club name.
			clubNameLabel.text = Singleton<AppMgr>.Instance.Account.GetNickName();
			
			teamKdaLabel.text = string.Format("{0:0.00}", Singleton<AppMgr>.Instance.Parse.GetUserClubKDA());
			teamMvpLabel.text = Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonMvp.ToString();
			teamGoldEarnLabel.text = Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonGoldErn.ToString();
			teamWinLabel.text = Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonWin.ToString();
			teamLoseLabel.text = Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonLose.ToString();
			teamPointsLabel.text = Singleton<AppMgr>.Instance.Parse.GetWinPoints(Singleton<AppMgr>.Instance.Account.CurrentLeagueStat().CurrentSeasonWin).ToString();
		}
	}
}
