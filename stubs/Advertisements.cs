// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt: a show prints
// its placement and reports Finished through the callback on the next frame, when the showing ends.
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
        static int shownFrame = -1;
        public static bool isShowing => shownFrame == Engine.frameCount;

        public static void Initialize(string gameId)
        {
            Debug.Log("Unity Ads: Initialize " + gameId);
            isInitialized = true;
        }

        public static bool IsReady() => isInitialized && !isShowing;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads: Show '" + placementId + "'");
            shownFrame = Engine.frameCount;
            Engine.Later(() => showOptions?.resultCallback?.Invoke(ShowResult.Finished));
        }
    }
}
