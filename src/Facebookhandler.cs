/*
 * Unity component that initializes the Prime31 Facebook plugin at start and offers two methods
 * that post a message with a fixed link, title, image and description, both reporting through one
 * callback.
 */
using UnityEngine;
using Prime31;


public class Facebookhandler : MonoBehaviour
{
	
	
	#region FacebookCombo


	/// <summary>
	/// Callback shared by both posts: a non-null error is logged as an error, otherwise the result
	/// is logged.
	/// </summary>
	void completionHandler( string error, object result )
	{
		if( error != null )
		{
			Debug.LogError( error );
		}
		else
		{
			Utils.logObject( result );
		}
	}
	
	#endregion
	
	
	// Use this for initialization
	void Start ()
	{
		FacebookCombo.init();
	}
	
	
	public void	postScoreToFacebook(string message)
	{
		Facebook.instance.postMessageWithLinkAndLinkToImage( message, "http://game-studio.example", "Chairot Wars", "http://media-host.example/CHARIOTWARS.jpg", "Story-led AAA racing game set in Ancient Rome", completionHandler );
	}

	/// <summary>
	/// Same post as postScoreToFacebook, but with a multiplayer title.
	/// </summary>
	public void	postScoreToFacebookMultiplayer(string message)
	{
		Facebook.instance.postMessageWithLinkAndLinkToImage( message, "http://game-studio.example", "Chairot Wars Multiplayer", "http://media-host.example/CHARIOTWARS.jpg", "Story-led AAA racing game set in Ancient Rome", completionHandler );
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
