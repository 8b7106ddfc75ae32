// Stands in for Firebase Analytics. A small working replacement written from the game's calls:
// each event is recorded in LoggedEvents and printed. (Its namespace also gives `using Firebase;`.)
using System;
using System.Collections.Generic;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        /// <summary>The events logged so far, as "name" or "name parameterName=parameterValue".</summary>
        public static readonly List<string> LoggedEvents = new List<string>();

        public static void LogEvent(string name) { Record(name); }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Record(name + " " + parameterName + "=" + parameterValue);
        }

        static void Record(string line)
        {
            lock (LoggedEvents) LoggedEvents.Add(line);
            Console.WriteLine("[Firebase] " + line);
        }
    }
}
