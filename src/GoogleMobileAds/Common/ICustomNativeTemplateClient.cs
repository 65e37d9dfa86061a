using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    using Api;

    /// <summary>
    /// Interface for custom native template ad client.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the template ID for the ad.
        /// </summary>
        ///
        /// <returns>
        /// Returns the template ID for the ad.
        /// </returns>
        string GetTemplateId();

        /// <summary>
        /// Returns the image byte array for the given key.
        /// </summary>
        ///
        /// <returns>
        /// Returns the image byte array for the given key.
        /// </returns>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns the list of asset keys available.
        /// </summary>
        ///
        /// <returns>
        /// Returns the list of asset keys available.
        /// </returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Returns the text for the given key.
        /// </summary>
        ///
        /// <returns>
        /// Returns the text for the given key.
        /// </returns>
        string GetText(string key);

        /// <summary>
        /// Performs click on a given asset.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression event.
        /// </summary>
        void RecordImpression();
    }
}
