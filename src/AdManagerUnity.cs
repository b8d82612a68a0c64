/*
 * Wraps Unity Ads in a singleton that is created on first use, lives on its own GameObject and
 * survives scene loads; that object also gets a KJScreenShot component. Initialize must run before
 * either show method, because it picks the game ID that both show methods pass back to
 * Advertisement.Initialize after each Show. Each show method freezes game time through WaitForAd
 * and shows an ad only when Advertisement.IsReady reports one ready. Results come back through
 * AdCallbackhandler or AdCallbackReward, and the reward action waits in a field until a Finished
 * result arrives.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System;
using System.Collections.Generic;

public class AdManagerUnity : MonoBehaviour
{
    private static AdManagerUnity _Singleton;
    private static GameObject parentObject;
    private string idAds = string.Empty;

    private string idAdsForTest = "UNITY_ADS_TEST_GAME_ID";
    bool isRemoveAds;
    public bool isTest = false;

    /// <summary>
    /// Holds the reward action from the latest ShowAdReward call that reached Show; the next such
    /// call overwrites it, and it is not cleared after it runs.
    /// </summary>
    System.Action callBack;

    public static AdManagerUnity Instance
    {
        get
        {
            // Unity's overloaded bool test treats a destroyed component as missing, so a new
            // GameObject is built in that case too.
            if (!_Singleton)
            {
                parentObject = new GameObject("AdManagerUnity");
                DontDestroyOnLoad(parentObject);
                _Singleton = parentObject.AddComponent<AdManagerUnity>();

                _Singleton.gameObject.AddComponent<KJScreenShot>();
            }

            return _Singleton;
        }
    }

    void Start()
    {
    }

    public void Initialize()
    {
        // Outside test mode, NAdManager.Instance must already be assigned; NAdManager.Start sets
        // it before Init reaches this method.
        idAds = isTest ? idAdsForTest : NAdManager.Instance.unityID;

        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(idAds);
        }
    }

    public void ShowAdReward(string zone = "", Action callBackAction = null)
    {
        Debug.Log("ShowAd HC");
        // The coroutine starts before the readiness check, so time is frozen for one frame even
        // when no ad is shown.
        StartCoroutine(WaitForAd());
        if (string.Equals(zone, string.Empty))
        {
            zone = null;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackReward;
        if (Advertisement.IsReady())
        {

            // The action is stored only when an ad is ready; otherwise the passed action is never
            // called.
            callBack = callBackAction;

            Advertisement.Show("rewardedVideo", options);

            // Reinitial Ad Unity
            Advertisement.Initialize(idAds);

        }

    }

    public void ShowAdNormal(string zone = "")
    {
        Debug.Log("ShowAd Normal");
        StartCoroutine(WaitForAd());
        if (string.Equals(zone, string.Empty))
        {
            zone = null;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;
        if (Advertisement.IsReady() && !Instance.isRemoveAds)
        {
            Advertisement.Show(string.Empty, options);

            // Reinitial Ad Unity
            Advertisement.Initialize(idAds);
        }

    }

    void AdCallbackhandler(ShowResult result)
    {
        Debug.Log("Call Back");
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");


                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");

                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }

        // Every result, including Skipped and Failed, sets NAdManager's counter back to 2, so the
        // next interstitial needs three more ShowAds calls.
        NAdManager.Instance.ResetCountAds();
    }

    void AdCallbackReward(ShowResult result)
    {
        Debug.Log("Call Back");
        switch (result)
        {
            case ShowResult.Finished:

                // The stored action runs only on Finished; Skipped and Failed only log.
                if (callBack != null)
                {
                    callBack();
                }

                Debug.Log("Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");

                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }

    IEnumerator WaitForAd()
    {
        // A wait that is already running froze time and will restore it.
        if (Time.timeScale == 0f) yield break;

        // Keeps the current scale so it can be restored afterwards, for example 1 before the pause
        // and 1 again after the ad.
        float currentTimeScale = Time.timeScale;

        Time.timeScale = 0f;

        // Skips one frame before polling Advertisement.isShowing.
        yield return null;

        while (Advertisement.isShowing)
            yield return null;


        Time.timeScale = currentTimeScale;
    }

    public void OnExit()
    {
    }
}
