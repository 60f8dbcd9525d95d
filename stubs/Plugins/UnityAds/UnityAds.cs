// A plain stand-in for the Unity Ads video service, not the real thing: no video plays. Setting
// the campaigns-available delegate reports campaigns available (unless a test asked the next
// fetch to fail); show() reports a whole video at once: show, started, completed (not skipped),
// hide. It keeps what it was asked (videos shown) so a run can show it.
using System;
using UnityEngine;

public static class UnityAds
{
    static Action hide, showDelegate, videoStarted;
    static Action<string, bool> videoCompleted;

    /// <summary>Kept as the game sets it; nothing here acts on it.</summary>
    public static bool loadlevelaftervideo;
    /// <summary>The reward key a completed video reports.</summary>
    public static string rewardItemKey = "reward";
    /// <summary>Test hook: the next fetch fails (reported when the fetch-failed delegate is set).</summary>
    public static bool failNextFetch;
    public static int videosShown;

    public static void setCampaignsAvailableDelegate(Action action)
    {
        if (!failNextFetch && action != null) action();
    }
    public static void setCampaignsFetchFailedDelegate(Action action)
    {
        if (failNextFetch && action != null) { failNextFetch = false; action(); }
    }
    public static void setHideDelegate(Action action) { hide = action; }
    public static void setShowDelegate(Action action) { showDelegate = action; }
    public static void setVideoStartedDelegate(Action action) { videoStarted = action; }
    public static void setVideoCompletedDelegate(Action<string, bool> action) { videoCompleted = action; }

    public static void show(string zoneId)
    {
        videosShown++;
        Debug.Log("UnityAds.show " + zoneId);
        if (showDelegate != null) showDelegate();
        if (videoStarted != null) videoStarted();
        if (videoCompleted != null) videoCompleted(rewardItemKey, false);
        if (hide != null) hide();
    }
}
