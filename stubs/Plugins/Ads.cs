// Stand-in for the ad SDK (ConsoliAds), not the SDK: there is no ad network here. It prints what
// would be shown, and raises the rewarded-video events as the SDK does once a video is watched.
using System;
using UnityEngine;

/// <summary>The SDK's scene object; its inspector sets bundleIdentifier. It stays loaded across scenes.</summary>
public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance;
    public static event Action onRewardedVideoAdShownEvent;
    public static event Action onRewardedVideoAdCompletedEvent;

    public string bundleIdentifier;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public string RateUsURL() => "market://details?id=" + bundleIdentifier;

    /// <summary>The developer's page, named by the second part of the bundle identifier.</summary>
    public string MoreFunURL() => "market://search?q=pub:" + bundleIdentifier.Split('.')[1];

    internal static void VideoWatched()
    {
        onRewardedVideoAdShownEvent?.Invoke();
        onRewardedVideoAdCompletedEvent?.Invoke();
    }
}

/// <summary>The SDK's calls. Removing ads is kept in the saved settings, as the SDK keeps it.</summary>
public static class ConsoliPELDERIXUtills
{
    const string AdsRemoved = "ConsoliAds.AdsRemoved";

    static bool Showing => PlayerPrefs.GetInt(AdsRemoved) == 0;

    public static void showBanner()
    {
        if (Showing)
            Engine.Print("[ads] banner shown");
    }

    public static void hideBanner() => Engine.Print("[ads] banner hidden");

    public static void showAd(int placement)
    {
        if (Showing)
            Engine.Print("[ads] interstitial ad " + placement + " shown");
    }

    public static void showExitAd() => Engine.Print("[ads] exit ad shown");

    public static void showRewardedVideo()
    {
        Engine.Print("[ads] rewarded video shown and watched");
        ConsoliAds.VideoWatched();
    }

    public static void logScreen(string screen) => Engine.Print("[ads] screen logged: " + screen);

    public static void removeAds()
    {
        PlayerPrefs.SetInt(AdsRemoved, 1);
        Engine.Print("[ads] ads removed");
    }
}
