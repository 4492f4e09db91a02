/*
 * Lists the sponsors from SponserData and opens the contract view for a chosen one. Init must run
 * before Open: it hides the contract view and creates one row per sponsor. Without it, Refresh
 * finds no rows to fill before it updates the top bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISponserPanel : MonoBehaviour
{
    public GameObject ThisPanel;

    public UISponserComponent sponserPrefab;
    public UIIncomeContractComponent contractComponent;

    private List<UISponserComponent> mSponsers = new List<UISponserComponent>();

    public void Init()
    {
        contractComponent.ThisPanel.SetActive(false);
        UIRows.Show(mSponsers, sponserPrefab, DataMgr.Tables.SponserData.Count);
    }

    public void Open()
    {
        ThisPanel.SetActive(true);
        Refresh();
    }

    public void Close()
    {
        ThisPanel.SetActive(false);
    }

    public void Refresh()
    {
        for (int i = 0; i < mSponsers.Count; i++)
        {
            mSponsers[i].SetComponet(i);
        }
        UIManager.Instance.TopMgr().RefreshTopUserInfo();
    }

    // Row idx's tap opens the contract for that sponsor.
    public void OpenContract(string idx)
    {
        Singleton<SoundManager>.Instance.PlayBtnSound();

        // The row's idx string is parsed into the SponserData key; non-numeric text makes
        // int.Parse throw, and so does a ContractCost cell that isn't an integer.
        int slot = int.Parse(idx);
        contractComponent.SetSponserComponent(DataMgr.Tables.SponserData[slot]["Name"], DataMgr.Tables.SponserData[slot]["Text"],
            int.Parse(DataMgr.Tables.SponserData[slot]["ContractCost"]), slot);
    }
}
