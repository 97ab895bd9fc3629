namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Resolution type for completed purchases.
    /// </summary>
    /// <remarks>
    /// <see cref="Success" /> authorizes the 'buy' button to return
    /// the method to the client,  allowing them to call FinishPurchase()
    /// <see cref="Failure" />, <see cref="Cancelled" />, and
    /// <see cref="InvalidProduct" /> return the 'buy' button to black.
    /// </remarks>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The in app purchase has failed.
        /// </summary>
        Failure,

        /// <summary>
        /// The in app purchase was a success.
        /// </summary>
        Success,

        /// <summary>
        /// The in app purchase was cancelled.
        /// </summary>
        Cancelled,

        /// <summary>
        /// The item is not a valid in app purchase.
        /// </summary>
        InvalidProduct
    }
}
