/*
 * Declares the internal contract for a client that loads ads through an ad loader: one request
 * method, plus one event for failure and one carrying a loaded custom native template ad.
 */
namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    internal interface IAdLoaderClient
    {
        /// <summary>
        /// Called when an ad fails to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        
        /// <summary>
        /// Called when a custom native ad template has loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Makes an ad request.
        /// </summary>
        /// <param name="request">Request.</param>
        void LoadAd(AdRequest request);
    }
}
