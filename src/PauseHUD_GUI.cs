using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class PauseHUD_GUI : MonoBehaviour
{
	/**
	 * PauseHUD_GUI()
	 * Sets up the required variables for the PauseHUD_GUI HUD elements
	 **/
	public PauseHUD_GUI()
	{
		background = new TextureGUI();
		backrace = new SwitchGUI();
		quitrace = new SwitchGUI();
		topLeft = new Location();
	}

	public TextureGUI background;
	public SwitchGUI backrace;
	public SwitchGUI quitrace;
	public Location topLeft;
	public GUIStyle noGuiStyle;
	public float width;
	public float screenMod;
	/// <summary>
	/// Set by Escape in Update and cleared only by the back-to-race button; while true OnGUI keeps
	/// forcing the time scale to 0.
	/// </summary>
	public bool pause = false;
	
	void Update ()
	{
		topLeft.updateLocation ();
		width = Screen.width;
		// Float division as in the other menus: 1024 over the current screen width, e.g. 0.8 at
		// 1280 pixels.
		screenMod = CWConstants.fixedWidth / width;

		// Resets both buttons to their first texture each time the pause opens, so a texture left
		// by an earlier click does not carry over.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			pause = true;
			backrace.changeTexture(0);
			quitrace.changeTexture(0);
		}
	}

	/**
	 * OnGUI()
	 * Draws all of the HUD elements to the screen based on the GUI variable properties
	 **/
	void OnGUI ()
	{
		if (pause)
		{
			// Set every GUI pass while paused, which freezes physics and time-scaled updates;
			// Update and OnGUI themselves keep running.
			Time.timeScale = 0;

			/*Background*/
			if (background.texture)
				GUI.DrawTexture (new Rect (background.offset.x, background.offset.y, Screen.width, Screen.height), background.texture, ScaleMode.StretchToFill, true);
			/*Back To Race Button*/
			if(GUI.Button(new Rect(topLeft.offset.x + backrace.offset.x / screenMod, topLeft.offset.y + backrace.offset.y / screenMod, backrace.texture.width /(1.875f*screenMod), backrace.texture.height /(1.875f*screenMod)), backrace.texture, noGuiStyle))
			{
				backrace.nextTexture();
				pause = false;
				Time.timeScale = 1;
			}
			/*Quit Race Button*/
			if(GUI.Button(new Rect(topLeft.offset.x + quitrace.offset.x / screenMod, topLeft.offset.y + quitrace.offset.y / screenMod, quitrace.texture.width /(1.875f*screenMod), quitrace.texture.height /(1.875f*screenMod)), quitrace.texture, noGuiStyle))
			{
				quitrace.nextTexture();
				// Normal time again, so the next scene does not run frozen.
				Time.timeScale = 1;
				// Scene names are case sensitive, so this must match the scene name exactly as
				// listed in the build settings.
				Application.LoadLevel("MainMenu");
			}
		}
	}
}
