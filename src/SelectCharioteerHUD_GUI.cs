/*
 * Shows a charioteer picker: a stretched background, two boxes, the current charioteer image and
 * up to four image buttons, positioned from a top-left anchor and scaled by screenMod. Update
 * refreshes anchor and scale first, sends Escape back to the Championship scene, and plays a hover
 * sound by checking the mouse against rectangles it rebuilds itself. OnGUI draws and handles
 * clicks with its own rectangles. The arrows move the index charioteer between 0 and 7 and change
 * the displayed image, and Select copies the index to ChampionshipHUD_GUI before loading the
 * Championship scene.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class SelectCharioteerHUD_GUI : MonoBehaviour
{
	/**
	 * SelectCharioteerHUD_GUI()
	 * Sets up the required variables for the SelectCharioteerHUD_GUI HUD elements
	 **/
	public SelectCharioteerHUD_GUI()
	{
		background = new TextureGUI();
		menuBox = new TextureGUI();
		downBar = new TextureGUI();
		charioteers = new SwitchGUI();
		leftarrow = new TextureGUI ();
		rightarrow = new TextureGUI ();
		mainmenuback = new TextureGUI ();
		select = new TextureGUI ();
		topLeft = new Location();
	}
	
	public TextureGUI background;
	public TextureGUI menuBox;
	public TextureGUI downBar;
	public SwitchGUI charioteers;
	public TextureGUI leftarrow;
	public TextureGUI rightarrow;
	public TextureGUI mainmenuback;
	public TextureGUI select;
	/// <summary>
	/// Mouse position in GUI coordinates, with y measured from the top of the screen, rebuilt each
	/// Update.
	/// </summary>
	private Vector2 mousePos;
	/// <summary>
	/// Only y is read: the raw mouse height recorded when the last hover sound played, used to
	/// decide when hovering has ended.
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
	/// Current charioteer index. It starts at 0, and the arrow visibility rules keep it between 0
	/// and 7.
	/// </summary>
	public int charioteer = 0;
	public AudioClip click;
	public AudioClip over;
	/// <summary>
	/// Guards against replaying the hover sound on every frame the mouse rests on a button.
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

		// Escape returns to the Championship scene without storing charioteer.
		if (Input.GetKeyUp(KeyCode.Escape))
			Application.LoadLevel("Championship");
		
		// The y value is flipped because Input.mousePosition has its origin at the bottom-left and
		// GUI rectangles at the top-left. On a 768-pixel-tall screen, a mouse y of 168 becomes
		// 600.
		mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		leftarrowRect = new Rect(topLeft.offset.x + leftarrow.offset.x / screenMod, topLeft.offset.y + leftarrow.offset.y / screenMod, leftarrow.texture.width /(1.875f*screenMod), leftarrow.texture.height /(1.875f*screenMod));
		rightarrowRect = new Rect(topLeft.offset.x + rightarrow.offset.x / screenMod, topLeft.offset.y + rightarrow.offset.y / screenMod, rightarrow.texture.width /(1.875f*screenMod), rightarrow.texture.height /(1.875f*screenMod));
		// Unlike the drawn buttons, these two hover areas are shifted down 35 pixels and are a
		// quarter as tall. A 150-pixel texture at screenMod 2 is drawn 40 pixels tall but hovers
		// over only 10.
		mainmenubackRect = new Rect(topLeft.offset.x + mainmenuback.offset.x / screenMod, topLeft.offset.y + mainmenuback.offset.y / screenMod + 35, mainmenuback.texture.width /(1.875f*screenMod), mainmenuback.texture.height /(1.875f*screenMod*4));
		selectRect = new Rect(topLeft.offset.x + select.offset.x / screenMod, topLeft.offset.y + select.offset.y / screenMod + 35, select.texture.width /(1.875f*screenMod), select.texture.height /(1.875f*screenMod*4));
		
		// An arrow's hover area counts only while the arrow is drawn.
		if(charioteer > 0 && leftarrowRect.Contains(mousePos) && !inside)
		{
			// Only the first matching area in the chain plays, so one frame never plays two
			// sounds.
			audio.PlayOneShot (over);
			lastPos.y = Input.mousePosition.y;
			inside = true;
		}
		else if(charioteer < 7 && rightarrowRect.Contains(mousePos) && !inside)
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
		
		// Reset needs vertical travel of more than 20 pixels from the recorded height, in either
		// direction. Horizontal motion alone never clears inside.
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
		/*Charioteers Texture*/
		GUI.Box (new Rect (topLeft.offset.x + charioteers.offset.x / screenMod, topLeft.offset.y + charioteers.offset.y / screenMod, charioteers.texture.width /(1.875f*screenMod), charioteers.texture.height /(1.875f*screenMod)), charioteers.texture, noGuiStyle);
		/*Select Charioteer Button*/
		if(charioteer > 0)
		{
			if(GUI.Button(new Rect(topLeft.offset.x + leftarrow.offset.x / screenMod, topLeft.offset.y + leftarrow.offset.y / screenMod, leftarrow.texture.width /(1.875f*screenMod), leftarrow.texture.height /(1.875f*screenMod)), leftarrow.texture, noGuiStyle))
			{
				audio.PlayOneShot (click);
				// charioteer-=1 updates the field and passes its new value, so stepping left from
				// 5 shows image 4.
				if(charioteer >= 1)
					charioteers.changeTexture(charioteer-=1);
			}
		}
		if(charioteer < 7)
		{
			// Not drawn at 7, so the index tops out at 7. From 6, one click reaches 7 and hides
			// this arrow.
			if(GUI.Button(new Rect(topLeft.offset.x + rightarrow.offset.x / screenMod, topLeft.offset.y + rightarrow.offset.y / screenMod, rightarrow.texture.width /(1.875f*screenMod), rightarrow.texture.height /(1.875f*screenMod)), rightarrow.texture, noGuiStyle))
			{
				audio.PlayOneShot (click);
				if(charioteer <= 7)
					charioteers.changeTexture(charioteer+=1);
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
			// The index goes into a static field of ChampionshipHUD_GUI before the scene changes,
			// so the choice outlives this screen.
			ChampionshipHUD_GUI.charioteer = charioteer;
			Application.LoadLevel("Championship");
		}
	}
}
