// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), an ad service. No ad is fetched: an ad
// loads when Application.internetReachability is reachable and fails to load otherwise. A shown ad
// closes only when the viewer closes it, through the ViewerCloses calls a host or test makes.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    using UnityEngine;

    public static class MobileAds
    {
        public static void Initialize(string appId) => Debug.Log("MobileAds: initialized");
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    static class Network
    {
        public static bool Reachable => Application.internetReachability != NetworkReachability.NotReachable;
        public static AdFailedToLoadEventArgs NoFill => new AdFailedToLoadEventArgs { Message = "Network Error" };
    }

    public class BannerView
    {
        /// <summary>The banners on screen: loaded and not destroyed.</summary>
        public static readonly List<BannerView> Showing = new List<BannerView>();

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request)
        {
            if (!Network.Reachable) { OnAdFailedToLoad?.Invoke(this, Network.NoFill); return; }
            if (!Showing.Contains(this)) Showing.Add(this);
            Debug.Log("BannerView: shown");
        }

        public void Destroy()
        {
            if (Showing.Remove(this)) Debug.Log("BannerView: removed");
        }
    }

    public class InterstitialAd
    {
        /// <summary>The interstitial on screen, if any.</summary>
        public static InterstitialAd Showing { get; private set; }

        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            loaded = Network.Reachable;
            if (!loaded) OnAdFailedToLoad?.Invoke(this, Network.NoFill);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Showing = this;
            Debug.Log("InterstitialAd: shown");
        }

        /// <summary>Host or test call: the viewer closes the ad on screen.</summary>
        public void ViewerCloses()
        {
            if (Showing != this) return;
            Showing = null;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
            if (Showing == this) Showing = null;
        }
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        bool loaded, showing;

        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public bool IsShowing => showing;

        public bool IsLoaded() => loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = Network.Reachable;
            if (!loaded) OnAdFailedToLoad?.Invoke(this, Network.NoFill);
        }

        public void Show()
        {
            if (!loaded || showing) return;
            loaded = false;
            showing = true;
            Debug.Log("RewardBasedVideoAd: shown");
            OnAdStarted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Host or test call: the viewer closes the video, after watching it to the end or not.</summary>
        public void ViewerCloses(bool watchedToEnd)
        {
            if (!showing) return;
            showing = false;
            if (watchedToEnd) OnAdRewarded?.Invoke(this, new Reward { Type = "star", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
