/*
 * Shows the story pictures in a window, one per NEXT press. After the last picture it shows the
 * closing text and a loading message, and starts loading MAIN_MENU asynchronously.
 */
using UnityEngine;

public class EndingGUI: MonoBehaviour 
{
	public float fixedWidth;
	public float fixedHeight;
	
	public GUISkin customSkin = null;
	
	public Rect endWindow;
	
	public Texture2D[] storyPictures;

	public int idx = 0;

	public AudioClip click;
	
	void OnGUI()
	{
	
		GUI.skin = customSkin;
		
		// Maps the fixedWidth by fixedHeight layout onto the screen; both must be nonzero.
		GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / fixedWidth, Screen.height / fixedHeight, 1f));
		
		endWindow = GUILayout.Window(0, endWindow, EndingWindow, string.Empty);								
	}

	void EndingWindow(int id)
	{
		GUILayout.Label("", "Divider");
		GUILayout.FlexibleSpace();

		if(idx < storyPictures.Length)
		{
			GUILayout.Box(storyPictures[idx], GUILayout.MaxHeight(550f));
		}
		else
		{
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Label("TO BE CONTINUED………", "BoldOutlineText");
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
		}
			
		GUILayout.FlexibleSpace();

		GUILayout.Label("", "Divider");

		// The load and collection start only on the press that moves idx from Length-1 to Length.
		// With no pictures, the button never shows and nothing is loaded.
		if(idx < storyPictures.Length && GUILayout.Button("NEXT"))
		{
			idx++;
			if(idx >= storyPictures.Length )
			{
				Application.LoadLevelAsync("MAIN_MENU");
				collectGarbage.collect();
			}
		}

		// Shown from the frame after the last NEXT press, while the asynchronous load runs.
		if(idx >= storyPictures.Length)
		{
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.Label("LOADING LEVEL. PLEASE WAIT", "LightText");
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
		}
			
		GUILayout.Label("", "Divider");
	}
}
