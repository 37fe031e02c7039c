// Stand-in for Unity Ads (an ad service): no ad is shown; Show answers at once through the
// callback with the result that NextResult holds (Finished unless a test sets another).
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
        public static ShowResult NextResult = ShowResult.Finished;
        public static int Shown { get; private set; }
        public static bool IsReady() { return true; }
        public static void Show(ShowOptions options)
        {
            Shown++;
            Debug.Log("Unity Ads: ad shown, " + NextResult);
            options?.resultCallback?.Invoke(NextResult);
        }
    }
}
