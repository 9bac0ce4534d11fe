// Stand-in for Prime31's Flurry analytics plugin (not its code): written from the game's calls.
// The service keeps the session and every event it is given.
using System.Collections.Generic;

namespace Prime31
{
    public static class FlurryAnalytics
    {
        public class LoggedEvent
        {
            public string name;
            public Dictionary<string, string> parameters;
        }

        public static string apiKey;
        public static bool logEnabled;
        public static readonly List<LoggedEvent> events = new List<LoggedEvent>();

        public static void startSession(string apiKey, bool sendCrashReports)
        {
            FlurryAnalytics.apiKey = apiKey;
        }

        public static void setLogEnabled(bool shouldEnable)
        {
            logEnabled = shouldEnable;
        }

        public static void logEvent(string eventName)
        {
            logEvent(eventName, null, false);
        }

        public static void logEvent(string eventName, bool isTimed)
        {
            logEvent(eventName, null, isTimed);
        }

        /// <summary>
        /// This stub only appends each event to the events list and drops isTimed, whereas the real
        /// plugin hands events to the Flurry service.
        /// </summary>
        public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed = false)
        {
            events.Add(new LoggedEvent { name = eventName, parameters = parameters });
        }

        public static void endTimedEvent(string eventName)
        {
        }
    }
}
