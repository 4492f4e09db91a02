/// <summary>
/// Sets up the top button bar for each UI state and routes its presses. SwitchBtns closes the bar
/// for Patch, Login, SelectClubData and TutoCardOpen. For the other listed states it opens the bar
/// with one or two buttons, sets their labels and sometimes their toggles, then has the grid lay
/// them out again. PushBtns sends the pressed button's idx to the sub-menu of the manager that
/// matches AppMgr's current UI state. Labels are written by index, so BtnLabels needs at least two
/// entries for the two-button states.
/// </summary>
public class TopBtnMgr : AdvanceManager 
{
    public UnityEngine.GameObject ThisPanel;
    public UIGrid BtnGrids;
    public UIButton[] Btns;
    public UILabel[] BtnLabels;
    public UIToggle[] BtnToggles;

    /***********
    *   Functions
    ***********/

    public override void Intialization()
    {
    }

    public override void Begin()
    {
    }

    public override void OpenPanel(bool isOpenAnim)
    {
        ThisPanel.SetActive(true);
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        ThisPanel.SetActive(false);
    }

    /// <summary>
    /// A state missing from the switch leaves the buttons as they were, but the grid is still
    /// re-enabled and repositioned.
    /// </summary>
    public void SwitchBtns(DataType.UIState state)
    {
        switch (state)
        {
            case DataType.UIState.Patch:
                SwitchPatchState();
                break;

            case DataType.UIState.Login:
                SwitchLoginState();
                break;

            case DataType.UIState.SelectClubData:
                SwitchSelectClubState();
                break;

            case DataType.UIState.TutoCardOpen:
                SwitchTutoCardOpenState();
                break;

            case DataType.UIState.Home:
                SwitchHomeState();
                break;

            case DataType.UIState.League:
                SwitchLeagueState();
                break;

            case DataType.UIState.Income:
                SwitchIncomeState();
                break;

            case DataType.UIState.Schedule:
                SwitchScheduleState();
                break;

            case DataType.UIState.Management:
                SwitchManagementState();
                break;

            case DataType.UIState.Scout:
                SwitchScoutState();
                break;

            case DataType.UIState.Home_Overview:
                SwitchOverviewState();
                break;

            case DataType.UIState.Configure:
                SwitchConfigure();
                break;
        }

        // Enabling the grid and setting repositionNow makes it lay out the buttons again after
        // ActiveBtns has changed which ones are shown.
        BtnGrids.enabled = true;
        BtnGrids.repositionNow = true;
    }

    /// <summary>
    /// idx is passed on unchanged. Home and Home_Overview both go to HomeMgr, and League and
    /// PlayerRanks both go to LeagueMgr. In any other state the press only plays the sound.
    /// </summary>
    public void PushBtns(string idx)
    {
        Singleton<SoundManager>.Instance.PlayBtnSound();

        switch (Singleton<AppMgr>.Instance.UIState)
        {
            case DataType.UIState.Home:
                UIManager.Instance.HomeMgr().OpenSubMenu(idx);
                break;

            case DataType.UIState.Schedule:
                UIManager.Instance.ScheduelMgr().OpenSubMenu(idx);
                break;

            case DataType.UIState.Management:
                UIManager.Instance.ManagelMgr().OpenSubMenu(idx);
                break;

            case DataType.UIState.Home_Overview:
                UIManager.Instance.HomeMgr().OpenSubMenu(idx);
                break;

                case DataType.UIState.League:
                UIManager.Instance.LeagueMgr().OpenSubMenu(idx);
                break;

                case DataType.UIState.PlayerRanks:
                UIManager.Instance.LeagueMgr().OpenSubMenu(idx);
                break;
        }
    }

    private void SwitchPatchState()
    {
        ClosePanel(false);
    }

    private void SwitchLoginState()
    {
        ClosePanel(false);
    }

    private void SwitchSelectClubState()
    {
        ClosePanel(false);
    }

    private void SwitchTutoCardOpenState()
    {
        ClosePanel(false);
    }

    private void SwitchHomeState()
    {
        OpenPanel(false);
        ActiveBtns(2);

        BtnLabels[0].text = "TODAY";
        BtnLabels[1].text = "OVERVIEW";
    }

    private void SwitchLeagueState()
    {
        OpenPanel(false);
        ActiveBtns(1);

        BtnLabels[0].text = "LEAGUE";
    }

    private void SwitchIncomeState()
    {
        OpenPanel(false);
        ActiveBtns(1);

        BtnLabels[0].text = "SPONSER";
    }

    private void SwitchScheduleState()
    {
        OpenPanel(false);
        ActiveBtns(1);

        BtnLabels[0].text = "BOARD";
    }

    private void SwitchManagementState()
    {
        OpenPanel(false);
        ActiveBtns(2);

        BtnLabels[0].text = "PLAYER";
        BtnLabels[1].text = "TACTIC";
    }

    private void SwitchScoutState()
    {
        OpenPanel(false);
        ActiveBtns(1);

        BtnLabels[0].text = "SCOUT";
    }

    /// <summary>
    /// Unlike the Home layout, this also sets the toggles so that the second button, OVERVIEW, is
    /// the selected one.
    /// </summary>
    private void SwitchOverviewState()
    {
        OpenPanel(false);
        ActiveBtns(2);

        BtnToggles[0].Set(false);
        BtnToggles[1].Set(true);

        BtnLabels[0].text = "TODAY";
        BtnLabels[1].text = "OVERVIEW";
    }

    private void SwitchConfigure()
    {
        OpenPanel(false);
        ActiveBtns(1);

        BtnToggles[0].Set(false);

        BtnLabels[0].text = "CONFIGURE";
    }

    /// <summary>
    /// Hides every button, then shows the first cnt of them. With four buttons and cnt 2, buttons 0
    /// and 1 are shown and 2 and 3 are hidden. A cnt of 0 hides all, and a cnt at or above
    /// Btns.Length shows all.
    /// </summary>
    private void ActiveBtns(int cnt)
    {
        for (int i = 0; i < Btns.Length; i++)
        {
            Btns[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < Btns.Length; i++)
        {
            if (i < cnt)
                Btns[i].gameObject.SetActive(true);
        }
    }

}
