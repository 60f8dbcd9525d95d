// A plain stand-in for the Applifier Impact video ads service, not the real thing: no video plays.
// Setting the campaigns-available delegate reports campaigns available (unless a test asked the
// next fetch to fail); showImpact() reports a whole video at once: open, started, completed (not
// skipped), close. It keeps what it was asked (videos shown) so a run can show it.
using System;
using UnityEngine;

public static class ApplifierImpactMobile
{
    static Action open, close, videoStarted;
    static Action<string, bool> videoCompleted;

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
    public static void setOpenDelegate(Action action) { open = action; }
    public static void setCloseDelegate(Action action) { close = action; }
    public static void setVideoStartedDelegate(Action action) { videoStarted = action; }
    public static void setVideoCompletedDelegate(Action<string, bool> action) { videoCompleted = action; }

    public static void showImpact()
    {
        videosShown++;
        Debug.Log("ApplifierImpactMobile.showImpact");
        if (open != null) open();
        if (videoStarted != null) videoStarted();
        if (videoCompleted != null) videoCompleted(rewardItemKey, false);
        if (close != null) close();
    }
}
