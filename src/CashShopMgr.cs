/*
 * Offers three ad-rewarded items for either gold (menu 0) or stamina (menu 1), built from
 * CashShopTable rows G1 to G3 or S1 to S3. Each slot i maps to timer pack id i + 1 + menu * 3, so
 * gold uses packs 1 to 3 and stamina uses 4 to 6. PurchaseItems shows a Unity ad and starts that
 * pack's charge timer. UpdateMgr keeps the remaining times on screen. curMenustate is shared by
 * every method, so the pack ids always follow the menu on display.
 */
using UnityEngine;

public class CashShopMgr : AdvanceManager
{
	public GameObject ThisPanel;
	public UIItemComponent[] items;

	private int curMenustate;

    public CashShopMgr() : base(){}

    public override void Intialization()
    {
    }

    public override void Begin()
    {
        // The ad-finished hook is attached once in Begin and refreshes the top bar's user info.
        Singleton<AppMgr>.Instance.UnityAds.UnityAdsFinished += UnityAdFinish;
    }

    public override void OpenPanel(bool isOpenAnim)
    {
        Singleton<SoundManager>.Instance.PlayBtnSound(); 
        // Every open starts on the gold menu.
        curMenustate = 0;
        this.SwitchMenu(curMenustate.ToString());

        ThisPanel.SetActive(true);
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        ThisPanel.SetActive(false);
    }

    
    public void OpenThisPanel()
    {
        OpenPanel(true);
    }

    public void CloseThisPanel() 
    {
        ClosePanel(true);

    }


	public override void UpdateMgr()
	{
		RefreshTimer();
	}

    public void UnityAdFinish()
    {
        UIManager.Instance.TopMgr().RefreshTopUserInfo();
    }

    //switch ad stamina or gold ad about items
    public void PurchaseItems(string idx)
    {
        Singleton<SoundManager>.Instance.PlayBtnSound(); 

		int itemIdx = int.Parse(idx);
		// For example, slot "2" on the stamina menu gives 2 + 1 + 3 = pack 6.
		itemIdx += 1 + (curMenustate * 3);

		// A pack that is still charging ignores the press.
		if(!Singleton<AppMgr>.Instance.Timer.IsCharging(itemIdx))
		{
		    Singleton<AppMgr>.Instance.UnityAds.ShowUnityAds();
            // The timer starts as soon as the ad is shown, not when the ad-finished event fires.
            Singleton<AppMgr>.Instance.Timer.PurchasePack(itemIdx);//item pieces charge stated
			RefreshTimer();
		}

    }

	//menu Idx is 0 or 1
    public void SwitchMenu(string stateIdx)
    {
        Singleton<SoundManager>.Instance.PlayBtnSound(); 

        // Any value other than 0 or 1 still changes curMenustate but leaves the items as they
        // were.
        curMenustate = int.Parse(stateIdx);

        switch(curMenustate)
        {
        case 0:
            GoldSet();
            break;
        case 1:
            StaminaSet();
            break;
        }
    }

    public void CloseMenu()
    {
        Singleton<SoundManager>.Instance.PlayBtnSound(); 

        ClosePanel(false);
    }

	private void RefreshTimer()
	{
		for(int i = 0; i <= 2; i ++)
		{
			int timeTerm = 0;
			int iapIdx = i + 1 + (curMenustate * 3);
			// A positive remaining time shows as whole minutes, truncated, so 90 seconds shows as
			// 1. Zero or less marks the item ready.
			if((Singleton<AppMgr>.Instance.Timer.GetPackTime(iapIdx)).Ticks > 0)
			{
				timeTerm = (int)(Singleton<AppMgr>.Instance.Timer.GetPackTime(iapIdx)).TotalMinutes;
				items[i].UpdateCostTime(timeTerm);
			}
			else
			{
				items[i].ReadyCostTime();
			}
		}
	}

	private void GoldSet()
	{
		// The first argument is true for gold rows. Items and Time are parsed as ints, so a
		// missing row or a non-numeric cell throws.
		items[0].SetComponent(
			true,
			DataMgr.Tables.CashShopTable["G1"]["Name"], 
			int.Parse(DataMgr.Tables.CashShopTable["G1"]["Items"]), 
			int.Parse(DataMgr.Tables.CashShopTable["G1"]["Time"]));
		items[1].SetComponent(
			true,
			DataMgr.Tables.CashShopTable["G2"]["Name"], 
			int.Parse(DataMgr.Tables.CashShopTable["G2"]["Items"]), 
			int.Parse(DataMgr.Tables.CashShopTable["G2"]["Time"]));
		items[2].SetComponent(
			true,
			DataMgr.Tables.CashShopTable["G3"]["Name"], 
			int.Parse(DataMgr.Tables.CashShopTable["G3"]["Items"]), 
			int.Parse(DataMgr.Tables.CashShopTable["G3"]["Time"]));
	}

	private void StaminaSet()
	{
		// Same layout as GoldSet, but with false and the S rows.
		items[0].SetComponent(
			false,
			DataMgr.Tables.CashShopTable["S1"]["Name"], 
			int.Parse(DataMgr.Tables.CashShopTable["S1"]["Items"]), 
			int.Parse(DataMgr.Tables.CashShopTable["S1"]["Time"]));
		items[1].SetComponent(
			false,
			DataMgr.Tables.CashShopTable["S2"]["Name"], 
			int.Parse(DataMgr.Tables.CashShopTable["S2"]["Items"]), 
			int.Parse(DataMgr.Tables.CashShopTable["S2"]["Time"]));
		items[2].SetComponent(
			false,
			DataMgr.Tables.CashShopTable["S3"]["Name"], 
			int.Parse(DataMgr.Tables.CashShopTable["S3"]["Items"]), 
			int.Parse(DataMgr.Tables.CashShopTable["S3"]["Time"]));
	}


}
