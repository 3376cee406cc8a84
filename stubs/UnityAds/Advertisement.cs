// Stand-in for Unity Ads (UnityEngine.Advertisements): Advertisement, ShowOptions and ShowResult, only as the game calls them.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public enum DebugLevel
        {
            NONE,
            ERROR,
            WARNING,
            INFO,
            DEBUG
        }

        public static DebugLevel debugLevel;

        // Test-only: the result every Show reports until Reset.
        public static ShowResult NextResult = ShowResult.Finished;

        private static bool initialized;

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized;
        }

        /// <summary>
        /// Plays no video and calls resultCallback at once with NextResult, unlike Unity Ads, which
        /// calls it after the ad ends.
        /// </summary>
        public static void Show(string zoneId, ShowOptions options)
        {
            ShowResult result = NextResult;
            Debug.Log("Ads: video " + zoneId + " shown: " + result);
            options?.resultCallback?.Invoke(result);
        }

        public static void Reset()
        {
            initialized = false;
            debugLevel = DebugLevel.NONE;
            NextResult = ShowResult.Finished;
        }
    }
}
