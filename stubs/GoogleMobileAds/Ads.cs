/*
 * Stand-in for the mobile ads SDK (GoogleMobileAds.Api), beside the plugin's own enums and
 * interfaces in src/GoogleMobileAds. No ad network is reached: a load succeeds at once with a
 * blank placeholder ad and raises OnAdLoaded; Show prints which ad unit it showed and raises
 * OnAdOpening then OnAdClosed; an interstitial shows once for each load; Destroy unloads.
 * Not the SDK's code.
 */
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine($"mobile ads initialised for {appId}");
    }

    public class AdSize
    {
        readonly string name;
        AdSize(string name) => this.name = name;
        public static AdSize Banner => new AdSize("Banner");
        public static AdSize SmartBanner => new AdSize("SmartBanner");
        public override string ToString() => name;
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";
        readonly List<string> targeting = new List<string>();

        public override string ToString() => targeting.Count == 0 ? "" : " for " + string.Join(", ", targeting);

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            Builder Add(string item)
            {
                request.targeting.Add(item);
                return this;
            }

            public Builder AddTestDevice(string deviceId) => Add("test device " + deviceId);
            public Builder AddKeyword(string keyword) => Add("keyword " + keyword);
            public Builder SetGender(Gender gender) => Add("gender " + gender);
            public Builder SetBirthday(DateTime birthday) => Add("birthday " + birthday.ToString("yyyy-MM-dd"));
            public Builder TagForChildDirectedTreatment(bool childDirected) => Add("child-directed " + childDirected);
            public Builder AddExtra(string key, string value) => Add(key + "=" + value);
            public AdRequest Build() => request;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    /// <summary>What a banner and an interstitial share: a placeholder ad that loads at once.</summary>
    public abstract class PlaceholderAd
    {
        readonly string description;
        readonly bool showsOncePerLoad;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        protected PlaceholderAd(string description, bool showsOncePerLoad)
        {
            this.description = description;
            this.showsOncePerLoad = showsOncePerLoad;
        }

        /// <summary>
        /// Loading succeeds at once and raises OnAdLoaded before LoadAd returns, so
        /// OnAdFailedToLoad never fires; the real SDK loads over the network and raises OnAdLoaded
        /// or OnAdFailedToLoad later.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Console.WriteLine($"{description} loaded{request}");
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            if (!loaded) return;
            loaded = !showsOncePerLoad;
            Console.WriteLine($"{description} shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
            Console.WriteLine($"{description} destroyed");
        }

        protected bool Loaded => loaded;
    }

    public class BannerView : PlaceholderAd
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base($"banner {adUnitId} ({adSize}, {position})", false)
        {
        }
    }

    public class InterstitialAd : PlaceholderAd
    {
        public InterstitialAd(string adUnitId) : base($"interstitial {adUnitId}", true)
        {
        }

        public bool IsLoaded() => Loaded;
    }
}
