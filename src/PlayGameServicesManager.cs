using UnityEngine;

/// <summary>
/// All members are static, so callers need no instance of this component in the scene.
/// </summary>
public class PlayGameServicesManager : global::Prime31.MonoBehaviourGUI
{
	private static string googlePlusId = "YOUR_WEB_CLIENT_ID.apps.googleusercontent.com"; // REPLACE WITH YOUR WEB CLIENT ID
	private static string result = string.Empty;

	public static void CustomStart()
	{
		// This will enable the BUTTON_SIGN_IN and BUTTON_SIGN_OUT buttons to display according to the users authenticated state.
		PlayGameServices.init( googlePlusId, true, true, true ); 

		PlayGameServices.init( "YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true ); // REPLACE WITH YOUR CLIENT ID

		// This can be called at any point to connect silently to. You can also call the connect method to force sign in which will log the user in to all plus and games services
		PlayGameServices.authenticate();

		PlayGameServices.setAchievementToastSettings( GPGToastPlacement.Bottom, 50 );
	}

	public static void GPShowAchievements()
	{
		PlayGameServices.showAchievements();
	}

	/// <summary>
	/// The id is passed on unchecked; null or empty values reach the service as given.
	/// </summary>
	public static void GPUnlockAchievements( string achievementId )
	{
		PlayGameServices.unlockAchievement( achievementId, true );
	}

	public static void GPShowLeaderboard( string leaderBoardId )
	{
		// Only the all-time leaderboard view is opened; other time scopes aren't reachable through
		// this method.
		PlayGameServices.showLeaderboard( leaderBoardId, GPGLeaderboardTimeScope.AllTime );
	}

	public static void GPSubmitScore( string leaderBoardId, int score )
	{
		PlayGameServices.submitScore( leaderBoardId, score );
	}
}
