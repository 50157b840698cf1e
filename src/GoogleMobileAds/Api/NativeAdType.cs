namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The only member is explicitly 0, which is also the enum's default.
        /// </summary>
        CustomTemplate = 0,
    }
}
