// A plain stand-in for Unity Ads: shows no video; the result comes a frame later, as a real ad closes later.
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
        public static ShowResult nextResult = ShowResult.Finished;   // how the ads end: set by the example or a test

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            Console.WriteLine("ad: " + placementId);
            ShowResult result = nextResult;
            if (showOptions?.resultCallback != null) Engine.later.Add(() => showOptions.resultCallback(result));
        }
    }
}
