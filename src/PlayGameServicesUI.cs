using UnityEngine;

public class PlayGameServicesUI : global::Prime31.MonoBehaviourGUI
{
	private static string googlePlusId = "YOUR_WEB_CLIENT_ID.apps.googleusercontent.com"; // REPLACE WITH YOUR WEB CLIENT ID
	private static string result = string.Empty;

	/// <summary>
	/// Unity calls this when the component wakes, running the same setup as CustomStart; calling
	/// CustomStart afterwards repeats init and authenticate.
	/// </summary>
	public void  Awake()
	{
		PlayGameServices.init( googlePlusId, true, true, true ); // This will enable the BUTTON_SIGN_IN and BUTTON_SIGN_OUT buttons to display according to the users authenticated state.
		
		PlayGameServices.init( "YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true ); // REPLACE WITH YOUR CLIENT ID
		
				// This can be called at any point to connect silently to. You can also call the connect method to force sign in which will log the user in to all plus and games services
				PlayGameServices.authenticate();
		PlayGameServices.setAchievementToastSettings( GPGToastPlacement.Bottom, 50 );
	}

	public static void CustomStart()
	{
		// Logged before setup, so the entry is written even if a later call fails.
		Logmanager.AddToLog("Custom Start");
		PlayGameServices.init( googlePlusId, true, true, true ); // This will enable the BUTTON_SIGN_IN and BUTTON_SIGN_OUT buttons to display according to the users authenticated state.

		PlayGameServices.init( "YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true ); // REPLACE WITH YOUR CLIENT ID

		// This can be called at any point to connect silently to. You can also call the connect method to force sign in which will log the user in to all plus and games services
		PlayGameServices.authenticate();

		PlayGameServices.setAchievementToastSettings( GPGToastPlacement.Bottom, 50 );
	}

	public static void GPShowAchievements()
	{
		Logmanager.AddToLog("showAchievements");
		PlayGameServices.showAchievements();
	}

	public static void GPUnlockAchievements( string achievementId )
	{
		// No separator is added, so id "ach_1" logs as "unlockAchievementach_1".
		Logmanager.AddToLog("unlockAchievement" + achievementId);
		PlayGameServices.unlockAchievement( achievementId, true );
	}

	public static void GPShowLeaderboard( string leaderBoardId )
	{
		Logmanager.AddToLog("showLeaderboard" + leaderBoardId);
		PlayGameServices.showLeaderboard( leaderBoardId, GPGLeaderboardTimeScope.AllTime );
	}

	public static void GPSubmitScore( string leaderBoardId, int score )
	{
		// Unlike the other actions, score submissions are not written to the log.
		PlayGameServices.submitScore( leaderBoardId, score );
	}
}
