/*
 * Declares the handle passed to ICustomInAppPurchaseProcessor.ProcessInAppPurchase: the product
 * identifier to check and one method that takes a PurchaseResolutionType value as the outcome.
 * Each purchase gets one such handle, and its RecordResolution is the only way to report back.
 */
namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    /// <summary>
    /// Provides a statement of intent for the client SDK to handle a purchase
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product identifier.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId {
            get;
        }

        /// <summary>
        /// Records a custom purchase handler's resolution.
        /// </summary>
        /// <remarks>
        /// Must be called for all customized in app purchases.  Allows the SDK
        /// continue with its callback, and lock/unlock messaging to the purchase button
        /// </remarks>
        /// <param name="resolution">Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
