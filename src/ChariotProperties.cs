/*
 * Shows a chariot as a menu item. While its parent is tagged MenuItem, it stays enabled, keeps its
 * position pinned at (0,-1.5,0) each frame and draws a window with the item's name. Under any
 * other parent it disables itself, so Update and OnGUI never run. Its own Start hides
 * ItemManager.Start, so baseStart is the way to load the lock state from PlayerPrefs.
 */
using UnityEngine;

public class ChariotProperties : ItemManager
{
	public GUISkin customSkin = null;
	
	public Rect descriptionBox;
	
	public string levelName;
	
	void Start()
	{
		if(gameObject.transform.parent.tag == "MenuItem")
		{
			gameObject.transform.position = new Vector3(0,-1.5f,0);
			enabled = true;
		}
		else
		{
			enabled = false;
		}
	}
	
	void Update()
	{
		if(gameObject.transform.parent.tag == "MenuItem")
		{
			gameObject.transform.position = new Vector3(0,-1.5f,0);
		}
		
	}
	
	public void baseStart()
	{
		base.Start();
	}
	
	GUISkin GetCurrentSkin()
	{
		return customSkin;
	}
	
	
	
	private void OnGUI()
	{
		GUI.skin = GetCurrentSkin();
		
		// Scales the GUI from the fixed design size to the screen; on a screen twice the fixed
		// width, everything is drawn twice as wide.
		GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / (float)CWConstants.fixedWidth, Screen.height / (float)CWConstants.fixedHeight, 1f));
		
		
		// The returned rect is stored back so the window keeps its placement next frame.
		descriptionBox = GUI.Window( 1, descriptionBox, DoMenuWindow, string.Empty);
	}
	
	private void DoMenuWindow(int id)
	{
		ShowDescription();	
	}
	
	void ShowDescription()
	{
		GUILayout.Label("Name" + "  -> " + nameOfTheItem);
	}

	public bool GetUnLockStatusOfChariot()
	{
		return GetUnLockStatus();
	}
	public void UnLockChariot()
	{
		UnLockItem();
	}
	
	public string GetLevelName()
	{
		return levelName;
	}
	
	public string GetName()
	{
		return nameOfTheItem;
	}
}
