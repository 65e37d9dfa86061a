using GoogleMobileAds.Api;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    public static AdsManager Instance;

    BannerView bannerView;
    InterstitialAd interstitial;


    private string appId;
    private string bannerId;
    private string interstId;

    public List<AdInfo> customAdList;
    private bool isUnityAdShown;
    public GameObject customAds;

    private string android_app_id = "YOUR_ANDROID_ADMOB_APP_ID";
    private string android_banner_id = "YOUR_ANDROID_ADMOB_BANNER_ID";
    private string android_interst_id = "YOUR_ANDROID_ADMOB_INTERSTITIAL_ID";

    private string ios_app_id = "YOUR_IOS_ADMOB_APP_ID";
    private string ios_banner_id = "YOUR_IOS_ADMOB_BANNER_ID";
    private string ios_interst_id = "YOUR_IOS_ADMOB_INTERSTITIAL_ID";
    public int showAt = 3;

    public void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        initlizeGoogleAd();
    }

    public void initlizeGoogleAd()
    {

        appId = android_app_id;

        // Initialize SDK with app ID
        MobileAds.Initialize(appId);

        RequestBanner();
        RequestInterstitial();
    }

    public void RequestBanner()
    {
        bannerId = android_banner_id;
    

       
        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Top);

        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleOnAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.OnAdOpening += HandleOnAdOpened;
        // Called when the user returned from the app after an ad click.
        bannerView.OnAdClosed += HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

    private void RequestInterstitial()
    {
       
        interstId = android_interst_id;
       

        // Create an interstitial.
        interstitial = new InterstitialAd(interstId);
        // Each interstitial shows once, so the next one is requested when it closes.
        interstitial.OnAdClosed += (sender, args) => RequestInterstitial();

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    public void showAds()
    {
        if (UIManager_new.adCount == 1)
        {
            showCustomAds();
        }
        else if (UIManager_new.adCount == 2)
        {
            showCustomAds();
        }
        else if (UIManager_new.adCount == 3)
        {
            showAdMobIntersititalAds();
        }
        else if (UIManager_new.adCount == 4)
        {
            showAdMobIntersititalAds();
        }
        else if (UIManager_new.adCount == 5)
        {
            showUnityVideoAds();
            UIManager_new.adCount = 0;
        }
        else
        {
            showCustomAds();
        }
    }

    public void showAdMobIntersititalAds()
    {
        if(interstitial == null)
        {
            return;
        }
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public void showUnityVideoAds()
    {
        if (Advertisement.IsReady())
        {
            isUnityAdShown = true;
            Advertisement.Show();
        }
    }


    public void showCustomAds()
    {
        isUnityAdShown = false;
        int randomIndex = UnityEngine.Random.Range(0, customAdList.Count);
        customAds.GetComponent<CustomAds>().setAd(customAdList[randomIndex]);
        customAds.SetActive(true);

    }

    #region Banner callback handlers

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

   

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeavingApplication event received");
    }

    

    #endregion


}
