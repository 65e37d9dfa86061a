using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for the AdLoader client to receive ads.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Called when an ad failed to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Called when an ad is loaded for when using native custom template builder.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Starts loading an ad.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
