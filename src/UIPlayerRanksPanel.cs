/*
 * Ranks players by season MVP count. OpenPanel shows the panel, gathers the user's starting
 * players and every stored player of each rival club, sorts them, and fills one row per player
 * from PlayerCardData.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class UIPlayerRanksPanel : MonoBehaviour
{
    public GameObject ThisPanel;
    public UIMemberComponents memberPrefab;

    private List<UIMemberComponents> mMembers = new List<UIMemberComponents>();

    // The user's starters and each rival's five, most season MVPs first.
    public void OpenPanel()
    {
        ThisPanel.SetActive(true);

        List<PlayerStorageContainer> players = new List<PlayerStorageContainer>();
        for (int i = 0; i < Singleton<AppMgr>.Instance.Account.CurrentClub().startingMemberListIdxs.Length; i++)
        {
            players.Add(Singleton<AppMgr>.Instance.Account.GetPlayerFromStartingSlot(i));
        }
        for (int i = 0; i < Singleton<AppMgr>.Instance.Account.CurrentLeague().LeagueEnemyClubs.Count; i++)
        {
            players.AddRange(Singleton<AppMgr>.Instance.Account.CurrentLeagueEnemyClub(i).playerStorage);
        }
        // OrderByDescending is a stable sort, so players with equal MVP counts keep their gathered
        // order: the user's starters first, then rivals in club order.
        players = players.OrderByDescending(p => p.CurrentSeasonStat.seasonMVP).ToList();

        UIRows.Show(mMembers, memberPrefab, players.Count);
        for (int i = 0; i < players.Count; i++)
        {
            PlayerContainer card = DataMgr.Tables.PlayerCardData[players[i].idx];
            mMembers[i].SetMemberObject(card.Role, card.Nickname, players[i].CurrentSeasonStat.seasonMVP);
        }
    }

    public void ClosePanel()
    {
        ThisPanel.SetActive(false);
    }
}
