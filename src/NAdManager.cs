/*
 * Routes ad requests to the Google, Unity and network managers. Start keeps the first instance
 * alive across scenes, destroys any later duplicate, and initialises the three managers in that
 * order. ShowAds spaces interstitials by a call counter and a 30-second gap, then picks a network
 * with weighted random selection. A stored "isRemoveAds" preference blocks the interstitial,
 * banner and native requests, but the reward methods do not check it. SwitchAdsReward alternates
 * rewarded videos between Unity and Google.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class NAdManager : MonoBehaviour
{
    public static NAdManager Instance { get; set; }

    public string adMobInterID = "ca-app-pub-*/*";
    public string unityID = "*";
    public string adMobBannerID = "ca-app-pub-*/*";
    public string adMobRewardID = "ca-app-pub-*/*";
    public string adMobNativeID = "ca-app-pub-*/*";

    /// <summary>
    /// With ResetCountAds setting 2 and ShowAds pre-decrementing, only every third call qualifies:
    /// 2→1 no, 1→0 no, 0→-1 yes.
    /// </summary>
    private const int _countForAds = 3;
    private int countForAds;
    private bool isRequestBanner = false;
    private bool isLock = false;

    public System.Action callActionGG;

    /// <summary>
    /// The default DateTime is the minimum value, so the time gap never holds back the first
    /// qualifying call.
    /// </summary>
    private System.DateTime nextAdsTime = new System.DateTime();
    private int delayTimeSec = 30;
    bool isUnityAdsReward;

    void Start()
    {
        // Instance is assigned only here, so scripts that run their Awake before this Start see
        // null.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            ResetCountAds();

            Instance.Init();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void ResetCountAds()
    {
        countForAds = _countForAds - 1;
    }

    public bool ShowAds(bool isShow = false)
    {
        // Returns true when ads are removed, so callers treat the request as handled.
        if (PlayerPrefsX.GetBool("isRemoveAds", false))
        {
            return true;
        }

        print("ShowAds");
        // Passing isShow bypasses both the counter and the time gap, but the counter is still
        // decremented and is not reset afterwards.
        if ((--countForAds < 0 && nextAdsTime < System.DateTime.UtcNow) || isShow)
        {
            // Index 0 shows a Unity ad, index 1 a Google interstitial and index 2 nothing; the
            // weights are passed in that order.
            int[] chance = { 150, 100, 0 };
            switch (NRandomWeight.GetRandomWeightedIndex(chance))
            {
                case 0:
                    AdManagerUnity.Instance.ShowAdNormal();
                    break;
                case 1:
                    NGoogleAds.Instance.ShowInterstitial();
                    break;
                case 2:
                    break;
            }

            if (!isShow)
            {
                ResetCountAds();
            }
            // The 30-second gap starts even on forced shows and even when index 2 showed nothing.
            nextAdsTime = System.DateTime.UtcNow.AddSeconds(delayTimeSec);
            return true;
        }

        return false;
    }

    public void NShowAds()
    {
        ShowAds();
    }

    public void DisBannerAdmob()
    {
        if (NGoogleAds.Instance.bannerView != null)
            NGoogleAds.Instance.bannerView.Destroy();
    }

    public void ShowAdmodInter()
    {
        if (PlayerPrefsX.GetBool("isRemoveAds"))
        {
            return;
        }
        NGoogleAds.Instance.ShowInterstitial();
    }

    public void ShowAdmobBanner()
    {
        if (PlayerPrefsX.GetBool("isRemoveAds"))
        {
            return;
        }
        isRequestBanner = true;
        NGoogleAds.Instance.RequestBanner();
    }

    public void ShowAdRewardUnity(Action callBack = null)
    {
        AdManagerUnity.Instance.ShowAdReward(string.Empty, callBack);
    }

    public void ShowAdTestRewardUnity(Action callBack = null)
    {
        AdManagerUnity.Instance.ShowAdReward(string.Empty, callBack);
    }

    public void ShowAdRewardGG(System.Action callBack = null)
    {
        // The action is kept in a public field before the show call and overwrites any earlier
        // one.
        callActionGG = callBack;
        NGoogleAds.Instance.ShowRewardBasedVideo();
    }

    public void RequestAdmobNativeExpressAdView()
    {
        if (PlayerPrefsX.GetBool("isRemoveAds"))
        {
            return;
        }
        NGoogleAds.Instance.RequestNativeExpressAdView();
    }

    public void ShowNativeAdmob()
    {
        if (PlayerPrefsX.GetBool("isRemoveAds"))
        {
            return;
        }
    }

    public void HideAdmobNative()
    {
    }

    public void SwitchAdsReward(System.Action callBack = null)
    {
        // isUnityAdsReward starts false, so the first call goes to Google, the second to Unity,
        // and so on.
        if (isUnityAdsReward)
        {
            ShowAdRewardUnity(callBack);
            isUnityAdsReward = false;
        }

        else
        {
            ShowAdRewardGG(callBack);
            isUnityAdsReward = true;
        }

    }

    public void Init()
    {
        NGoogleAds.Instance.Initialize();
        AdManagerUnity.Instance.Initialize();
        NAdsNetworkManager.Instance.Initialize();

    }
}
