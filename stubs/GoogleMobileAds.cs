// Stand-in for AdMob (GoogleMobileAds), an ad service that is not rebuilt: loads and shows print
// themselves, and a rewarded video that is shown rewards at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        /// <summary>
        /// Width and height are dropped here; AdMob's AdSize keeps them.
        /// </summary>
        public AdSize(int width, int height) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs { }

    /// <summary>A loaded-or-not ad unit that prints its loads and shows.</summary>
    public class AdUnit
    {
        protected readonly string adUnitId;
        bool loaded;
        public AdUnit(string adUnitId) => this.adUnitId = adUnitId;
        public void LoadAd(AdRequest request) => Load(adUnitId);
        /// <summary>
        /// Loading succeeds at once here; AdMob loads asynchronously, and IsLoaded turns true only
        /// when the load ends.
        /// </summary>
        protected void Load(string id) { loaded = true; Debug.Log($"AdMob: load {GetType().Name} {id}"); }
        public bool IsLoaded() => loaded;
        public virtual void Show() { loaded = false; Debug.Log($"AdMob: show {GetType().Name} {adUnitId}"); }
    }

    public class InterstitialAd : AdUnit
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }
    }

    public class BannerView : AdUnit
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { }
        public void Destroy() => Debug.Log("AdMob: destroy banner " + adUnitId);
    }

    public class NativeExpressAdView : AdUnit
    {
        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) { }
    }

    public class RewardBasedVideoAd : AdUnit
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        RewardBasedVideoAd() : base("") { }
        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);

        public override void Show()
        {
            base.Show();
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
