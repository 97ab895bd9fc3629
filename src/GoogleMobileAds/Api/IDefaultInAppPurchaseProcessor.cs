/*
 * Declares what a client supplies for default purchase handling: an Android public key, a check of
 * whether a given SKU is a valid purchase, and a callback that receives each completed purchase.
 * Validity rules belong wholly to the implementer, and the property only needs a getter.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Client-implemented interface for performing default in app purchase processing
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Gets the android public key.
        /// </summary>
        /// <value>The android public key.</value>
        string AndroidPublicKey
        {
            get;
        }

        /// <summary>
        /// Processes the completed in app purchase.
        /// </summary>
        /// <remarks>
        /// Perform any checks or grants
        /// </remarks>
        /// <param name="result">Result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines whether the is valid purchase the specified sku is valid.
        /// </summary>
        /// <returns><c>true</c> if is valid purchase the specified sku; otherwise, <c>false</c>.</returns>
        /// <param name="sku">SKU.</param>
        bool IsValidPurchase(string sku);
    }
}
