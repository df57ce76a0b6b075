// Stand-in for Unity Ads (UnityEngine.Advertisements), the video ad service. No video plays: an ad is
// ready and ends Finished, unless its caller sets ready or result otherwise; showing one logs it and
// reports the result to the callback at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady() => ready;
        public static bool IsReady(string placementId) => ready;
        public static void Show() => Show("video", null);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Advertisement: " + placementId + " " + result);
            showOptions?.resultCallback?.Invoke(result);
        }
    }
}
