// Stand-in for Unity Ads (UnityEngine.Advertisements), plain: every placement is ready; Show prints "Ad shown" and answers Finished.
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
        public static bool IsReady() => true;
        public static bool IsReady(string placementId) => true;

        public static void Show() => Show(null, null);

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Ad shown");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
