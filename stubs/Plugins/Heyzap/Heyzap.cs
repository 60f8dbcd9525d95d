// A plain stand-in for the Heyzap ads service (HeyzapAds, HZInterstitialAd, HZIncentivizedAd), not
// the real thing: no ad is fetched or drawn. It keeps what it was asked (starts, ads shown and
// hidden, videos fetched and shown) so a run can show it. A test can make the next video fetch fail.
using System.Collections.Generic;
using UnityEngine;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;
    /// <summary>The flags given to start, one entry a call.</summary>
    public static List<int> starts = new List<int>();
    public static void start(int flags) { starts.Add(flags); Debug.Log("HeyzapAds.start " + flags); }
}

public static class HZInterstitialAd
{
    public static bool visible;
    public static int showCount;
    public static void show(string tag) { visible = true; showCount++; Debug.Log("HZInterstitialAd.show " + tag); }
    public static void hide() { visible = false; }
}

/// <summary>A rewarded video: available after a fetch, used up by a show.</summary>
public static class HZIncentivizedAd
{
    static bool available;
    public static int showCount;
    /// <summary>Test hook: the next fetch brings no video.</summary>
    public static bool failNextFetch;
    public static void fetch() { if (!failNextFetch) available = true; failNextFetch = false; }
    public static bool isAvailable() { return available; }
    public static void show()
    {
        if (!available) { Debug.LogWarning("HZIncentivizedAd.show: no video fetched"); return; }
        available = false; showCount++;
        Debug.Log("HZIncentivizedAd.show");
    }
}
