/*
 * Runs the startup patch sequence behind a notice panel. Intialization must run before Begin,
 * which creates the patch system and subscribes its four callbacks. Dismissing the notice starts
 * PatchStart, which fetches a server info CSV into appInfo and then downloads four asset bundles
 * one after another: TABLE, LAN, Atlas, PDat. Each success handler stores its bundle and requests
 * the next one. After the last bundle, CheckVersion raises PatchDoneEvent or PatchFailEvent(-2); a
 * failed cached download reports -3 and a failed WWW download reports -4.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class AppCheckBarMgr : AdvanceManager
{
    public delegate void PatchDone();
    public event PatchDone PatchDoneEvent;

    public delegate void PatchFail(int type);
    public event PatchFail PatchFailEvent;

    public TweenAlpha ThisPanel;

    public GameObject PatchNotiPanel;
    
    public UILabel loadTextProgress;

    /// <summary>
    /// Maps server info keys to values, filled from the CSV. Every later URL and version lookup
    /// reads it, so it must be filled before any bundle download.
    /// </summary>
    private Dictionary<string, string> appInfo;
    private StringBuilder pathBuilder;

    private UnityPatchSystem mUnityPatchSystem;
    
    public override void Intialization()
    {
        pathBuilder = new StringBuilder();
        appInfo = new Dictionary<string, string>();
    }

    public override void Begin()
    {
        InitPatchSystem();
    }

    public override void OpenPanel(bool isOpenAnim)
    {
        PatchNotiPanelOpen();
    }

    public override void ClosePanel(bool isCloseAnim)
    {
        // With animation, the tween is played backwards; otherwise the object is deactivated at
        // once with no tween.
        if (isCloseAnim)
        {
            ThisPanel.PlayReverse();
        }
        else
        {
            ThisPanel.gameObject.SetActive(false);
        }
    }

    #region PatchNoti
    public void PatchNotiPanelClose()
    {
        UIManager.Instance.LogonMgr().OpenPanel(true);

        Singleton<SoundManager>.Instance.PlayBtnSound();
        ThisPanel.gameObject.SetActive(true);
        ThisPanel.PlayForward();
        PatchNotiPanel.gameObject.SetActive(false);

        //완료후 초기화및 패치 실행.
        PatchStart();
    }

    private void PatchNotiPanelOpen()
    {
        PatchNotiPanel.gameObject.SetActive(true);
    }

    

    #endregion

    private void InitPatchSystem()
    {
        //유니티 패치 시스템으로 변경.
        mUnityPatchSystem = new UnityPatchSystem(false, 83886080);
        // Cache events carry downloaded bundles and WWW events carry the raw server info. Both
        // success handlers branch on the int type passed with each request.
        mUnityPatchSystem.CacheSuccessEvent += this.SuccessDownload;
        mUnityPatchSystem.CacheFailEvent += this.FailDownLoad;
        mUnityPatchSystem.WWWSuccessEvent += this.SuccessWWWDownload;
        mUnityPatchSystem.WWWFailEvent += this.FailWWWDownload;
    }

    private void PatchStart()
    {
        // Reachability is matched by enum name. Carrier or local network proceeds; anything else
        // reopens the notice panel so the user can retry.
        if (Application.internetReachability.ToString().Equals("ReachableViaLocalAreaNetwork") || Application.internetReachability.ToString().Equals("ReachableViaCarrierDataNetwork"))
        {

            //어드메드 초기화.
            Singleton<AppMgr>.Instance.AdMob.InitializeInterstitial();
            Singleton<AppMgr>.Instance.AdMob.interstitial.OnAdLoaded += (sender, e) =>
            {
                Singleton<AppMgr>.Instance.UnityAds.IntializeUnityAds();
            };

            // Type 4 is the id SuccessWWWDownload checks for; its response holds the server info.
            StartCoroutine(mUnityPatchSystem.DownloadFromWWW(4, "https://patch.example/files/ServerInfo.csv"));

            // The progress text is a fixed digit plus a random 0 to 9, since the int Random.Range
            // excludes 10, so this shows 50% to 59%.
            loadTextProgress.text = "5" +UnityEngine.Random.Range(0,10).ToString() +"%";

        }
        else
        {
            PatchNotiPanelOpen();
        }
    }



    #region WebRoutine Func
    private void SuccessWWWDownload(int type, WWW data)
    {
 
        if (type == 4)
        {
            // Splitting on carriage return and line feed separately turns CRLF endings into empty
            // entries, which the loop skips. Index 0 is treated as a header row and skipped.
            string[] lines = data.text.Split(new string[] { "\r", "\n" }, System.StringSplitOptions.None);

            for (int k = 1; k < lines.Length; k++)
            {
                if (string.IsNullOrEmpty(lines[k]))
                    continue;
                string[] tempPerLines = lines[k].Split(new string[] { "," }, System.StringSplitOptions.None);
                // Only the first two comma fields are used, as key and value. A line with no comma
                // throws, and a repeated key makes Dictionary.Add throw.
                appInfo.Add(tempPerLines[0], tempPerLines[1]);
            }

            // Requesting TABLE starts the bundle chain; TableVer must parse as an int.
            StartCoroutine(mUnityPatchSystem.DownloadFromCache((int)patchState.TABLE, GetURLPath(patchState.TABLE),
             //패치 version을 인트로 한눈에보고 올림.
            int.Parse(appInfo["TableVer"])));
            loadTextProgress.text = "5" + UnityEngine.Random.Range(0, 10).ToString() + "%";
            
        }
    }

    private void SuccessDownload(int type, AssetBundle ab)
    {
        // An unknown type matches no case and is ignored.
        patchState state = (patchState)type;

        switch (state)
        {
            case patchState.TABLE:
                TableDone(ab);
                break;
            case patchState.LAN:
                LanguageLoadDone(ab);
                break;
            case patchState.Atlas:
                AtlasLoadDone(ab);
                break;
            case patchState.PDat:
                PlayDataLoadDone(ab);
                break;

        }
    }

    private void FailDownLoad(int type, string mes)
    {
        // The failing type and message are only logged; listeners receive the fixed code -3.
        Debug.Log(type.ToString() + "  , " + mes);
        
        if (PatchFailEvent != null)
        {
            PatchFailEvent(-3);
        }
    }

    private void FailWWWDownload(int type, string mes)
    {
        if (PatchFailEvent != null)
        {
            PatchFailEvent(-4);
        }
    }
    #endregion
    
    #region Task

    /// <summary>
    /// Each step follows the same pattern: register the bundle under a name in BundleMgr, request
    /// the next state with its version key, and raise the progress text's leading digit (6, 7, 8,
    /// 9).
    /// </summary>
    private void TableDone(AssetBundle ab)
    {
        Singleton<AppMgr>.Instance.BundleMgr.SetBundleAtAsset(ab, "Table");
        StartCoroutine(mUnityPatchSystem.DownloadFromCache((int)patchState.LAN, GetURLPath(patchState.LAN),
                int.Parse(appInfo["LanVer"])));
        loadTextProgress.text = "6" + UnityEngine.Random.Range(0, 10).ToString() + "%";
    }

    private void LanguageLoadDone(AssetBundle ab)
    {
        Singleton<AppMgr>.Instance.BundleMgr.SetBundleAtAsset(ab, "LanTable");

        //파일 다운로드가 완료. 반복 진행.

        loadTextProgress.text = "7" + UnityEngine.Random.Range(0, 10).ToString() + "%";


        StartCoroutine(mUnityPatchSystem.DownloadFromCache((int)patchState.Atlas, GetURLPath(patchState.Atlas),
                int.Parse(appInfo["AtlasVer"])));
        



    }

    private void AtlasLoadDone(AssetBundle ab)
    {
        Singleton<AppMgr>.Instance.BundleMgr.SetBundleAtAsset(ab, "Atlas");

        //파일 다운로드가 완료. 반복 진행.

        loadTextProgress.text = "8" + UnityEngine.Random.Range(0, 10).ToString() + "%";

        StartCoroutine(mUnityPatchSystem.DownloadFromCache((int)patchState.PDat, GetURLPath(patchState.PDat),
                int.Parse(appInfo["PVer"])));

    }

    private void PlayDataLoadDone(AssetBundle ab)
    {
        Singleton<AppMgr>.Instance.BundleMgr.SetBundleAtAsset(ab, "PDat");
        loadTextProgress.text = "9" + UnityEngine.Random.Range(0, 10).ToString() + "%";


        // Runs only here, after all four bundles have been registered.
        Singleton<AppMgr>.Instance.ResourceMgr.LoadAtlasFromBundle();
        Singleton<AppMgr>.Instance.ResourceMgr.LoadPDatFromBundle();

        CheckVersion();
    }

    private string GetURLPath(patchState state)
    {
        pathBuilder.Remove(0, pathBuilder.Length);

        switch (state)
        {
            case patchState.TABLE:
                pathBuilder.Append( appInfo["TabAsset"]);
                break;
            case patchState.LAN:
                pathBuilder.Append(appInfo["LanAsset"]);
                break;
            case patchState.Atlas:
                pathBuilder.Append(appInfo["AtlasAsset"]);
                break;
            case patchState.PDat:
                pathBuilder.Append(appInfo["PDatAsset"]);
                break;

            default:
                Debug.LogError("ERROR ON SPLASH GETURL");
                break;

        }

        // Inserts the suffix three characters before the end, so the value needs at least three
        // characters. For example, "Tab.abc" (7 characters) becomes "Tab_And.abc".
        pathBuilder.Insert(pathBuilder.Length -3, "_And");

        return pathBuilder.ToString();
    }

    private void CheckVersion()
    {
        string tempUseVer = string.Empty;

        // AndVer must be present. Only the exact string "1" counts as success; anything else
        // raises -2.
        tempUseVer = appInfo["AndVer"];

        //정상버전.
        if ("1".Equals(tempUseVer))
        {
            if (PatchDoneEvent != null)
            {
                PatchDoneEvent();
            }
            loadTextProgress.text = "SUCCESS";
        }
        else
        {
            //버전오류.
            if (PatchFailEvent != null)
            {
                PatchFailEvent(-2);
            }
        }
    }
    #endregion

}
