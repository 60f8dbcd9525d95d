/*
 * Shows a horse picker: a full-screen background, two boxes, the current horse image and up to
 * four image buttons, placed from a top-left anchor and scaled by screenMod. Each frame, Update
 * refreshes anchor and scale, handles Escape, and plays a hover sound by testing the mouse against
 * its own copies of the button rectangles. OnGUI then draws everything and reacts to clicks. The
 * arrows step the index horse through 0 to 7 and swap the shown image, and Select stores the index
 * in ChampionshipHUD_GUI and returns to the Championship scene.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class SelectHorseHUD_GUI : MonoBehaviour
{
	/**
	 * SelectHorseHUD_GUI()
	 * Sets up the required variables for the SelectHorseHUD_GUI HUD elements
	 **/
	public SelectHorseHUD_GUI()
	{
		background = new TextureGUI();
		menuBox = new TextureGUI();
		downBar = new TextureGUI();
		horses = new SwitchGUI();
		leftarrow = new TextureGUI ();
		rightarrow = new TextureGUI ();
		mainmenuback = new TextureGUI ();
		select = new TextureGUI ();
		topLeft = new Location();
	}
	
	public TextureGUI background;
	public TextureGUI menuBox;
	public TextureGUI downBar;
	public SwitchGUI horses;
	public TextureGUI leftarrow;
	public TextureGUI rightarrow;
	public TextureGUI mainmenuback;
	public TextureGUI select;
	/// <summary>
	/// Mouse position converted to GUI coordinates; y counts down from the top edge.
	/// </summary>
	private Vector2 mousePos;
	/// <summary>
	/// Just y is used: the Input.mousePosition height at the moment the last hover sound started.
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
	/// Index of the shown horse. Arrow visibility limits it to 0 to 7, and Select passes it on.
	/// </summary>
	public int horse = 0;
	public AudioClip click;
	public AudioClip over;
	/// <summary>
	/// True once a hover sound has played, so the sound is not repeated every frame.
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

		// Escape leaves for the Championship scene without saving horse.
		if (Input.GetKeyUp(KeyCode.Escape))
			Application.LoadLevel("Championship");
		
		// GUI rectangles measure y from the top while Input.mousePosition measures from the
		// bottom. On a 720-pixel-tall screen, mouse y 120 becomes 600.
		mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		leftarrowRect = new Rect(topLeft.offset.x + leftarrow.offset.x / screenMod, topLeft.offset.y + leftarrow.offset.y / screenMod, leftarrow.texture.width /(1.875f*screenMod), leftarrow.texture.height /(1.875f*screenMod));
		rightarrowRect = new Rect(topLeft.offset.x + rightarrow.offset.x / screenMod, topLeft.offset.y + rightarrow.offset.y / screenMod, rightarrow.texture.width /(1.875f*screenMod), rightarrow.texture.height /(1.875f*screenMod));
		// These hover areas sit 35 pixels below the drawn buttons and are a quarter of their
		// height. A 300-pixel texture at screenMod 1 is drawn 160 pixels tall but hovers over 40.
		mainmenubackRect = new Rect(topLeft.offset.x + mainmenuback.offset.x / screenMod, topLeft.offset.y + mainmenuback.offset.y / screenMod + 35, mainmenuback.texture.width /(1.875f*screenMod), mainmenuback.texture.height /(1.875f*screenMod*4));
		selectRect = new Rect(topLeft.offset.x + select.offset.x / screenMod, topLeft.offset.y + select.offset.y / screenMod + 35, select.texture.width /(1.875f*screenMod), select.texture.height /(1.875f*screenMod*4));
		
		// An arrow's hover area counts only while the arrow is drawn.
		if(horse > 0 && leftarrowRect.Contains(mousePos) && !inside)
		{
			// In the else-if chain only the first matching area fires, so at most one sound plays
			// per frame.
			audio.PlayOneShot (over);
			lastPos.y = Input.mousePosition.y;
			inside = true;
		}
		else if(horse < 7 && rightarrowRect.Contains(mousePos) && !inside)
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
		
		// inside clears only after the mouse moves more than 20 pixels vertically from where the
		// sound played. Moving sideways keeps it set, so the next button at the same height stays
		// silent.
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
		/*Horses Texture*/
		GUI.Box (new Rect (topLeft.offset.x + horses.offset.x / screenMod, topLeft.offset.y + horses.offset.y / screenMod, horses.texture.width /(1.875f*screenMod), horses.texture.height /(1.875f*screenMod)), horses.texture, noGuiStyle);
		/*Select Horse Button*/
		if(horse > 0)
		{
			if(GUI.Button(new Rect(topLeft.offset.x + leftarrow.offset.x / screenMod, topLeft.offset.y + leftarrow.offset.y / screenMod, leftarrow.texture.width /(1.875f*screenMod), leftarrow.texture.height /(1.875f*screenMod)), leftarrow.texture, noGuiStyle))
			{
				audio.PlayOneShot (click);
				// horse-=1 changes the field before the call, so going left from 2 shows image 1.
				if(horse >= 1)
					horses.changeTexture(horse-=1);
			}
		}
		if(horse < 7)
		{
			// Shown only while horse is below 7; after the click that reaches 7, this arrow is no
			// longer drawn.
			if(GUI.Button(new Rect(topLeft.offset.x + rightarrow.offset.x / screenMod, topLeft.offset.y + rightarrow.offset.y / screenMod, rightarrow.texture.width /(1.875f*screenMod), rightarrow.texture.height /(1.875f*screenMod)), rightarrow.texture, noGuiStyle))
			{
				audio.PlayOneShot (click);
				if(horse <= 7)
					horses.changeTexture(horse+=1);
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
			// Stored in a static field before loading, so the Championship scene can read the
			// choice. The back button does not store it.
			ChampionshipHUD_GUI.horse = horse;
			Application.LoadLevel("Championship");
		}
	}
}
