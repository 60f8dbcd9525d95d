/*
 * Shows a chariot picker: a full-screen background, two boxes, the current chariot image and up to
 * four image buttons, all placed from a top-left anchor and scaled by screenMod. Update refreshes
 * the anchor and scale, handles Escape, and plays a hover sound by testing the mouse against its
 * own copies of the button rectangles. OnGUI draws the screen and handles clicks. The arrows step
 * the index chariot through 0 to 7 and swap the shown image to match, and Select stores the index
 * in ChampionshipHUD_GUI before returning to the Championship scene.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class SelectChariotHUD_GUI : MonoBehaviour
{
	/**
	 * SelectChariotHUD_GUI()
	 * Sets up the required variables for the SelectChariotHUD_GUI HUD elements
	 **/
	public SelectChariotHUD_GUI()
	{
		background = new TextureGUI();
		menuBox = new TextureGUI();
		downBar = new TextureGUI();
		chariots = new SwitchGUI();
		leftarrow = new TextureGUI ();
		rightarrow = new TextureGUI ();
		mainmenuback = new TextureGUI ();
		select = new TextureGUI ();
		topLeft = new Location();
	}

	public TextureGUI background;
	public TextureGUI menuBox;
	public TextureGUI downBar;
	public SwitchGUI chariots;
	public TextureGUI leftarrow;
	public TextureGUI rightarrow;
	public TextureGUI mainmenuback;
	public TextureGUI select;
	private Vector2 mousePos;
	/// <summary>
	/// Only y is used: the Input.mousePosition height at which the last hover sound played.
	/// </summary>
	private Vector2 lastPos;
	private Rect leftarrowRect;
	private Rect rightarrowRect;
	private Rect mainmenubackRect;
	private Rect selectRect;
	public Location topLeft;
	public GUIStyle noGuiStyle;
	public float width;
	public float screenMod;
	/// <summary>
	/// Index of the shown chariot. The arrows keep it within 0 to 7, and the Select button hands it
	/// on.
	/// </summary>
	public int chariot = 0;
	public AudioClip click;
	public AudioClip over;
	/// <summary>
	/// Set after a hover sound plays, so the sound does not repeat every frame while the mouse
	/// stays over a button.
	/// </summary>
	public bool inside = false;

	/**
	 * Update()
	 * Plays a sound when the mouse starts hovering over a virtual button
	 **/
	void Update ()
	{
		topLeft.updateLocation ();
		width = Screen.width;
		screenMod = CWConstants.fixedWidth / width;

		if (Input.GetKeyUp(KeyCode.Escape))
			Application.LoadLevel("Championship");

		// Input.mousePosition counts y from the bottom, while GUI rectangles count from the top.
		// With a 600-pixel-tall screen, a mouse y of 100 becomes 500.
		mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		leftarrowRect = new Rect(topLeft.offset.x + leftarrow.offset.x / screenMod, topLeft.offset.y + leftarrow.offset.y / screenMod, leftarrow.texture.width /(1.875f*screenMod), leftarrow.texture.height /(1.875f*screenMod));
		rightarrowRect = new Rect(topLeft.offset.x + rightarrow.offset.x / screenMod, topLeft.offset.y + rightarrow.offset.y / screenMod, rightarrow.texture.width /(1.875f*screenMod), rightarrow.texture.height /(1.875f*screenMod));
		// These two hover areas differ from the drawn buttons: they start 35 pixels lower and have
		// a quarter of the height. For example, a 200-pixel texture at screenMod 1 is drawn about
		// 107 pixels tall but hovers over only about 27.
		mainmenubackRect = new Rect(topLeft.offset.x + mainmenuback.offset.x / screenMod, topLeft.offset.y + mainmenuback.offset.y / screenMod + 35, mainmenuback.texture.width /(1.875f*screenMod), mainmenuback.texture.height /(1.875f*screenMod*4));
		selectRect = new Rect(topLeft.offset.x + select.offset.x / screenMod, topLeft.offset.y + select.offset.y / screenMod + 35, select.texture.width /(1.875f*screenMod), select.texture.height /(1.875f*screenMod*4));

		// An arrow's hover area counts only while the arrow is drawn.
		if(chariot > 0 && leftarrowRect.Contains(mousePos) && !inside)
		{
			// The else-if chain plays at most one sound per frame, for the first area that
			// matches. PlayOneShot uses the AudioSource on this GameObject.
			audio.PlayOneShot (over);
			lastPos.y = Input.mousePosition.y;
			inside = true;
		}
		else if(chariot < 7 && rightarrowRect.Contains(mousePos) && !inside)
		{
			audio.PlayOneShot (over);
			lastPos.y = Input.mousePosition.y;
			inside = true;
		}
		else if(mainmenubackRect.Contains(mousePos) && !inside)
		{
			audio.PlayOneShot (over);
			lastPos.y = Input.mousePosition.y;
			inside = true;
		}
		else if(selectRect.Contains(mousePos) && !inside)
		{
			audio.PlayOneShot (over);
			lastPos.y = Input.mousePosition.y;
			inside = true;
		}

		// inside clears only after the mouse moves more than 20 pixels up or down from where the
		// sound played. Sideways movement keeps it set, so sliding to another button at the same
		// height plays no new sound.
		if (inside)
			if (Mathf.Abs (lastPos.y - Input.mousePosition.y) > 20)
				inside = false;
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
		/*Chariots Texture*/
		GUI.Box (new Rect (topLeft.offset.x + chariots.offset.x / screenMod, topLeft.offset.y + chariots.offset.y / screenMod, chariots.texture.width /(1.875f*screenMod), chariots.texture.height /(1.875f*screenMod)), chariots.texture, noGuiStyle);
		/*Select Chariot Button*/
		if(chariot > 0)
		{
			if(GUI.Button(new Rect(topLeft.offset.x + leftarrow.offset.x / screenMod, topLeft.offset.y + leftarrow.offset.y / screenMod, leftarrow.texture.width /(1.875f*screenMod), leftarrow.texture.height /(1.875f*screenMod)), leftarrow.texture, noGuiStyle))
			{
				audio.PlayOneShot (click);
				// chariot-=1 lowers the field first and passes the new value, so from 3 the image
				// switches to index 2.
				if(chariot >= 1)
					chariots.changeTexture(chariot-=1);
			}
		}
		if(chariot < 7)
		{
			// Shown only below 7, so one click from 6 reaches 7 and the arrow then disappears.
			if(GUI.Button(new Rect(topLeft.offset.x + rightarrow.offset.x / screenMod, topLeft.offset.y + rightarrow.offset.y / screenMod, rightarrow.texture.width /(1.875f*screenMod), rightarrow.texture.height /(1.875f*screenMod)), rightarrow.texture, noGuiStyle))
			{
				audio.PlayOneShot (click);
				if(chariot <= 7)
					chariots.changeTexture(chariot+=1);
			}
		}
		/*Mainmenu Button*/
		if(GUI.Button(new Rect(topLeft.offset.x + mainmenuback.offset.x / screenMod, topLeft.offset.y + mainmenuback.offset.y / screenMod, mainmenuback.texture.width /(1.875f*screenMod), mainmenuback.texture.height /(1.875f*screenMod)), mainmenuback.texture, noGuiStyle))
		{
			audio.PlayOneShot (click);
			Application.LoadLevel("Championship");
		}
		/*Select Button*/
		if(GUI.Button(new Rect(topLeft.offset.x + select.offset.x / screenMod, topLeft.offset.y + select.offset.y / screenMod, select.texture.width /(1.875f*screenMod), select.texture.height /(1.875f*screenMod)), select.texture, noGuiStyle))
		{
			audio.PlayOneShot (click);
			// Written to a static field before loading, so the value is still there when the
			// Championship scene runs. The back button and Escape skip this step.
			ChampionshipHUD_GUI.chariot = chariot;
			Application.LoadLevel("Championship");
		}
	}
}
