namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines types of native ads that are able to be requested.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// This is the only value, so only custom-template native ads are requested.
        /// </summary>
        CustomTemplate
    }
}
