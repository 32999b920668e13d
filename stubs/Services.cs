// Plain stand-ins that log, for services that cannot be had here: EasyMobile's ads, Firebase
// Analytics and AppAdvisory's rate-us window. Only the members that the game's scripts call.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace EasyMobile
{
    /// <summary>An ad is always ready; nothing is shown, only logged.</summary>
    public static class AdManager
    {
        /// <summary>Raised on the frame after ShowRewardedAd, when the video has been watched.</summary>
        public static event Action RewardedAdCompleted;

        public static bool IsInterstitialAdReady() => true;
        public static bool IsRewardedAdReady() => true;
        public static void ShowInterstitialAd() { Debug.Log("Ads: interstitial shown"); }

        public static void ShowRewardedAd()
        {
            Debug.Log("Ads: rewarded video shown");
            Engine.StartCoroutine(CompleteNextFrame());
        }

        static IEnumerator CompleteNextFrame()
        {
            yield return null;
            Debug.Log("Ads: rewarded video completed");
            RewardedAdCompleted?.Invoke();
        }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string name;
        internal readonly object value;
        public Parameter(string parameterName, object parameterValue) { name = parameterName; value = parameterValue; }
    }

    /// <summary>Logs each event with its parameters.</summary>
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("Analytics: " + name + string.Concat(parameters.Select(p => " " + p.name + "=" + p.value)));
        }
    }
}

namespace AppAdvisory.VSRATE
{
    public static class RateUsManager
    {
        public static void ShowRateUsWindows() { Debug.Log("Rate us: window opened"); }
    }
}
