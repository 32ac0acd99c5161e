// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad service runs here. LoadAd fills at
// once unless the ad unit id is empty; showing an ad prints one line of what the player would see.
using System;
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
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public enum AdSize { SmartBanner }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    /// <summary>What the three kinds of ad share: loading, and the events around showing.</summary>
    public class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected string adUnitId;
        private bool loaded;

        public bool IsLoaded() { return loaded; }

        protected void Load()
        {
            loaded = !string.IsNullOrEmpty(adUnitId);
            if (loaded)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill: empty ad unit id" });
        }

        protected void Open(string seen)
        {
            Debug.Log("[ad] " + seen);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }

        protected void Close()
        {
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A loaded banner is on screen until hidden.</summary>
    public class BannerView : Ad
    {
        public bool Visible { get; private set; }

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load();
            if (IsLoaded())
                Show();
        }

        public void Show()
        {
            Visible = IsLoaded();
            Debug.Log(Visible ? "[ad] banner on screen" : "[ad] no banner to show");
        }

        public void Hide()
        {
            Visible = false;
            Debug.Log("[ad] banner hidden");
        }

        public void Destroy()
        {
            Visible = false;
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
            if (!IsLoaded())
                return;
            Open("interstitial shown");
            Close();
        }

        public void Destroy() { }
    }

    /// <summary>Plays to its end, so the player is always rewarded.</summary>
    public class RewardBasedVideoAd : Ad
    {
        private static RewardBasedVideoAd instance;
        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        internal static void Reset()
        {
            instance = null;
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load();
        }

        public void Show()
        {
            if (!IsLoaded())
                return;
            Open("rewarded video playing");
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "continue", Amount = 1 });
            Close();
        }
    }
}
