// Stand-in for the game engine's analytics and ad services (not rebuilt): analytics events are kept,
// an ad is always ready, shows nothing and reports at once that it finished.
using System;
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        /// <summary>Every custom event sent in this run, with its parameters.</summary>
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            Debug.Log("Analytics event: " + customEventName);
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public enum DebugLevel { None, Error, Warning, Info, Debug }
        public static DebugLevel debugLevel;
        /// <summary>How many ads were shown in this run.</summary>
        public static int shown;
        public static bool IsReady() { return true; }
        public static void Show(string placementId, ShowOptions options)
        {
            shown++;
            Debug.Log("Ad shown");
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
