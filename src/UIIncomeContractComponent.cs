/*
 * Holds one sponsor offer: SetSponserComponent must run first to store the slot and cost;
 * SignContract then checks gold and either signs or shows an alert, and ClosePanel refreshes the
 * sponsor list before hiding.
 */
using UnityEngine;

public class UIIncomeContractComponent : MonoBehaviour {

    public GameObject ThisPanel;
    public UILabel titleLabel;
    public UILabel conetxtLabel;
    public UILabel sponLvLabel;
    public UISprite sponSpriteIcon;
    public UILabel contractCostLabel;

    int tmpSponserSlot;
    int tmpCoinCost;

    public void SetSponserComponent(string title, string txt, int cost, int slot)
    {
        // The slot is kept so SignContract signs this same sponsor.
        tmpSponserSlot = slot;

        ThisPanel.SetActive(true);

        titleLabel.text = title;
        conetxtLabel.text = txt;
        // The shown level is the stored level plus one, so level 0 appears as "LV. 1".
        sponLvLabel.text = "LV. " + (AppMgr.Instance.Account.CurrentClub().sponserLv[tmpSponserSlot] + 1).ToString();
        sponSpriteIcon.spriteName = "Spon" + tmpSponserSlot + "B";

        tmpCoinCost = cost;
        contractCostLabel.text = "$" + AppMgr.Instance.Parse.GetGoldString(tmpCoinCost);
    }

    public void SignContract()
    {
        // Gold must be strictly greater than the cost: with 500 gold and a cost of 500, the alert
        // is shown.
        if (tmpCoinCost < AppMgr.Instance.Account.CurrentClub().Gold)
        {
            Singleton<InhouseServer>.Instance.ContractSponser(tmpSponserSlot);
            ClosePanel();
        }
        else
        {
            UIManager.Instance.PopupMgr().PopupAlertWindow("Not enough gold.");
        }
    }
    public void ClosePanel()
    {
        UIManager.Instance.IncomeMgr().sponserPanel.Refresh();
        ThisPanel.SetActive(false);
    }
}
