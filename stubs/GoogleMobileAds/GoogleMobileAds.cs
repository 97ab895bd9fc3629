// Stand-in for the AdMob plug-in (GoogleMobileAds.Api): the ad service is not rebuilt. Ads are
// requested, but none ever loads: IsLoaded stays false, so Show is never reached.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize { }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { }
        public bool IsLoaded() => false;
        public void Show() { }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public void LoadAd(AdRequest request, string adUnitId) { }
        public bool IsLoaded() => false;
        public void Show() { }
    }
}
