// Stand-in for the AdMob plug-in (GoogleMobileAds.Api): the ad service is not rebuilt. Requests are
// made and counted, but no ad ever loads: IsLoaded stays false and every load reports a failure.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public int Width { get; }
        public int Height { get; }
        public AdSize(int width, int height) { Width = width; Height = height; }
        public static readonly AdSize Banner = new AdSize(320, 50);
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        public readonly string adUnitId;
        public int requests;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request)
        {
            requests++;
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill: the ad stand-in has no ads" });
        }
        public bool IsLoaded() => false;
        public void Show() { }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public int requests;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public void LoadAd(AdRequest request, string adUnitId)
        {
            requests++;
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill: the ad stand-in has no ads" });
        }
        public bool IsLoaded() => false;
        public void Show() { }
    }
}
