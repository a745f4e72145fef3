/*
 * Owns the app's AdMob banner, interstitial and reward-video ads and keeps each one loaded. Start
 * initializes the SDK, requests a bottom smart banner and an interstitial, attaches handlers to
 * the shared reward-video instance and then requests the first video. Closing an interstitial or a
 * video requests a replacement, and a failed load retries every 30 seconds until the device
 * reports a network. Callers show ads through the show methods and learn of completed views
 * through OnVideoRewarded and OnInterRewarded.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using DG.Tweening;
using TMPro;

using GoogleMobileAds.Api;

public class AdMgr : SingletonMonoBehaviour<AdMgr>
{
    private string Admob_AND_AppID = "YOUR_ADMOB_ANDROID_APP_ID";
    private string Admob_iOS_AppID = "YOUR_ADMOB_IOS_APP_ID";
    private string Admob_AND_Banner = "YOUR_ADMOB_ANDROID_BANNER_UNIT_ID";
    private string Admob_AND_Interstitial = "YOUR_ADMOB_ANDROID_INTERSTITIAL_UNIT_ID";
    private string Admob_AND_Video = "YOUR_ADMOB_ANDROID_VIDEO_UNIT_ID";
    private string Admob_iOS_Banner = "YOUR_ADMOB_IOS_BANNER_UNIT_ID";
    private string Admob_iOS_Interstitial = "YOUR_ADMOB_IOS_INTERSTITIAL_UNIT_ID";
    private string Admob_iOS_Video = "YOUR_ADMOB_IOS_VIDEO_UNIT_ID";

    private BannerView bannerView;
    private InterstitialAd interstitialAd;
    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Pushed only by the ad callbacks and exposed as the IObservable properties below, so outside
    /// code can subscribe but cannot emit.
    /// </summary>
    private Subject<Unit> videoRewardedSbj = new Subject<Unit>();
    private Subject<Unit> interRewardedSbj = new Subject<Unit>();

    public IObservable<Unit> OnVideoRewarded
    {
        get { return videoRewardedSbj; }
    }

    public IObservable<Unit> OnInterRewarded
    {
        get { return interRewardedSbj; }
    }


    /// <summary>
    /// Reads the reward-video reference that Start assigns, so it needs Start to have run first.
    /// </summary>
    public bool VideoAdIsReady
    {
        get { return rewardBasedVideo.IsLoaded(); }
    }

    public bool InterAdIsReady
    {
        get { return (interstitialAd != null && interstitialAd.IsLoaded()); }
    }


    void Start()
    {
        MobileAds.Initialize(Admob_AND_AppID);
        AdmobRequestBanner();
        AdmobRequestInterstitial();

        //動画広告
        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;

        // Requested only after the handlers are attached, so a failure on this first load already
        // reaches the 30-second retry.
        AdmobRequestVideo();
    }



    private void initAdmobVideo()
    {

    }

    public void showAdmobVideo()
    {
        if (rewardBasedVideo.IsLoaded()) // 広告の読み込みに成功
        {
            rewardBasedVideo.Show();
        }
    }

    private void AdmobRequestVideo()
    {
        Debug.Log("AdmobRequestVideo");

        this.rewardBasedVideo.LoadAd(tCreateAdmobAdRequest(), Admob_AND_Video);


    }

    /// <summary>
    /// Waits 30 seconds before retrying; with no network by then, it waits another 30 seconds.
    /// </summary>
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Each failure schedules one timer, and while the network stays unreachable the method
        // reschedules itself; a device that is offline for 70 s after a failure retries at about
        // 90 s.
        Observable.Timer(TimeSpan.FromSeconds(30)).Subscribe(_ =>
        {
            if (tCheckInternet())
            {
                AdmobRequestVideo();
            }
            else
            {
                HandleRewardBasedVideoFailedToLoad(sender, args);
            }
        });
    }

    /// <summary>
    /// Emits one OnVideoRewarded event per reward the SDK reports; granting the reward is left to
    /// subscribers.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, System.EventArgs args)
    {
        //報酬を得てください
        videoRewardedSbj.OnNext(Unit.Default);
    }

    /// <summary>
    /// Requesting here keeps a video loading for the next showAdmobVideo call, which does nothing
    /// while none is loaded.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        //新しいビデオ広告をリクエスト
        AdmobRequestVideo();
    }

    public void showAdmobBanner(bool isActive)
    {
        if (bannerView == null) //初期化ミスってたら何もしない
        {
            return;
        }

        if (isActive)
        {
            bannerView.Show();
        }
        else
        {
            bannerView.Hide();
        }
    }

    private void AdmobRequestBanner()
    {
        Debug.Log("AdmobRequestBanner");

        // Places a new banner at the bottom of the screen; this private method is called only from
        // Start.
        bannerView = new BannerView(Admob_AND_Banner, AdSize.SmartBanner, AdPosition.Bottom);

        bannerView.LoadAd(tCreateAdmobAdRequest());

    }

    public void showAdmobInterstitial()
    {
        if (interstitialAd != null && interstitialAd.IsLoaded())
        {
            interstitialAd.Show();
        }
    }

    public void AdmobRequestInterstitial()
    {
        Debug.Log("AdmobRequestInterstitial");

        // A new ad object is made for each request because the close and failure handlers destroy
        // the previous one; handlers are attached before LoadAd so a load failure is not missed.
        interstitialAd = new InterstitialAd(Admob_AND_Interstitial);

        interstitialAd.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        interstitialAd.OnAdClosed += this.HandleInterstitialClosed;
        interstitialAd.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

        interstitialAd.LoadAd(tCreateAdmobAdRequest());

    }

    private void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        if (interstitialAd != null)
        {
            interstitialAd.Destroy();
        }
        AdmobRequestInterstitial();

        // Sent after the replacement request, so each closed interstitial yields one
        // OnInterRewarded event.
        interRewardedSbj.OnNext(Unit.Default);

    }

    private void HandleInterstitialFailedToLoad(object sender, System.EventArgs args)
    {
        // Same 30-second wait-and-recheck loop as the video path, but the failed ad is destroyed
        // first.
        if (interstitialAd != null)
        {
            interstitialAd.Destroy();
        }

        Observable.Timer(TimeSpan.FromSeconds(30)).Subscribe(_ =>
        {
            if (tCheckInternet())
            {
                AdmobRequestInterstitial();
            }
            else
            {
                HandleInterstitialFailedToLoad(sender, args);
            }
        });
    }

    /// <summary>
    /// The ad is still showing here, so it is kept: HandleInterstitialClosed destroys it and
    /// requests the next one when it closes.
    /// </summary>
    private void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
    }

    /// <summary>
    /// Builds a fresh request on every call, with two test devices registered, and all three ad
    /// formats share it.
    /// </summary>
    private AdRequest tCreateAdmobAdRequest()
    {
        return new AdRequest.Builder().
            AddTestDevice("YOUR_TEST_DEVICE_ID_1").
            AddTestDevice("YOUR_TEST_DEVICE_ID_2").
            Build();
    }

    private bool tCheckInternet()
    {
        // Starts false so any reachability value not listed below counts as offline; carrier data
        // and local network both count as online.
        bool isNet = false;

        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                {
                    isNet = false;
                    break;
                }
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                {
                    isNet = true;
                    break;
                }
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                {
                    isNet = true;
                    break;
                }
        }

        return isNet;
    }
}
