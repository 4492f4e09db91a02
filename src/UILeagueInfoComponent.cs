/*
 * Fills the league panel. The name is looked up in LanNameData under "L" plus the current league's
 * grade, so grade 3 reads "L3". One rank row is shown per RankArray entry and gets its place and
 * rank.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILeagueInfoComponent : MonoBehaviour
{
    public UILabel leagueNameLabel;
    public UILeagueRankComponent rankPrefab;

    private List<UILeagueRankComponent> mRanks = new List<UILeagueRankComponent>();

    public void SetComponent()
    {
        leagueNameLabel.text = DataMgr.Tables.LanNameData["L" + Singleton<AppMgr>.Instance.Account.CurrentLeague().LeagueGrade];

        short[] rankArray = Singleton<AppMgr>.Instance.Account.CurrentLeague().RankArray;
        UIRows.Show(mRanks, rankPrefab, rankArray.Length);
        for (int place = 0; place < rankArray.Length; place++)
        {
            mRanks[place].SetComponent(place, rankArray[place]);
        }
    }
}
