/*
 * Runs the income panel with a sponsor tab ("0") and a goods tab ("1"). The sponsor panel is
 * initialised once, on the first open, guarded by isInit. Every open lands on the sponsor tab.
 * SetMenu closes both tabs first, so any other string leaves none showing.
 */
using UnityEngine;

public class IncomeMgr : AdvanceManager 
{
    public GameObject ThisPanel;

    public UISponserPanel sponserPanel;
    public UIGoodsComponent goodsPanel;

    private bool isInit;

    public IncomeMgr() : base(){}

    public override void Intialization()
    {
    }

    public override void Begin()
    {
        ClosePanel(false);
    }

    public override void OpenPanel(bool isOpenAnim)
    {
        if(!isInit)
        {
            isInit = true;
            sponserPanel.Init();
        }

        ThisPanel.SetActive(true);
        SetMenu("0");
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        ThisPanel.SetActive(false);
    }

    
	public void SetMenu(string idx)
	{
        goodsPanel.Close();
        sponserPanel.Close();

		switch(idx)
		{
		case "0":
			OpenSponser();
			break;
		case "1":
			OpenGoods();
			break;
		}
	}

    public void OpenSponser()
    {
        sponserPanel.Open();
    }

    public void OpenGoods()
    {
        goodsPanel.Open();
    }
}
