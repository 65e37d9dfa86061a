using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface containing properties and methods corresponding to the MobileAds class.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Initialize the MobileAds instance.
        void Initialize(string appId);

        // Set the global application volume.
        void SetApplicationVolume(float volume);

        // Mute all Application audio.
        void SetApplicationMuted(bool muted);

        // Set whether or not the Ads are paused on background. 
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
