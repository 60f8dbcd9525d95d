/*
 * Describes a horse as a menu item, adding origin, speed and size to ItemManager's name and lock
 * state. Under a parent tagged MenuItem it stays enabled, holds its position at (0,-1.5,0) each
 * frame and draws a window with the four values. Under any other parent it disables itself. Its
 * own Start hides ItemManager.Start, so baseStart is the way to load the lock state from
 * PlayerPrefs.
 */
using UnityEngine;

public class HorseProperties : ItemManager{


	public enum SIZE
	{
		SHORT,
		MEDIUM,
		LARGE,
		TALLSLEEK
	}
	public string RegionOfOrigin;
	
	public float speed;
	public SIZE size;
	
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
	
	public void baseStart()
	{
		base.Start();
	}
	
	
	void Update()
	{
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
		
		
		descriptionBox = GUI.Window( 1, descriptionBox, DoMenuWindow, string.Empty);
	}
	
	private void DoMenuWindow(int id)
	{
		ShowDescription();	
	}
	
	void ShowDescription()
	{
		GUILayout.Label("Name" + "  -> " + nameOfTheItem);
		GUILayout.Label("Region of Origin" + "  -> " + RegionOfOrigin);
		GUILayout.Label("Speed" + " -> " + speed);
		// The enum prints as its name, for example TALLSLEEK.
		GUILayout.Label("Size" + "  -> " + size);
	}

	/// <summary>
	/// Returns isLocked as currently held, which matches PlayerPrefs only after baseStart has run.
	/// </summary>
	public bool GetUnLockStatusOfHorses()
	{
		return GetUnLockStatus();
	}
	/// <summary>
	/// Changes nothing unless the item has a name and a PlayerPrefs key, which
	/// ItemManager.UpdateLockStatus writes.
	/// </summary>
	public void UnLockHorse()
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
