// Stand-in for the Ultimate Mobile ads plugin: UM_AdManager and GADBannerSize, only as the game calls them.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize
{
    BANNER,
    SMART_BANNER
}

public static class UM_AdManager
{
    public static event Action OnInterstitialLoaded;
    public static event Action OnInterstitialLoadFail;
    public static event Action OnInterstitialClosed;

    public static int InterstitialsShown;

    private static int nextBannerId = 1;
    private static readonly Dictionary<int, bool> banners = new Dictionary<int, bool>();

    public static void Init()
    {
    }

    public static void StartInterstitialAd()
    {
    }

    public static void ResetActions()
    {
        OnInterstitialLoaded = null;
        OnInterstitialLoadFail = null;
        OnInterstitialClosed = null;
    }

    /// <summary>
    /// Reports a load at once and never raises OnInterstitialLoadFail, unlike the plugin, which
    /// loads over the network and answers later.
    /// </summary>
    public static void LoadInterstitialAd()
    {
        OnInterstitialLoaded?.Invoke();
    }

    /// <summary>
    /// Raises OnInterstitialClosed at once with nothing on screen, unlike the plugin, which raises
    /// it when the user dismisses the ad.
    /// </summary>
    public static void ShowInterstitialAd()
    {
        InterstitialsShown++;
        Debug.Log("Ads: interstitial shown");
        OnInterstitialClosed?.Invoke();
    }

    public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        int id = nextBannerId++;
        banners[id] = true;
        Debug.Log("Ads: banner " + id + " shown");
        return id;
    }

    public static void ShowBanner(int id)
    {
        if (!banners.ContainsKey(id))
            return;
        banners[id] = true;
        Debug.Log("Ads: banner " + id + " shown");
    }

    public static void HideBanner(int id)
    {
        if (!banners.ContainsKey(id))
            return;
        banners[id] = false;
        Debug.Log("Ads: banner " + id + " hidden");
    }

    public static bool IsBannerShown(int id)
    {
        return banners.TryGetValue(id, out bool shown) && shown;
    }

    public static void Reset()
    {
        ResetActions();
        InterstitialsShown = 0;
        nextBannerId = 1;
        banners.Clear();
    }
}
