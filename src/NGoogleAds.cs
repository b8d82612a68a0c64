/*
 * Keeps one persistent object, made on first use of Instance, that requests and shows AdMob
 * interstitial, rewarded video, banner and native ads, reading each unit id from
 * NAdManager.Instance at request time. Initialize must run before ShowInterstitial or
 * ShowRewardBasedVideo, because it creates the interstitial and fetches the rewarded video. Ads
 * are reloaded after use: a new interstitial after every ShowInterstitial call, and a new rewarded
 * video once a reward fires and NAdManager's callActionGG has run.
 */
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Wraps AdMob with the ids NAdManager holds. A persistent singleton made on first use.
/// </summary>
public class NGoogleAds : MonoBehaviour
{
    private static NGoogleAds _Singleton;
    private static GameObject parentObject;

    public BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    public static NGoogleAds Instance
    {
        get
        {
            if (!_Singleton)
            {
                parentObject = new GameObject("NGoogleAds");
                DontDestroyOnLoad(parentObject);
                _Singleton = parentObject.AddComponent<NGoogleAds>();
            }
            return _Singleton;
        }
    }

    public void Initialize()
    {
        RequestInterstitial();

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        // The handler is static, so it is subscribed once however often this runs.
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        RequestRewardBasedVideo();
    }

    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(NAdManager.Instance.adMobInterID);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    private void RequestRewardBasedVideo()
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), NAdManager.Instance.adMobRewardID);
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        // A new interstitial is requested whether or not one was shown.
        RequestInterstitial();
    }

    public void RequestBanner()
    {
        // Only one banner is kept; the previous banner is destroyed before a new one loads.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView = new BannerView(NAdManager.Instance.adMobBannerID, AdSize.Banner, AdPosition.Bottom);
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    private static void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (NAdManager.Instance.callActionGG != null)
        {
            NAdManager.Instance.callActionGG();
        }
        // The handler is static, so it reaches the loader through Instance.
        Instance.RequestRewardBasedVideo();
    }

    public void RequestNativeExpressAdView()
    {
        NativeExpressAdView nativeExpressAdView = new NativeExpressAdView(NAdManager.Instance.adMobNativeID, new AdSize(320, 150), AdPosition.Bottom);
        nativeExpressAdView.LoadAd(new AdRequest.Builder().Build());
    }
}
