/*
 * Declares the completed-purchase handle given to
 * IDefaultInAppPurchaseProcessor.ProcessCompletedInAppPurchase, exposing only the product
 * identifier and the call that closes the purchase.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for clients to finish the in app purchase.
    /// </summary>
    /// <remarks>
    /// Clients must call this method after validating the purchase.
    /// </remarks>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product identifier.
        /// </summary>
        string ProductId {
            get;
        }

        /// <summary>
        /// Finishs the purchase.
        /// </summary>
        void FinishPurchase();
    }
}
