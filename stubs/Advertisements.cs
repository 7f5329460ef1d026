// Stand-in for Unity Ads (namespace UnityEngine.Advertisements). No ad service is reached: a
// rewarded video is ready and ends Finished, unless a test sets ready or result otherwise.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;
        /// <summary>The placement last shown, for the host to print.</summary>
        public static string shown;

        public static bool IsReady(string placementId) { return ready; }
        public static void Show(string placementId, ShowOptions options)
        {
            shown = placementId + " " + result;
            options.resultCallback(result);
        }
    }
}
