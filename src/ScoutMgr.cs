/*
 * Runs the scout shop. Opening it shows one row per ScoutTable entry and a label with the pack
 * counts the club holds. BuyCard checks gold, subtracts the cost and adds one pack to Decks, then
 * refreshes the top user info and the count label. OpenCard hands the pack type to the card
 * manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoutMgr : AdvanceManager
{
    public GameObject ThisPanel;

    public UIScouterComponent scouterPrefab;
    public UILabel curCountLabel;

    private List<UIScouterComponent> mScouters = new List<UIScouterComponent>();

    public ScoutMgr() : base(){}

    public override void Intialization()
    {
    }

    public override void Begin()
    {
        ClosePanel(false);
    }

    // Row i shows ScoutTable key i+1, the pack type that indexes Decks.
    public override void OpenPanel(bool isOpenAnim)
    {
        ThisPanel.SetActive(true);

        UIRows.Show(mScouters, scouterPrefab, DataMgr.Tables.ScoutData.Count);
        for (int i = 0; i < mScouters.Count; i++)
        {
            // Row i is given i + 1 because table keys, and the Decks slots they match, start at 1.
            mScouters[i].SetComponent(i + 1);
        }
        RefreshCurCount();
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        ThisPanel.SetActive(false);
    }

    public void RefreshCurCount()
    {
        string counts = string.Empty;
        // Starts at 1 because Decks[0] holds the tutorial pack count from
        // InhouseCard.Tutorial10CardReady; a Decks of length 6 lists pack types 1 to 5, one per
        // line.
        for (int i = 1; i < Singleton<AppMgr>.Instance.Account.CurrentClub().Decks.Length; i++)
        {
            counts += DataMgr.Tables.ScoutData[i]["Name"] + " x" + Singleton<AppMgr>.Instance.Account.CurrentClub().Decks[i] + "\n";
        }
        curCountLabel.text = counts;
    }

    public void BuyCard(string type)
    {
        Singleton<SoundManager>.Instance.PlayBtnSound();

        // type is the pack number passed by the button; a non-number makes int.Parse throw, and an
        // unknown number fails the table lookup.
        int deckType = int.Parse(type);
        int cost = int.Parse(DataMgr.Tables.ScoutData[deckType]["Cost"]);

        // The check and the subtraction both read the current club's Gold, so a buy only goes
        // through when Gold is at least the cost.
        if (Singleton<InhouseServer>.Instance.IsGoldEnough(cost))
        {
            Singleton<AppMgr>.Instance.Account.CurrentClub().Gold -= cost;
            Singleton<AppMgr>.Instance.Account.CurrentClub().Decks[deckType]++;
            UIManager.Instance.TopMgr().RefreshTopUserInfo();
            RefreshCurCount();
        }
        else
        {
            // Nothing is spent or added when gold is short; only the alert is shown.
            UIManager.Instance.PopupMgr().PopupAlertWindow("Not enough gold.");
        }
    }

    public void OpenCard(string type)
    {
        Singleton<SoundManager>.Instance.PlayBtnSound();

        // The pack count is not changed here; opening is left to the card manager with the parsed
        // pack type.
        UIManager.Instance.CardMgr().OpenCardOpener(int.Parse(type));
    }
}
