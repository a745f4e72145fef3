// Stand-in for the Google Mobile Ads SDK (not the SDK itself): a plain ad service with no network.
// A load completes on a later frame: loaded while Application.internetReachability says the
// device is online, else OnAdFailedToLoad. Showing an ad raises what watching it would.
using System;
using UniRx;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    static class AdService
    {
        // Completes a load on a later frame of the game clock.
        internal static void load(string kind, Func<bool> wanted, Action loaded, Action<AdFailedToLoadEventArgs> failed)
        {
            Observable.Timer(TimeSpan.Zero).Subscribe(_ =>
            {
                if (!wanted()) return;
                if (Application.internetReachability != NetworkReachability.NotReachable) loaded();
                else
                {
                    Debug.Log("[ad] " + kind + " failed to load: offline");
                    failed(new AdFailedToLoadEventArgs { Message = "Network Error" });
                }
            });
        }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) { }
        public void Show() { Console.Out.WriteLine("[ad] banner shown"); }
        public void Hide() { Console.Out.WriteLine("[ad] banner hidden"); }
    }

    public class InterstitialAd
    {
        bool loaded, destroyed;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            AdService.load("interstitial", () => !destroyed, () => loaded = true, e => { if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, e); });
        }

        public bool IsLoaded() { return loaded && !destroyed; }

        /// <summary> Set by a test's own call: the player taps the ad and leaves the app while it shows. </summary>
        public static bool leaveOnShow;

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            Console.Out.WriteLine("[ad] interstitial watched");
            if (leaveOnShow && OnAdLeavingApplication != null) OnAdLeavingApplication(this, EventArgs.Empty);
            // A destroyed ad raises nothing more.
            if (!destroyed && OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy() { destroyed = true; loaded = false; }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        bool loaded;
        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }
        internal static void reset() { instance = null; }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            var self = this;
            AdService.load("rewarded video", () => instance == self, () => loaded = true, e => { if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, e); });
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.Out.WriteLine("[ad] rewarded video watched");
            if (OnAdRewarded != null) OnAdRewarded(this, EventArgs.Empty);
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
