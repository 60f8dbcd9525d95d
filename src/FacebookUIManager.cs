using UnityEngine;
using Prime31;


public class FacebookUIManager : MonoBehaviourGUI
{
	// convenience method to just log results to the console
	void completionHandler( string error, object result )
	{
		// Errors go to the error log; successful results are dumped as-is.
		if( error != null )
			Debug.LogError( error );
		else
			Prime31.Utils.logObject( result );
	}
	
	void Start()
	{
		// we can't just save to a generic filename as the taking of the screenshot and the saving are async
		// our screenshot is taken at the end of the first frame so it happens after the Start methods execute
		Application.CaptureScreenshot( screenshotFilename );
	}
	public void Facebookwallpost(string message)
	{
		// Reaches every component on this object and its children; DontRequireReceiver keeps it
		// silent when none defines postScoreToFacebook.
		BroadcastMessage( "postScoreToFacebook" , message, SendMessageOptions.DontRequireReceiver );
	}

	// this will be the name of the screenshot we take
	public static string screenshotFilename = "someScreenshot.png";
}
