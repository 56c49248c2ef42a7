/*
 * Requests a Google Mobile Ads banner at the top of the screen when StartShowingAds is called,
 * shows it once it has loaded, and reloads it after each failure until a failure limit is reached.
 * Loading and showing an interstitial follow the same pattern through RequestInterstitial and
 * ShowInterstitial. Both ad types build their request through createAdRequest.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsScript : MonoBehaviour
{
    public void StartShowingAds()
    {
        // Each call builds a new BannerView, subscribes the handlers to it and overwrites the
        // stored reference. The failure counter is not reset here, so a later call gets only the
        // retries left over.
        this.RequestBanner();
    }

    private BannerView bannerView;
    private InterstitialAd interstitial;
    /// <summary>
    /// Shared by every banner load attempt and never reset, so it counts failures over the
    /// component's whole lifetime.
    /// </summary>
    private int numberOfFailedAdLoadingAttempts = 0;
    /// <summary>
    /// With 5, the first load plus up to four retries happen before loading stops.
    /// </summary>
    private int numberOfTimesToTryLoadingAnAd = 5;

    private void RequestBanner()
    {
        string adUnitId = "INSERT_BANNER_AD_UNIT_ID_HERE";
        // Create a 320x50 banner at the top of the screen.
        if(Screen.width > 800)
            this.bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        else
        {
            // Screen.width is in pixels, so only screens 800 pixels wide or less take this
            // explicit size. Wider screens use AdSize.Banner.
            AdSize adSize = new AdSize(320, 50);
            this.bannerView = new BannerView(adUnitId, adSize, AdPosition.Top);
        }

        // Register for ad events.
        this.bannerView.AdLoaded += this.HandleAdLoaded;
        // Handlers are attached before LoadAd so that the load result event is not missed.
        this.bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
        this.bannerView.AdOpened += this.HandleAdOpened;
        this.bannerView.AdClosing += this.HandleAdClosing;
        this.bannerView.AdClosed += this.HandleAdClosed;
        this.bannerView.AdLeftApplication += this.HandleAdLeftApplication;
        // Load a banner ad.
        this.bannerView.LoadAd(this.createAdRequest());
    }
    
    private void RequestInterstitial()
    {
        string adUnitId = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE";
        
        // Create an interstitial.
        this.interstitial = new InterstitialAd(adUnitId);
        // Register for ad events.
        this.interstitial.AdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.AdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.AdOpened += this.HandleInterstitialOpened;
        this.interstitial.AdClosing += this.HandleInterstitialClosing;
        this.interstitial.AdClosed += this.HandleInterstitialClosed;
        this.interstitial.AdLeftApplication += this.HandleInterstitialLeftApplication;
        // Load an interstitial ad.
        this.interstitial.LoadAd(this.createAdRequest());
    }

    // Returns an ad request with custom ad targeting.
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice("TEST_DEVICE_ID_1")
                .AddTestDevice("TEST_DEVICE_ID_2")
                .AddTestDevice("TEST_DEVICE_ID_3") //Nexus 7
                .Build();
    }

    private void ShowInterstitial()
    {
        // interstitial stays null until RequestInterstitial has run, so that method must be called
        // first.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        // The banner is displayed only after a successful load, not when it is created.
        this.bannerView.Show();

        
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        numberOfFailedAdLoadingAttempts++;

        // Trace: the fifth failure makes the count 5, 5 < 5 is false, and no further request is
        // made.
        if (numberOfFailedAdLoadingAttempts < numberOfTimesToTryLoadingAnAd)
        {
            this.bannerView.LoadAd(this.createAdRequest());
        }
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
    }

    private void HandleAdClosing(object sender, System.EventArgs args)
    {
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
    }
    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
    }

    private void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
    }
    #endregion

}
