// Stand-in for Unity Analytics: custom events are recorded and logged, nothing is sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        /// <summary>Custom events sent, in order: name and a copy of the parameters.</summary>
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> Events = new List<KeyValuePair<string, Dictionary<string, object>>>();

        /// <summary>Records the event and logs it, e.g. "Analytics: mission_finished {mission_index=2}".</summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Dictionary<string, object> data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            Events.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName, data));
            string args = string.Join(", ", data.Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
            Engine.Log("Analytics: " + customEventName + " {" + args + "}");
            return AnalyticsResult.Ok;
        }

        internal static void Reset() { Events.Clear(); }
    }
}
