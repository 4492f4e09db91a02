using UnityEngine;
using GoogleMobileAds.Api;

/*<summary>
 *  Admob Ad Manager
 *</summary>
 */
public class AdmobManager {

    #region Public Fucntions

    public InterstitialAd interstitial;
    public BannerView bannerView;
    #endregion

    #region MonoBehaviour Functions

    private AdRequest requestInterstitial;

    private AdRequest requestBanner;
    #endregion

    bool mInitInterstitial = false;


    /* <summary>
     *   앱 시작 시에 인터스티셜 광고의 초기화를 하고 로드를 한다. 
     *</summary>
     */
    public void InitializeInterstitial()
    {
        string idInter = string.Empty;
        #if UNITY_ANDROID
        idInter = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE";
        #elif UNITY_IPHONE
        idInter = "INSERT_IOS_INTERSTITIAL_AD_UNIT_ID_HERE";
        #else
        idInter = "unexpected_platform";
        #endif
        interstitial = new InterstitialAd(idInter);
        requestInterstitial = new AdRequest.Builder().Build();
        interstitial.LoadAd(requestInterstitial);
    }

    public void RequestBanner(AdSize adSize, AdPosition adPos)
    {
        string idBanner = string.Empty;
        #if UNITY_ANDROID
        idBanner = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";
        #elif UNITY_IPHONE
        idBanner = "INSERT_IOS_BANNER_AD_UNIT_ID_HERE";
        #else
        idBanner = "unexpected_platform";
        #endif
        bannerView = new BannerView(idBanner, adSize, adPos);
        requestBanner = new AdRequest.Builder().Build();
        bannerView.LoadAd(requestBanner);
    }

    public void RequestCustomBanner(int x, int y, AdSize adSize, AdPosition adPos)
    {
        RequestBanner(new AdSize(x, y), adPos);
    }

    /* <summary>
     *   배너를 Show/Hide 한다.
     *</summary>
     */
    public void ShowBannerView(bool isShow)
    {
        if (isShow)
        {
            bannerView.Show();
        }
        else
        {
            bannerView.Hide();
        }
    }

	/* <summary>
     *   인터스티셜 UI를 출력한다.
     *</summary>
     */
    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
    public void CleanBanners()
    {
        bannerView.Destroy();
    }

    public void CleanInterstitials()
    {
        interstitial.Destroy();
    }

    private void RequestBanner()
    {
    }

}
