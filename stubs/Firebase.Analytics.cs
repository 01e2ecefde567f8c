// Stand-in for Firebase Analytics: an event is logged here instead of sent.
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) { UnityEngine.Debug.Log("Analytics event: " + name); }
    }
}
