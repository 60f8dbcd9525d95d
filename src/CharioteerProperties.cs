/*
 * Shows a charioteer as a menu item. Under a parent tagged MenuItem it stays enabled, holds its
 * position at (0,-1.5,0) and draws its name in window 111. Under any other parent it disables
 * itself. Its own Start hides ItemManager.Start, so baseStart is the way to load the lock state.
 */
using UnityEngine;

public class CharioteerProperties : ItemManager
{
	
	public GUISkin customSkin = null;
	
	public Rect descriptionBox;
	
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
	
	public void baseStart()
	{
		base.Start();
	}

	
	
	void Update()
	{
		
		
		// Turns itself off while a level loads, and nothing in this class turns it back on.
		if(Application.isLoadingLevel)
		{
			enabled = false;
		}
		if(gameObject.transform.parent.tag == "MenuItem")
		{
			gameObject.transform.position = new Vector3(0,-1.5f,0);
		}
		
		
	}

	
	GUISkin GetCurrentSkin()
	{
		return customSkin;
	}
	
	private void OnGUI()
	{
		GUI.skin = GetCurrentSkin();
		
		GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / (float)CWConstants.fixedWidth, Screen.height / (float)CWConstants.fixedHeight, 1f));
		
		
		descriptionBox = GUI.Window( 111, descriptionBox, DoMenuWindow, string.Empty);
	}
	
	private void DoMenuWindow(int id)
	{
		ShowDescription();	
	}
	
	void ShowDescription()
	{
		GUILayout.Label("Name" + "  -> " + nameOfTheItem);
	}
	
	public string GetName()
	{
		return nameOfTheItem;
	}
}
