namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Specifies the type of a native ad.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The ad should use a custom native ad template. This may include Enhanced
        /// Dynamic Format (EDF) or AdMob-hosted Native Express templates.
        /// </summary>
        CustomTemplate
    }
}
