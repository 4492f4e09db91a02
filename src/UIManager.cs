/*
 * Switches the app's UI between screens by holding every AdvanceManager found under this object
 * and opening or closing them by fixed array index. Awake publishes the singleton and calls
 * Intialization on each child; Start then calls Begin on each, subscribes to the patch bar's done
 * and fail events, starts the hall music and opens the screen for the state already stored in
 * AppMgr. SetUIState and MenuBtnEvents store a new state and dispatch through SwichMenuFromState,
 * whose handlers mostly close the panel held in mCurMgr before opening the next one. The typed
 * accessors cast fixed slots of the same array, so the index constants must match the order of the
 * children.
 */
using System;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{   
    /// <summary>
    /// Assigned in Awake, so other scripts can read it from their own Start onward.
    /// </summary>
    public static UIManager Instance;    
    
    #region Child Manager

    /// <summary>
    /// Positions in mChildMgr, in the order GetComponentsInChildren returns the managers. For
    /// example, HomeMgr() casts slot 7, so if another manager sits at that position the cast throws
    /// InvalidCastException.
    /// </summary>
    public const int PATCHMGR=0, LOGINMGR=1, TOPUSERMGR=2,
        INDICATOR=3, ALERTWINDOWMGR=4, SELECTCLUBDATAMGR=5,NOTICEMGR=6, HOMEMGR=7,
        SIDEMENUMGR=8,CARDOPENMGR=9, TUTOMGR=10, LEAGUEMGR=11, SCHEDULE=12,
        MANAGEMENTMGR=13, PLAYMGR = 14, SCOUTMGR=15, INCOMEMGR = 16, PLAYERINFO = 17
		, TOPBTNMGR = 18, CASHMGR = 19, SEASONRESULTMGR = 20, SEASONEFFECTMGR = 21, CONFIGUREMGR = 22;

    #endregion
    
    [HideInInspector]
    public int CurDataSlotNum;

    /// <summary>
    /// Panel shown in the main content area; null until the first handler sets it, and closed by
    /// most handlers before they open another.
    /// </summary>
    private AdvanceManager mCurMgr;
    /// <summary>
    /// Filled once in Awake and never rebuilt, so the index constants stay valid for the object's
    /// lifetime.
    /// </summary>
    private AdvanceManager[] mChildMgr;

	// Use this for initialization
	void Awake ()
    {
        Instance = this;

        // Without the includeInactive argument, managers on inactive GameObjects are not returned,
        // which would shift every later index.
        mChildMgr = GetComponentsInChildren<AdvanceManager>();

        int mgrCnt = 0;

        // Every child finishes Intialization here, before any child's Begin runs in Start, so
        // Begin may rely on the other managers already being initialized.
        while (mgrCnt < mChildMgr.Length)
        {
            mChildMgr[mgrCnt].Intialization();
            mgrCnt++;
        }
	}

    IEnumerator Start()
    {
        int mgrCnt = 0;

        while (mgrCnt < mChildMgr.Length)
        {
            mChildMgr[mgrCnt].Begin();
            mgrCnt++;
        }
        
        
        // Subscribed only after every Begin call; PatchDone then loads data and moves to the Login
        // state.
        this.PatchManager().PatchDoneEvent += new AppCheckBarMgr.PatchDone(PatchDone);
        this.PatchManager().PatchFailEvent += new AppCheckBarMgr.PatchFail(PatchFail);

        SoundManager.Instance.PlayHallBgm();

        // Opens whatever state AppMgr already holds, without animation, so reloading this scene
        // resumes the stored screen.
        InitMenuFromState(AppMgr.Instance.UIState);

        yield return null;
    }

    void FixedUpdate()
    {
        // Runs at the fixed timestep, and only after the home screen has finished opening and
        // while the state is at or past Home in the enum's numeric order. For example, Login
        // compares below Home, so the clock and shop are not updated there.
        if (AppMgr.Instance.IsHomeInitDone && AppMgr.Instance.UIState >= DataType.UIState.Home)
        {
            TopMgr().RefreshTime();
            CashShopMgr().UpdateMgr();
        }
    }

    #region Patch=====================================================
    void PatchDone()
    {
        // Tables are loaded before Login is entered, so later lookups such as LeagueInfoData find
        // data.
        DataMgr.LoadData();
        SetUIState(DataType.UIState.Login);
    }
    // patch에 실패했을때
    void PatchFail(Int32 failType)
    {
    }

    private void ConnectionFail()
    {
        
    }
    private void UpdateToStore() 
    {
    }
    
    #endregion

    #region Intial UI========================================

    void InitMenuFromState(DataType.UIState state)
    {
        SwichMenuFromState(state);
    }
    
    void SwichMenuFromState(DataType.UIState state, bool isAnim=false)
    {
        // The first top toggle is reset on every switch; handlers that need another toggle
        // (overview, player ranks) set it afterwards, so this line must stay before the switch.
        this.TopButtonMgr().BtnToggles[0].Set(true);
        switch (state)
        {
            case DataType.UIState.Patch:
                OpenPatchState(isAnim);
                break;
            case DataType.UIState.Login:
                OpenLoginState(isAnim);
                break;
            case DataType.UIState.SelectClubData:
                OpenSelectClubDataState(isAnim);
                break;
            case DataType.UIState.TutoCardOpen:
                OpenTutoCardOpen(isAnim);
                break;
            case DataType.UIState.Home:
                OpenHomeMenuState(isAnim);
                break;
            case DataType.UIState.League:
                OpenLeague(isAnim);
                break;
            case DataType.UIState.Income:
                OpenIncome(isAnim);
                break;
            case DataType.UIState.Schedule:
                OpenSchedule(isAnim);
                break;
            case DataType.UIState.Management:
                OpenManagement(isAnim);
                break;
            case DataType.UIState.Scout:
                OpenScout(isAnim);
                break;
            case DataType.UIState.Home_Overview:
                OpenHomeOverview(isAnim);
                break;
            case DataType.UIState.PlayerRanks:
                OpenPlayerRanks(isAnim);
                break;
            case DataType.UIState.Configure:
                OpenConfigure(isAnim);
                break;
        }

        // Runs after the handler for every state, including states with no case, which change only
        // the buttons.
        TopButtonMgr().SwitchBtns(state);
    }

    #endregion

    #region Change Menu

    void OpenPatchState(bool isAnim)
    {
        // Leaves mCurMgr untouched, so the patch panel is not closed by later menu switches; the
        // Home and SelectClubData handlers close it explicitly.
        mChildMgr[PATCHMGR].OpenPanel(isAnim);
    }
    
    void OpenLoginState(bool isAnim)
    {
        LogonMgr().OnLoginBtn();        
    }

    /// <summary>
    /// Has three paths. With no current league, it shows the season-start effect, authorizes a
    /// league and sorts ranks, then opens home. With a league whose round equals TotalGame for key
    /// "L" + grade, it shows the season result and returns early. For example, grade 2 reads "L2";
    /// with TotalGame 10 and CurrentRound 10, the result path is taken. Otherwise it sorts ranks
    /// and opens home.
    /// </summary>
    void OpenHomeMenuState(bool isAnim)
    {
        //-- 패치 팝업을 닫는다
        mChildMgr[PATCHMGR].ClosePanel(true);

        // 현재 진행중인 리그가 없으면 
        if (AppMgr.Instance.Account.CurrentLeague() == null)    // 새 리그의 카운팅 시작
        {
            this.LeagueOffEffectMgr().OpenMsgEffectPanel(LeagueMsgType.SEASON_START);
            Singleton<InhouseServer>.Instance.AuthLeague();
            Singleton<InhouseServer>.Instance.CurrentLeagueRankSort();
        }
        else    // 진행중인 리그가 있으면 다음 경기 시작
        {
            // 리그가 끝났으면
            if (AppMgr.Instance.Account.CurrentLeague().CurrentRound == DataMgr.Tables.LeagueInfoData["L" + AppMgr.Instance.Account.CurrentLeague().LeagueGrade]["TotalGame"])
            {
                Singleton<InhouseServer>.Instance.CurrentLeagueRankSort();
                if (mCurMgr != null)
                {
                    mCurMgr.ClosePanel(true);
                }
                mChildMgr[SEASONRESULTMGR].OpenPanel(true);  // 시즌 종료 메시지 오픈
                mCurMgr = mChildMgr[SEASONRESULTMGR];

                // The early return leaves IsHomeInitDone unchanged, so FixedUpdate does not start
                // refreshing on this path.
                return;
            }
            else
            {
                Singleton<InhouseServer>.Instance.CurrentLeagueRankSort();
            }
        }

        //-- 현재 메뉴를 닫는다
        if (mCurMgr != null)
        {
            mCurMgr.ClosePanel(true);
        }
        
        // The timer is re-initialized before the home panels open.
        AppMgr.Instance.Timer.Intialization();

        
        
        //-- 사이드 메뉴를 연다
        mChildMgr[SIDEMENUMGR].OpenPanel(true);

        // -- 상단 정보를 연다
        mChildMgr[TOPUSERMGR].OpenPanel(true);

            
        //-- home 메뉴를 연다
        mChildMgr[HOMEMGR].OpenPanel(true);
        mCurMgr = mChildMgr[HOMEMGR];
        
        // Set last, after all three home panels are open; this flag enables the refresh in
        // FixedUpdate.
        AppMgr.Instance.IsHomeInitDone = true;
    }

    /// <summary>
    /// Does not close or replace mCurMgr; it only hides the patch and notice panels.
    /// </summary>
    void OpenSelectClubDataState(bool isAnim)
    {
        mChildMgr[PATCHMGR].ClosePanel(true);
        mChildMgr[NOTICEMGR].ClosePanel(true);
        mChildMgr[SELECTCLUBDATAMGR].OpenPanel(isAnim);
    }
    
    /// <summary>
    /// isAnim is ignored, and the panel always opens with animation.
    /// </summary>
    void OpenTutoCardOpen(bool isAnim)
    {
        mChildMgr[TUTOMGR].OpenPanel(true);
    }

    /// <summary>
    /// Same pattern as Income, Schedule, Management and Scout: close the current panel, open the
    /// target, then record it as current so the next switch closes it.
    /// </summary>
    void OpenLeague(bool isAnim)
    {
        if (mCurMgr != null)
        {
            mCurMgr.ClosePanel(true);
        }
        
        mChildMgr[LEAGUEMGR].OpenPanel(isAnim);
        mCurMgr = mChildMgr[LEAGUEMGR];
    }

    void OpenIncome(bool isAnim)
    {
        if (mCurMgr != null)
        {
            mCurMgr.ClosePanel(true);
        }

        mChildMgr[INCOMEMGR].OpenPanel(isAnim);
        mCurMgr = mChildMgr[INCOMEMGR];
    }

    void OpenSchedule(bool isAnim)
    {
        if (mCurMgr != null)
        {
            mCurMgr.ClosePanel(true);
        }

        mChildMgr[SCHEDULE].OpenPanel(isAnim);
        mCurMgr = mChildMgr[SCHEDULE];
    }

    void OpenManagement(bool isAnim)
    {
        if (mCurMgr != null)
        {
            mCurMgr.ClosePanel(true);
        }

        mChildMgr[MANAGEMENTMGR].OpenPanel(isAnim);
        mCurMgr = mChildMgr[MANAGEMENTMGR];
    }

    void OpenScout(bool isAnim)
    {
        if (mCurMgr != null)
        {
            mCurMgr.ClosePanel(true);
        }

        mChildMgr[SCOUTMGR].OpenPanel(isAnim);
        mCurMgr = mChildMgr[SCOUTMGR];
    }

    /// <summary>
    /// Repeats the season-end check from the home path, and expects CurrentLeague() to return a
    /// league here. When the season is finished, the result panel replaces the overview.
    /// </summary>
    void OpenHomeOverview(bool isAnim)
    {
        if (mCurMgr != null)
        {
            mCurMgr.ClosePanel(true);
        }

        if (AppMgr.Instance.Account.CurrentLeague().CurrentRound == DataMgr.Tables.LeagueInfoData["L" + AppMgr.Instance.Account.CurrentLeague().LeagueGrade]["TotalGame"])
        {
            Singleton<InhouseServer>.Instance.CurrentLeagueRankSort();
            mChildMgr[SEASONRESULTMGR].OpenPanel(true);  // 시즌 종료 메시지 오픈
            mCurMgr = mChildMgr[SEASONRESULTMGR];

            return;
        }

        Singleton<InhouseServer>.Instance.CurrentLeagueRankSort();

        this.TopButtonMgr().BtnToggles[1].Set(true);
        mChildMgr[SIDEMENUMGR].OpenPanel(true);

        // -- 상단 정보를 연다
        mChildMgr[TOPUSERMGR].OpenPanel(true);

        ((HomeMgr)mChildMgr[HOMEMGR]).OpenOverView();
        mCurMgr = mChildMgr[HOMEMGR];
    }

    void OpenPlayerRanks(bool isAnim)
    {
        if (mCurMgr != null)
        {
            mCurMgr.ClosePanel(true);
        }

        // Toggle 2 is set after the reset of toggle 0 in SwichMenuFromState.
        this.TopButtonMgr().BtnToggles[2].Set(true);

        mCurMgr = mChildMgr[LEAGUEMGR];
    }

    void OpenConfigure(bool isAnim)
    {
        if (mCurMgr != null)
        {
            mCurMgr.ClosePanel(true);
        }

        // Recorded before opening, so a later switch closes the configure panel.
        mCurMgr = mChildMgr[CONFIGUREMGR];
        mCurMgr.OpenPanel(true);
    }

	#endregion

	#region - Event Method

	/// <summary>
	/// The state arrives as a string from a UI event and is parsed as the enum's integer value. For
	/// example, "7" becomes the UIState whose value is 7; text that is not a number throws
	/// FormatException, after the button sound has already played.
	/// </summary>
	public void MenuBtnEvents(string menuState)
	{
		SoundManager.Instance.PlayBtnSound();
		SetUIState((DataType.UIState) int.Parse(menuState));
	}

	#endregion

	#region Public Method

	public void SetUIState(DataType.UIState state)
    {
        // Stored before dispatch, so the handlers and FixedUpdate see the new state.
        AppMgr.Instance.UIState = state;
        // Always animated, unlike the initial open from Start.
        SwichMenuFromState(state, true);
    }

    /// <summary>
    /// Each accessor casts a fixed slot of mChildMgr to its concrete type; a mismatch between a
    /// slot and its type throws InvalidCastException.
    /// </summary>
    public HomeMgr HomeMgr()
    {
        return (HomeMgr) mChildMgr[HOMEMGR];
    }

    public LoginMgr LogonMgr()
    {
        return (LoginMgr) mChildMgr[LOGINMGR];
    }

    public LeagueMgr LeagueMgr()
    {
        return (LeagueMgr) mChildMgr[LEAGUEMGR];
    }

    public ScheduleMgr ScheduelMgr()
    {
        return (ScheduleMgr) mChildMgr[SCHEDULE];
    }

    public ManagementMgr ManagelMgr()
    {
        return (ManagementMgr) mChildMgr[MANAGEMENTMGR];
    }

    public CardOpenMgr CardMgr()
    {
        return (CardOpenMgr) mChildMgr[CARDOPENMGR];
    }

    public ScoutMgr ScoutMgr()
    {
        return (ScoutMgr)mChildMgr[SCOUTMGR];
    }

    public IndicatorMgr Indicator()
    {
        return (IndicatorMgr) mChildMgr[INDICATOR];
    }

    public SelectClubWindowMgr SelectClubMgr()
    {
        return (SelectClubWindowMgr) mChildMgr[SELECTCLUBDATAMGR];
    }

    public AppCheckBarMgr PatchManager()
    {
        return (AppCheckBarMgr) mChildMgr[PATCHMGR];
    }

    public NoticeMgr NoticeMgr()
    {
        return (NoticeMgr) mChildMgr[NOTICEMGR];
    }

    public TopUserInfoMgr TopMgr()
    {
        return (TopUserInfoMgr) mChildMgr[TOPUSERMGR];
    }

    public PlayerInfoMgr PlayerInfoMgr()
    {
        return (PlayerInfoMgr)mChildMgr[PLAYERINFO];
    }

    public AlertWindowMgr PopupMgr()
    {
        return (AlertWindowMgr) mChildMgr[ALERTWINDOWMGR];
    }

    public TopBtnMgr TopButtonMgr()
    {
        return (TopBtnMgr)mChildMgr[TOPBTNMGR];
    }

    public CashShopMgr CashShopMgr()
    {
        return (CashShopMgr)mChildMgr[CASHMGR];
    }

    public SeasonResultMgr SeasonResultMgr()
    {
        return (SeasonResultMgr)mChildMgr[SEASONRESULTMGR];
    }

    public LeagueGradeMsgMgr LeagueOffEffectMgr()
    {
        return (LeagueGradeMsgMgr)mChildMgr[SEASONEFFECTMGR];
    }

    public IncomeMgr IncomeMgr()
    {
        return (IncomeMgr)mChildMgr[INCOMEMGR];
    }
    #endregion
}
