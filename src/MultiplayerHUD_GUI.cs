/*
 * Draws a menu screen with Unity's immediate-mode GUI: a full-screen background, two boxes and
 * eight image buttons, all placed from a shared top-left anchor. Update runs first each frame to
 * refresh the anchor and the scale factor screenMod. OnGUI then uses both to size and place every
 * element, so the textures shrink or grow with the screen width. Five of the buttons only advance
 * their own image through nextTexture; the chariot, main-menu and gameplay buttons load another
 * scene.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class MultiplayerHUD_GUI : MonoBehaviour
{
	/**
	 * MultiplayerHUD_GUI()
	 * Sets up the required variables for the MultiplayerHUD_GUI HUD elements
	 **/
	public MultiplayerHUD_GUI()
	{
		// Each HUD element starts as its own instance, so Update and OnGUI have an object to read
		// even when nothing is set in the Inspector.
		background = new TextureGUI();
		menuBox = new TextureGUI();
		downBar = new TextureGUI();
		// The SwitchGUI elements are the buttons whose image is stepped with nextTexture when
		// clicked.
		selectlevel= new SwitchGUI();
		selectchariot = new SwitchGUI();
		selecthorse = new SwitchGUI();
		selectcharioteer= new SwitchGUI();
		findopponent= new SwitchGUI();
		credits= new SwitchGUI();
		mainmenuback = new TextureGUI();
		gameplay = new TextureGUI();
		topLeft = new Location();
	}

	public TextureGUI background;
	public TextureGUI menuBox;
	public TextureGUI downBar;
	public SwitchGUI selectlevel;
	public SwitchGUI selectchariot;
	public SwitchGUI selecthorse;
	public SwitchGUI selectcharioteer;
	public SwitchGUI findopponent;
	public SwitchGUI credits;
	public TextureGUI mainmenuback;
	public TextureGUI gameplay;
	public Location topLeft;
	public GUIStyle noGuiStyle;
	public float width;
	/// <summary>
	/// Ratio of CWConstants.fixedWidth to the current screen width. Positions and sizes are divided
	/// by it, so a narrower screen gives a larger ratio and smaller elements.
	/// </summary>
	public float screenMod;

	// level|chariot|horse|charioteer
	[NonSerialized]
	public static int level;

	/// <summary>
	/// Static, so one value is shared by every instance and is kept when Application.LoadLevel
	/// changes the scene.
	/// </summary>
	[NonSerialized]
	public static int chariot;

	[NonSerialized]
	public static int horse;

	[NonSerialized]
	public static int charioteer;

	/**
	 * Update()
	 * Updates the anchor location and the screen scaling factor
	 **/
	void Update ()
	{
		// Refreshed here so that OnGUI, which Unity calls after Update in a frame, places the
		// elements from this frame's anchor.
		topLeft.updateLocation ();
		width = Screen.width;
		 // Example: if the screen is half the fixed width, screenMod is 2, and a 300-pixel texture
		 // is drawn 300 / (1.875 * 2) = 80 pixels wide.
		 screenMod = CWConstants.fixedWidth / width;
	}

	/**
	 * OnGUI()
	 * Draws all of the HUD elements to the screen based on the GUI variable properties
	 **/
	void OnGUI ()
	{
		/*Background*/
		if (background.texture)
			GUI.DrawTexture (new Rect (background.offset.x, background.offset.y, Screen.width, Screen.height), background.texture, ScaleMode.StretchToFill, true);
		/*Menu Box*/
		GUI.Box (new Rect (topLeft.offset.x + menuBox.offset.x / screenMod, topLeft.offset.y + menuBox.offset.y / screenMod, menuBox.texture.width /(1.875f*screenMod), menuBox.texture.height /(1.875f*screenMod)), menuBox.texture, noGuiStyle);
		/*Down Bar*/
		GUI.Box (new Rect (topLeft.offset.x + downBar.offset.x / screenMod, topLeft.offset.y + downBar.offset.y / screenMod, downBar.texture.width /(1.875f*screenMod), downBar.texture.height /(1.875f*screenMod)), downBar.texture, noGuiStyle);
		/*Select Level Button*/
		if(GUI.Button(new Rect(topLeft.offset.x + selectlevel.offset.x / screenMod, topLeft.offset.y + selectlevel.offset.y / screenMod, selectlevel.texture.width /(1.875f*screenMod), selectlevel.texture.height /(1.875f*screenMod)), selectlevel.texture, noGuiStyle))
		{
			// Clicking only advances this button's own image; no scene is loaded and no selection
			// value is stored.
			selectlevel.nextTexture();
		}
		/*Select Chariot Button*/
		if(GUI.Button(new Rect(topLeft.offset.x + selectchariot.offset.x / screenMod, topLeft.offset.y + selectchariot.offset.y / screenMod, selectchariot.texture.width /(1.875f*screenMod), selectchariot.texture.height /(1.875f*screenMod)), selectchariot.texture, noGuiStyle))
		{
			selectchariot.nextTexture();
			// The image is advanced first, then the scene named Selectchariot is loaded. The name
			// must match a scene in the build settings.
			Application.LoadLevel("Selectchariot");
		}
		/*Select Horse Button*/
		if(GUI.Button(new Rect(topLeft.offset.x + selecthorse.offset.x / screenMod, topLeft.offset.y + selecthorse.offset.y / screenMod, selecthorse.texture.width /(1.875f*screenMod), selecthorse.texture.height /(1.875f*screenMod)), selecthorse.texture, noGuiStyle))
		{
			selecthorse.nextTexture();
		}
		/*Select Charioteer Button*/
		if(GUI.Button(new Rect(topLeft.offset.x + selectcharioteer.offset.x / screenMod, topLeft.offset.y + selectcharioteer.offset.y / screenMod, selectcharioteer.texture.width /(1.875f*screenMod), selectcharioteer.texture.height /(1.875f*screenMod)), selectcharioteer.texture, noGuiStyle))
		{
			selectcharioteer.nextTexture();
		}
		/*Find Opponent Button*/
		if(GUI.Button(new Rect(topLeft.offset.x + findopponent.offset.x / screenMod, topLeft.offset.y + findopponent.offset.y / screenMod, findopponent.texture.width /(1.875f*screenMod), findopponent.texture.height /(1.875f*screenMod)), findopponent.texture, noGuiStyle))
		{
			findopponent.nextTexture();
		}
		/*Credits Button*/
		if(GUI.Button(new Rect(topLeft.offset.x + credits.offset.x / screenMod, topLeft.offset.y + credits.offset.y / screenMod, credits.texture.width /(1.875f*screenMod), credits.texture.height /(1.875f*screenMod)), credits.texture, noGuiStyle))
		{
			credits.nextTexture();
		}
		/*Mainmenu Button*/
		if(GUI.Button(new Rect(topLeft.offset.x + mainmenuback.offset.x / screenMod, topLeft.offset.y + mainmenuback.offset.y / screenMod, mainmenuback.texture.width /(1.875f*screenMod), mainmenuback.texture.height /(1.875f*screenMod)), mainmenuback.texture, noGuiStyle))
		{
			// Goes to the MainMenu scene without changing any image.
			Application.LoadLevel("MainMenu");
		}
		/*Gameplay Button*/
		if(GUI.Button(new Rect(topLeft.offset.x + gameplay.offset.x / screenMod, topLeft.offset.y + gameplay.offset.y / screenMod, gameplay.texture.width /(1.875f*screenMod), gameplay.texture.height /(1.875f*screenMod)), gameplay.texture, noGuiStyle))
		{
			// Starts the scene named Greek directly, with no selection step in between.
			Application.LoadLevel("Greek");
		}
	}
}
