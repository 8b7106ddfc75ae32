// Engine stand-in: Unity Analytics (each event is recorded and printed) and Unity Ads (nothing is shown;
// a rewarded video reports Finished at once).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        /// <summary>The events sent so far, as "name" or "name key=value key=value".</summary>
        public static readonly List<string> LoggedEvents = new List<string>();

        public static AnalyticsResult CustomEvent(string customEventName) { return CustomEvent(customEventName, null); }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string line = customEventName;
            if (eventData != null && eventData.Count > 0)
                line += " " + string.Join(" ", eventData.Select(p => p.Key + "=" + p.Value));
            lock (LoggedEvents) LoggedEvents.Add(line);
            Console.WriteLine("[Analytics] " + line);
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady() { return true; }

        public static bool IsReady(string placementId) { return true; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("[Advertisement] video for placement " + placementId + " (not shown)");
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
