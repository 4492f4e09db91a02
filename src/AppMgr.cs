/*
 * A singleton that survives scene loads, creates the game's managers, hands off to the main scene
 * and ties timer saves to the application lifecycle. Start calls Initialize, which builds each
 * manager, initializes InhouseServer, clears IsHomeInitDone and loads "Main". Timer updates and
 * the saves on focus, pause and quit run only once IsHomeInitDone is true and UIState has reached
 * Main, which relies on the enum order of DataType.UIState.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class AppMgr : Singleton<AppMgr>
{
    private AccountMgr mAccountMgr;
    private BundleManagement mBundleMgr;
    private TimeMgr mTimeMgr;
    private ResourcesMgr mResourceMgr;
    private CardMgr mCardMgr;
    private RoundMgr mRoundMgr;
    private ParseMgr mParseMgr;
    private AdmobManager mAdMobMgr;
    private UnityAdsModule mUnityAdsMgr;


    /// <summary>
    /// Starts at Patch, below Main, so the lifecycle saves are skipped until the UI advances.
    /// </summary>
    private DataType.UIState mUIState= DataType.UIState.Patch;    

    [HideInInspector]
    public bool IsHomeInitDone = false;

    public AccountMgr Account
    {
        get { return mAccountMgr; }
        // The setter stores nothing, so mAccountMgr is only assigned in Initialize.
        private set { }
    }
    
    public BundleManagement BundleMgr
    {
        get { return mBundleMgr; }
        set { mBundleMgr = value; }
    }

    public TimeMgr Timer
    {
        get { return mTimeMgr; }
        set { mTimeMgr = value; }
    }

    public ResourcesMgr ResourceMgr
    {
        get { return mResourceMgr; }
        set { mResourceMgr = value; }
    }
    public CardMgr CardParse
    {
        get { return mCardMgr; }
        set { mCardMgr = value; }
    }

    public RoundMgr RoundMgr
    {
        get { return mRoundMgr; }
        set { mRoundMgr = value; }
    }

    public ParseMgr Parse
    {
        get { return mParseMgr; }
        set { mParseMgr = value; }
    }

    public AdmobManager AdMob
    {
        get { return mAdMobMgr; }
        set { mAdMobMgr = value; }
    }

    public UnityAdsModule UnityAds
    {
        get { return mUnityAdsMgr; }
        set { mUnityAdsMgr = value; }
    }

    private void Awake()
    {
        // Keeps this object and its managers alive across the scene load started in Initialize.
        DontDestroyOnLoad(gameObject);
    }

    IEnumerator Start()
    {
        Initialize();        

        yield return null;
    }

    public void Initialize()
    {
        mAccountMgr = new AccountMgr();
        mBundleMgr = new BundleManagement();
        mTimeMgr = new TimeMgr();
        mResourceMgr = new ResourcesMgr();
        mCardMgr = new CardMgr();
        mRoundMgr = new RoundMgr();
        mParseMgr = new ParseMgr();
        mAdMobMgr = new AdmobManager();
        mUnityAdsMgr = new UnityAdsModule();

        Singleton<InhouseServer>.Instance.Initialize();
       
        // Reset before the main scene loads; the lifecycle handlers stay idle until it is set true
        // again.
        IsHomeInitDone = false;

        Application.LoadLevel("Main");
    }

    void FixedUpdate()
    {
        if (IsHomeInitDone && Singleton<AppMgr>.Instance.UIState >= DataType.UIState.Main)
        {
            // Runs on Unity's fixed timestep rather than once per rendered frame.
            mTimeMgr.UpdateMgr();
        }
    }

    void OnApplicationFocus( bool hasFocus )
    {
        if( mUIState>= DataType.UIState.Main && IsHomeInitDone ) {
           // Runs when focus is gained as well as lost, and saves only the charge time, not user
           // data.
           mTimeMgr.SaveChargeTime();
        }
    }


    void OnApplicationPause( bool isPaused)
    {
        // Resuming, with isPaused false, does nothing.
        if (isPaused)
        {
            AppPauseReaction();
        }
    }

    void OnApplicationQuit()
    {
        if (mUIState >= DataType.UIState.Main && IsHomeInitDone)
        {
            mTimeMgr.SaveChargeTime();
            Singleton<InhouseServer>.Instance.SaveCurrentUserData();
        }
    }

    void AppPauseReaction()
    {
        if (mUIState >= DataType.UIState.Main && IsHomeInitDone)
        {
            mTimeMgr.SaveChargeTime();
            Singleton<InhouseServer>.Instance.SaveCurrentUserData();
        }
        else 
        {
            return;
        }
    }


    #region Set,Get resource
    public DataType.UIState UIState
    {
        get { return mUIState; }
        set { mUIState = value; }
    }
    #endregion

}
