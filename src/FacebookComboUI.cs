using UnityEngine;
using Prime31;


public class FacebookComboUI : MonoBehaviourGUI
{
	// this will be the name of the screenshot we take
	public static string screenshotFilename = "someScreenshot.png";
	private string _userId;
	private static string googlePlusId = "YOUR_GOOGLE_CLIENT_ID.apps.googlecontent.com";
	
	
	// convenience method to just log results to the console
	void completionHandler( string error, object result )
	{
		if( error != null )
			Debug.LogError( error );
		else
			Prime31.Utils.logObject( result );
	}
	
	
	void Start()
	{
		  //handle Graph API requests
		FacebookManager.graphRequestCompletedEvent += graphRequestCompleted;
		
		PlayGameServices.enableDebugLog( true );
		PlayGameServices.init( "YOUR_GOOGLE_CLIENT_ID.apps.googleusercontent.com", true, true, true );
		// we can't just save to a generic filename as the taking of the screenshot and the saving are async
		// our screenshot is taken at the end of the first frame so it happens after the Start methods execute
		Application.CaptureScreenshot( screenshotFilename );
		//initialize FacebookCombo
		FacebookCombo.init();
	}
	void graphRequestCompleted( object result )
	{
		Utils.logObject( result );
	}
	
	void OnDestroy()
	{
		FacebookManager.graphRequestCompletedEvent -= graphRequestCompleted;
	}
	
	/// <summary>
	/// Invoked by name through FacebookUIManager's broadcast, so renaming it silently stops wall
	/// posts; it must sit on that object or a child.
	/// </summary>
	public void postScoreToFacebook(string message)
	{
		// The outcome of the post is only logged by completionHandler.
		Facebook.instance.postMessageWithLinkAndLinkToImage( message, "http://studio.example", "Chairot Wars", "http://media.example/CHARIOTWARS.jpg", "Story-led AAA racing game set in Ancient Rome", completionHandler );
	}
}
