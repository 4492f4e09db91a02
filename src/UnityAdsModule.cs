using UnityEngine;
using UnityEngine.Advertisements;

/*<summary>
 *  Unity Ad Manager
 *</summary>
 */
public class UnityAdsModule  {

    #region Definition
    
    public delegate void UnityAdsFinishedDelegate();

    #endregion

    #region Events

    public event UnityAdsFinishedDelegate UnityAdsFinished;

    #endregion

    bool isInitialize;

    #region Public Functions

    public void IntializeUnityAds()
    {
        string gameID = string.Empty;
#if UNITY_ANDROID
        gameID = "INSERT_ANDROID_UNITY_ADS_GAME_ID_HERE";
#elif UNITY_IPHONE
#else
#endif
        Advertisement.Initialize(gameID, false);
        _ShowOpt.resultCallback = OnAdsShowResultCallBack;
        isInitialize = true;
    }

    #endregion

    /* <summary>
     *   광고가 끝나거나 스킵되었을 경우에 UnityAdsFinished 이벤트를 호출한다.
     *</summary>
     */
    private void OnAdsShowResultCallBack(ShowResult result)
    {
        if (result == ShowResult.Skipped || result == ShowResult.Finished)
        {
            if (UnityAdsFinished != null)
                UnityAdsFinished();
        }
    }

    #region Private Function

    ShowOptions _ShowOpt = new ShowOptions();

    

    /* <summary>
     * 광고의 UI를 출력한다.
     *</summary>
     */
    public void ShowUnityAds()
    {
        if (isInitialize)
        {
            Advertisement.Show(null, _ShowOpt);
        }
    }

    #endregion
}
