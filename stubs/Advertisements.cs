// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt: a show prints
// its placement and reports Finished through the callback on the next frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId)
        {
            Debug.Log("Unity Ads: Initialize " + gameId);
            isInitialized = true;
        }

        public static bool IsReady() => isInitialized && !isShowing;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads: Show '" + placementId + "'");
            isShowing = true;
            Engine.Later(() =>
            {
                isShowing = false;
                showOptions?.resultCallback?.Invoke(ShowResult.Finished);
            });
        }
    }
}
