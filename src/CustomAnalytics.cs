/*
 * Passes a design event name to Firebase Analytics unchanged.
 */
using Firebase.Analytics;

public static class CustomAnalytics {
    public static void logDesignEvent(string name)
    {
        FirebaseAnalytics.LogEvent(name);
    }
}
