// Stand-in for Unity Ads (UnityEngine.Advertisements): the ad service is not rebuilt. It initializes
// but never has an ad ready, so Show gives nothing. Only a test may make a placement ready
// (AdsTestHook.ready) and choose how the shown ad ends.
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
        public static bool isSupported => false;
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId) { isInitialized = true; }
        public static bool IsReady(string placement) => AdsTestHook.ready;
        public static void Show(string placement, ShowOptions options)
        {
            if (!IsReady(placement)) { options?.resultCallback?.Invoke(ShowResult.Failed); return; }
            options?.resultCallback?.Invoke(AdsTestHook.result);
        }
    }

    // For tests alone: no ad is ever ready unless a test says so.
    public static class AdsTestHook
    {
        public static bool ready;
        public static ShowResult result = ShowResult.Finished;
    }
}
