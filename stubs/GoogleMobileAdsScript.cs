// Stand-in for the Google Mobile Ads script (not its code): a banner, and an interstitial that is
// loaded once requested and shown once; each step is logged.
using UnityEngine;

public static class GoogleMobileAdsScript
{
    public class BannerView
    {
        public void Show() => Engine.Log("banner shown");
    }

    public class InterstitialAd
    {
        internal bool loaded = true;

        public bool IsLoaded() => loaded;
    }

    public static BannerView bannerView;
    public static InterstitialAd interstitial;

    public static void RequestBanner()
    {
        bannerView = new BannerView();
        Engine.Log("banner requested");
    }

    public static void RequestInterstitial()
    {
        interstitial = new InterstitialAd();
        Engine.Log("interstitial requested");
    }

    public static void ShowInterstitial()
    {
        if (interstitial.loaded) Engine.Log("interstitial shown");
        interstitial.loaded = false;
    }
}
