/*
 * Keeps one ad manager across scene loads, reachable through myAdmobInstance; it loads an
 * interstitial and a rewarded video at start, shows each only once it has loaded, and then
 * requests the next.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class adMobManager : MonoBehaviour
{
    public static adMobManager myAdmobInstance;

    public string interstitialID;
    public string rewardVideoID;

    InterstitialAd interstitial;
    RewardBasedVideoAd rewardVideo;

    void Awake()
    {
        // The count includes this copy, so more than one means another manager exists and this
        // copy removes itself.
        if (FindObjectsOfType<adMobManager>().Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        myAdmobInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // The rewarded video is the plug-in's shared instance and is reloaded in place.
        rewardVideo = RewardBasedVideoAd.Instance;
        RequestInterAd();
        RequestRewardAd();
    }

    void RequestInterAd()
    {
        interstitial = new InterstitialAd(interstitialID);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    void RequestRewardAd()
    {
        rewardVideo.LoadAd(new AdRequest.Builder().Build(), rewardVideoID);
    }

    // An interstitial is shown once, so a new one is loaded after it.
    public void ShowInterAd()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterAd();
        }
    }

    public void ShowRewardAd()
    {
        if (rewardVideo.IsLoaded())
        {
            rewardVideo.Show();
            RequestRewardAd();
        }
    }
}
