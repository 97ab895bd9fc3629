/*
 * Declares the internal contract for a client that shows a Native Express ad view. It matches the
 * banner client in shape: the same five lifecycle events, two create overloads taking an ad unit
 * ID and AdSize plus either a preset AdPosition or x and y coordinates, a LoadAd taking an
 * AdRequest, and show, hide and destroy calls.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Nothing here ties LoadAd to an earlier create call; what happens if LoadAd comes first is up
    /// to the implementation.
    /// </summary>
    internal interface INativeExpressAdClient
    {

        /// <summary>
        /// Called when an ad request has successfully loaded.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Called when Native Express Ad view fails to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Called when an ad receives a click event.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Called when the native ad express closes.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Called when the ad click caused the user to leave the application.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Creates the native ad express view.
        /// </summary>
        void CreateNativeExpressAdView(
            string adUnitId,
            AdSize adSize,
            AdPosition position);

        /// <summary>
        /// Creates native ad express view at the specified position.
        /// </summary>
        void CreateNativeExpressAdView(
            string adUnitId,
            AdSize adSize,
            int x,
            int y);

        /// <summary>
        /// Loads an ad with an ad request.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the native ad express view.
        /// </summary>
        void ShowNativeExpressAdView();

        /// <summary>
        /// Hides the native ad express view.
        /// </summary>
        void HideNativeExpressAdView();

        /// <summary>
        /// Destroys the native ad express view.
        /// </summary>
        void DestroyNativeExpressAdView();
    }
}
