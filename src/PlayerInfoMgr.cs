/*
 * Shows the player card popup for one storage slot. PopupPlayerInfo opens the panel, fills the
 * card's names, birth, country and level, and shows one history row per past season. History rows
 * live in mHistories and are reused across openings through UIRows.Show. Begin closes the panel at
 * start.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInfoMgr : AdvanceManager
{
    public GameObject ThisPanel;

    public UILabel nickLabel;
    public UILabel nameLabel;
    public UILabel birthLabel;
    public UILabel countryLabel;
    public UILabel levelLabel;

    public UIPlayerInfoHistoryComponent historyPrefab;

    /// <summary>
    /// Row components kept between popups; row i shows season i of the selected player's
    /// SeasonHistory.
    /// </summary>
    private List<UIPlayerInfoHistoryComponent> mHistories = new List<UIPlayerInfoHistoryComponent>();

    public PlayerInfoMgr() : base(){}

    public override void Intialization()
    {
    }

    public override void Begin()
    {
        ClosePanel(false);
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        ThisPanel.SetActive(false);
    }

    public void CloseThisPanel()
    {
        Singleton<SoundManager>.Instance.PlayBtnSound();
        ClosePanel(true);
    }

    public void PopupPlayerInfo(int storageSlot)
    {
        ThisPanel.SetActive(true);

        PlayerContainer card = Singleton<AppMgr>.Instance.Account.CurrentPlayerInStorage(storageSlot);
        nickLabel.text = card.Nickname;
        nameLabel.text = card.Fullname;
        birthLabel.text = card.Birth;
        countryLabel.text = card.Country;
        levelLabel.text = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(storageSlot).level.ToString();

        int seasons = Singleton<AppMgr>.Instance.Account.GetPlayerFromStorage(storageSlot).SeasonHistory.Count;
        // The loop below indexes mHistories up to seasons - 1, so it relies on Show leaving at
        // least that many rows in the list.
        UIRows.Show(mHistories, historyPrefab, seasons);
        for (int i = 0; i < seasons; i++)
        {
            mHistories[i].SetComponent(storageSlot, i);
        }
    }
}
