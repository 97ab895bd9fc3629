/*
 * Declares the internal contract for reading a loaded custom native template ad. Assets are looked
 * up by string key, either as text or as raw image bytes, and GetAvailableAssetNames lists the
 * keys present. GetTemplateId identifies the template, PerformClick reports a click on a named
 * asset, and RecordImpression reports that the ad was shown.
 */
namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    using GoogleMobileAds.Api;

    internal interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the image url by asset key.
        /// </summary>
        /// <returns>The byte[] of the image.</returns>
        /// <param name="key">Key for the image.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets all of the available asset names.
        /// </summary>
        /// <returns>The asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text for the specified asset key.
        /// </summary>
        /// <returns>The text for the key.</returns>
        /// <param name="key">The key to get the associated text</param>
        string GetText(string key);

        /// <summary>
        /// Gets the template id.
        /// </summary>
        /// <returns>The template id.</returns>
        string GetTemplateId();

        /// <summary>
        /// Performs a click on the specified assetName.
        /// </summary>
        /// <param name="assetName">The assetName.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression for the ad.
        /// Should be called after the the ad has been displayed to the user.
        /// </summary>
        void RecordImpression();
    }
}
