/// <summary>
/// Shows the top bar with the user's nickname, enterprise value, gold and stamina, plus a panel
/// that slides in and out. Opening and closing can fade through mThisTa. isOpen records the last
/// request so that PanelAnimDone deactivates the panel only after a reverse fade. Stamina is always
/// shown out of 20, and RefreshTime adds a recharge countdown while it is below 20. OnEvBtn fixes
/// its slide endpoints on the first press and then alternates direction.
/// </summary>
public class TopUserInfoMgr : AdvanceManager 
{
    public UnityEngine.GameObject ThisPanel;
    public UnityEngine.GameObject ShopBtn;

    public TweenAlpha mThisTa;

    public UnityEngine.Transform mEvTransform;
    public TweenPosition mEVTweenPos;

    public UILabel mNicknameLabel;
    public UILabel mValueLabel;
    public UILabel mGoldLabel;
    public UILabel mStaminaCntLabel;
    public UILabel mStaminaTimeLabel;

    private bool isOpen;
    /// <summary>
    /// Tracks which way the slide tween last played, so the next press reverses it.
    /// </summary>
    private bool isEvFoward;
    private bool posInit;

    /***********
    *   Functions
    ***********/

    public override void Intialization()
    {
    }

    public override void Begin()
    {
        isEvFoward = false;
        isOpen = false;

        ClosePanel(false);
    }

    public override void OpenPanel(bool isOpenAnim)
    {
        isOpen = true;
        // The text is filled before the panel is shown, in both branches.
        SetTopUserText();

        if (isOpenAnim)
        {
            ThisPanel.SetActive(true);
            ShopBtn.SetActive(true);
            mThisTa.enabled = true;

            mThisTa.PlayForward();
        }
        else
        {
            ThisPanel.SetActive(true);
            ShopBtn.SetActive(true);
        }
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        isOpen = false;

        // On an animated close the panel stays active so the reverse fade can be seen. The shop
        // button hides at once, and PanelAnimDone hides the panel later.
        if (isCloseAnim)
        {
            mThisTa.enabled = true;
            mThisTa.PlayReverse();
            ShopBtn.SetActive(false);
        }
        else
        {
            ThisPanel.SetActive(false);
            ShopBtn.SetActive(false);
        }
    }

    public override void PanelAnimDone()
    {
        // Checking isOpen keeps a finished forward fade from hiding a panel that was just opened.
        if (!isOpen)
        {
            ThisPanel.SetActive(false);
        }
    }

    public void RefreshTopUserInfo()
    {
        mGoldLabel.text = Singleton<AppMgr>.Instance.Parse.GetGoldString(Singleton<AppMgr>.Instance.Account.CurrentClub().Gold);
        mStaminaCntLabel.text = Singleton<AppMgr>.Instance.Account.CurrentClub().Stamina.ToString() + "/20";
        mValueLabel.text = "$" + Singleton<AppMgr>.Instance.Parse.GetGoldString(Singleton<AppMgr>.Instance.Account.GetEnterpriseValue());
    }

    public void RefreshStaminaInfo()
    {
        mStaminaCntLabel.text = Singleton<AppMgr>.Instance.Account.CurrentClub().Stamina.ToString() + "/20";
    }

    public void RefreshStartInfo()
    {
        mStaminaCntLabel.text = Singleton<AppMgr>.Instance.Account.CurrentClub().Stamina.ToString() + "/20";
    }

    public void RefreshTime()
    {
        RefreshStaminaInfo();

        if (Singleton<AppMgr>.Instance.Account.CurrentClub().Stamina < 20)
        {
            mStaminaTimeLabel.gameObject.SetActive(true);
            // The countdown is shown as minutes, a colon and two-digit seconds, so 4 minutes 7
            // seconds becomes "4:07"; minutes are not padded.
            mStaminaTimeLabel.text = Singleton<AppMgr>.Instance.Timer.GetStaminaChargeTime().Minutes.ToString() + ":" + Singleton<AppMgr>.Instance.Timer.GetStaminaChargeTime().Seconds.ToString("00");
        }
        else
        {
            mStaminaTimeLabel.gameObject.SetActive(false);
        }
    }

    public void OnEvBtn()
    {
        Singleton<SoundManager>.Instance.PlayBtnSound();

        if (!posInit)
        {
            // The endpoints are taken once, from the position at the first press. The slide target
            // is 420 units to the left, with z set to 0.
            mEVTweenPos.from = mEVTweenPos.transform.localPosition;
            mEVTweenPos.to = new UnityEngine.Vector3(mEVTweenPos.transform.localPosition.x - 420f, mEVTweenPos.transform.localPosition.y, 0f);

            posInit = true;
        }

        mEVTweenPos.enabled = true;

        if (!isEvFoward)
        {
            mEVTweenPos.PlayForward();

            isEvFoward = true;
        }
        else
        {
            mEVTweenPos.PlayReverse();

            isEvFoward = false;
        }
    }

    private void SetTopUserText()
    {
        mNicknameLabel.text = Singleton<AppMgr>.Instance.Account.UserData.Nickname;

        RefreshTopUserInfo();
    }
}
