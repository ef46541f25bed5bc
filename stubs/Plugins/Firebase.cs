// Stand-in for Firebase Analytics: prints the event.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, string parameterName, string parameterValue) =>
            Console.WriteLine("Analytics: " + name + " " + parameterName + " " + parameterValue);
    }
}
