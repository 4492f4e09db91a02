// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api) and Unity Ads (UnityEngine.Advertisements): no ad network.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public AdSize(int width, int height) { }
    }

    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class InterstitialAd
    {
        bool mLoaded;
        public event EventHandler<EventArgs> OnAdLoaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            // Loading never fails here, unlike the Google plugin, which may not get an ad.
            UnityEngine.Runtime.RunLater(() =>
            {
                mLoaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() { return mLoaded; }
        public void Show() { mLoaded = false; }
        public void Destroy() { mLoaded = false; }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) { }
        public void Show() { }
        public void Hide() { }
        public void Destroy() { }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode) { }

        public static void Show(string zoneId, ShowOptions options)
        {
            // Every Show reports Finished here; Unity Ads can also report Skipped or Failed.
            if (options != null && options.resultCallback != null) Runtime.RunLater(() => options.resultCallback(ShowResult.Finished));
        }
    }
}
