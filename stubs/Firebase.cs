// Stand-in for Firebase Analytics (not Firebase itself): each event is printed to the log with
// its parameters instead of being sent.
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string text;
        public Parameter(string name, long value) { text = name + "=" + value; }
        public Parameter(string name, string value) { text = name + "=" + value; }
    }

    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, int parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
        public static void LogEvent(string name, string parameterName, string parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            string line = "[firebase] " + name;
            foreach (var p in parameters) line += " " + p.text;
            Debug.Log(line);
        }
    }
}
