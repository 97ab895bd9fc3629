namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Client-implemented interface for performing custom in app purchase handling
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Perform custom eligibility checks, n button grant, etc.
        /// </summary>
        /// <remarks>
        /// Clients must call back to <see cref="ICustomInAppPurchase.RecordResolution" />
        /// to report the result of this action.  The purchase will not be returned to
        /// the user until this has been called.
        /// </remarks>
        /// <param name="purchase">Purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
