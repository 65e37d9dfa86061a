/*
 * Runs the ads for the scene from one component. Start publishes itself as Instance, builds a top
 * smart banner and loads and shows it, starts loading an AdMob interstitial and initializes Unity
 * Ads. The interstitial event handlers only log, except the close handler, which loads the next
 * interstitial so that ShowInterstitial normally finds a fresh ad. A Unity video ad is shown only
 * when the Unity Ads SDK reports one ready.
 */
using UnityEngine;
using GoogleMobileAds;
using System;
using UnityEngine.Monetization;
using UnityEngine.Advertisements;

using GoogleMobileAds.Api;


public class AdManager : MonoBehaviour
{
    private string BannerId;
    /// <summary>
    /// Static so that the static RemoveBanner can reach it; it is assigned only in Start, so
    /// RemoveBanner needs Start to have run first.
    /// </summary>
    static BannerView bannerView;
    InterstitialAd interstitial;
    public string unityAdId = "YOUR_UNITY_GAME_ID";

    public static AdManager Instance { get; set; }

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        unityAdId = "YOUR_UNITY_GAME_ID"; 
       BannerId = "YOUR_ADMOB_BANNER_ID";
        // The banner has to exist before ShowBanner is called, because ShowBanner loads into and
        // shows this instance.
        bannerView = new BannerView(BannerId, AdSize.SmartBanner, AdPosition.Top);
        ShowBanner();
        RequestInterstitial();
        Advertisement.Initialize(unityAdId);

    }

    public void ShowBanner()
    {
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        bannerView.Show();



    }

    public static void RemoveBanner()
    {

        bannerView.Destroy();

    }


    /// <summary>
    /// Does nothing when no Unity ad is ready; there is no retry or queueing.
    /// </summary>
    public void unitydAdShow()
    {


        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }

    }
    public void RequestInterstitial()
    {
        string interstitialAdUnitId = "YOUR_ADMOB_INTERSTITIAL_ID";
 


        // Clean up the old ad before loading a new one.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        // Create an interstitial.
        interstitial = new InterstitialAd(interstitialAdUnitId);

        // Register for ad events.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        interstitial.LoadAd(CreateAdRequest());
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
        // Each InterstitialAd object shows once, so closing it immediately starts loading a
        // replacement.
        RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }

    // Returns an ad request with custom ad targeting.
    private AdRequest CreateAdRequest()
    {
        // The targeting and test-device settings apply only to interstitials; the banner in
        // ShowBanner uses a plain request.
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }


    public void ShowInterstitial()
    {
        // When the ad is still loading or has failed, RequestInterstitial destroys the pending ad
        // and restarts the load instead of waiting for it.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet");
            RequestInterstitial();
        }

    }
  
   






}
