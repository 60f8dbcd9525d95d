// A plain stand-in for the Prime31 Google Play Game Services plugin, not the real thing: there is
// no Google service here. It keeps what it was asked (inits, sign-ins, achievements unlocked,
// scores submitted, screens shown) and prints each call, so a run can show it.
using System.Collections.Generic;
using UnityEngine;

public enum GPGToastPlacement { Bottom }

public enum GPGLeaderboardTimeScope { AllTime }

public static class PlayGameServices
{
    /// <summary>The client ids given to init, in order.</summary>
    public static List<string> inits = new List<string>();
    public static int authenticateCount;
    public static int toastOffset;
    /// <summary>The achievement ids unlocked, in order.</summary>
    public static List<string> unlockedAchievements = new List<string>();
    /// <summary>The scores submitted: leaderboard id and score.</summary>
    public static List<KeyValuePair<string, long>> submittedScores = new List<KeyValuePair<string, long>>();
    /// <summary>The screens asked for: "achievements" or "leaderboard ID SCOPE".</summary>
    public static List<string> shown = new List<string>();

    static void Note(string what) { Debug.Log("PlayGameServices: " + what); }

    /// <summary>The plugin's own debug log; this stand-in prints every call whatever it is set to.</summary>
    public static void enableDebugLog(bool shouldEnable) { Note("enableDebugLog " + shouldEnable); }

    /// <summary>The three switches are the plugin's options; the game sets them all true and nothing here reads them.</summary>
    public static void init(string clientId, bool first, bool second, bool third)
    {
        inits.Add(clientId);
        Note("init " + clientId);
    }

    public static void authenticate() { authenticateCount++; Note("authenticate"); }

    public static void setAchievementToastSettings(GPGToastPlacement placement, int offset)
    {
        toastOffset = offset;
        Note("setAchievementToastSettings " + placement + " " + offset);
    }

    public static void showAchievements() { shown.Add("achievements"); Note("showAchievements"); }

    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
        unlockedAchievements.Add(achievementId);
        Note("unlockAchievement " + achievementId);
    }

    public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
    {
        shown.Add("leaderboard " + leaderboardId + " " + timeScope);
        Note("showLeaderboard " + leaderboardId);
    }

    public static void submitScore(string leaderboardId, long score)
    {
        submittedScores.Add(new KeyValuePair<string, long>(leaderboardId, score));
        Note("submitScore " + leaderboardId + " " + score);
    }
}
