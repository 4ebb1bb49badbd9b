// Stand-in for Unity Ads (UnityEngine.Advertisements): every ad is ready, shows and ends at once as watched.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode = false)
        {
            isInitialized = true;
            Debug.Log("Advertisement initialized: " + gameId + (testMode ? " (test mode)" : ""));
        }

        // Nothing has to be loaded here, so an ad is always ready.
        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId) { Show(placementId, null); }

        // Like the SDK, the result arrives later (next frame), when the ad has been watched to the end.
        public static void Show(string placementId, ShowOptions options)
        {
            string placement = placementId ?? "defaultZone";
            Debug.Log("Advertisement shown: " + placement);
            EngineHost.Post(() =>
            {
                Debug.Log("Advertisement finished: " + placement);
                if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
            });
        }
    }
}
