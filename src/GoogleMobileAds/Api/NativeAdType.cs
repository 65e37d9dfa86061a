namespace GoogleMobileAds.Api
{

    /// <summary>
    /// Enum identifying the native ad type.
    /// </summary>
    public enum NativeAdType
    {
        // Native template ad format.
        CustomTemplate
    };
}
