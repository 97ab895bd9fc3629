/*
 * Declares the internal contract a platform-specific banner client fulfils for the Google Mobile
 * Ads plugin. Its members cover creating the view, placed either by a preset AdPosition or by x
 * and y in dp, loading an AdRequest into it, showing or hiding it, and destroying it. The
 * interface itself enforces no order between these calls. Its five events split into load outcomes
 * (loaded or failed with AdFailedToLoadEventArgs) and click outcomes (opening, closed, leaving the
 * application), all raised through the standard EventHandler pattern.
 */
namespace GoogleMobileAds.Common
{
    using System;

    using GoogleMobileAds.Api;

    /// <summary>
    /// Because it is internal, only code in the same assembly can name or implement it.
    /// </summary>
    internal interface IBannerClient
    {
        /// <summary>
        /// Called when an ad request has successfully loaded.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Called when an ad request failed to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Called when an ad is clicked.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Called when the user is about to return to the app after an ad click.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Called when the ad click caused the user to leave the application.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Creates a banner view which will load ads and animate itself on the screen.
        /// </summary>
        /// <remarks>
        /// The banner view is positioned relative to the safe area, except for BOTTOM and TOP
        /// adaptive banners, which will be positioned relative to the screen.
        /// </remarks>
        /// <param name='adUnitId'>
        /// Ad unit ID.
        /// </param>
        /// <param name='adSize'>
        /// The size for the banner ad.
        /// </param>
        /// <param name='position'>
        /// The position on the screen.
        /// </param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Creates a banner view which will load ads and animate itself on the screen.
        /// </summary>
        /// <remarks>
        /// The banner view is positioned relative to the safe area, except for BOTTOM and TOP
        /// adaptive banners, which will be positioned relative to the screen.
        /// </remarks>
        /// <param name='adUnitId'>
        /// Ad unit ID.
        /// </param>
        /// <param name='adSize'>
        /// The size for the banner ad.
        /// </param>
        /// <param name='x'>
        /// The x on-screen position (in density-independent pixels, or dp) where the ad
        /// should be positioned.
        /// </param>
        /// <param name='y'>
        /// The y on-screen position (in density-independent pixels, or dp) where the ad
        /// should be positioned.
        /// </param>
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        /// <summary>
        /// Starts loading a banner ad.
        /// </summary>
        /// <param name='request'>
        /// Request.
        /// </param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Show the banner view.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hide the banner view.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view.
        /// </summary>
        void DestroyBannerView();
    }
}
