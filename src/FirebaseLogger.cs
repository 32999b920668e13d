using Firebase.Analytics;

/// <summary>
/// Logs the game's analytics events through Firebase Analytics.
/// </summary>
public static class FirebaseLogger
{
    public const string EVENT_LEVEL_COMPLETE = "level_complete";
    public const string EVENT_LEVEL_FAIL = "level_fail";

    public static void LogButtonClick(string screen, string button)
    {
        FirebaseAnalytics.LogEvent("button_click", new Parameter("screen", screen), new Parameter("button", button));
    }

    public static void LogLevelComplete(int level, int mode)
    {
        FirebaseAnalytics.LogEvent(EVENT_LEVEL_COMPLETE, new Parameter("level", level), new Parameter("mode", mode));
    }

    public static void LogLevelFail(int level, string eventName, int mode)
    {
        FirebaseAnalytics.LogEvent(eventName, new Parameter("level", level), new Parameter("mode", mode));
    }

    public static void LogCoinChange(string coin, int amount, int balance, string source)
    {
        FirebaseAnalytics.LogEvent("coin_change", new Parameter("coin", coin), new Parameter("amount", amount),
            new Parameter("balance", balance), new Parameter("source", source));
    }

    public static void LogShowFullScreenAds(string network, string placement)
    {
        FirebaseAnalytics.LogEvent("show_fullscreen_ads", new Parameter("network", network), new Parameter("placement", placement));
    }

    public static void LogVideoShowStart(int level, string network, string screen, string placement)
    {
        FirebaseAnalytics.LogEvent("video_show_start", new Parameter("level", level), new Parameter("network", network),
            new Parameter("screen", screen), new Parameter("placement", placement));
    }
}
