using UnityEngine;

public class LevelLoadingManager : MonoBehaviour 
{	
	
	#region MonoMethods
	
	void Awake()
	{
		// One flag per level name, all starting false.
		CWConstants.isLockedLevel = new bool[CWConstants.levelNames.Length];
	}
	
	// Use this for initialization
	void Start () 
	{
		// -1 is SleepTimeout.NeverSleep, which keeps the screen on.
		Screen.sleepTimeout = -1;
		DontDestroyOnLoad(this);	
	}
	
	//function to call load the sceen in the scene asynchroniously
	public void LoadNextLevel(int _levelName)
	{
		PlayerPrefs.SetInt("NEXTLOADINGLEVELNAME", _levelName);
		CWConstants.currentLevel = (CWConstants.SCENE_ENUM)_levelName;

		print("level loading manager loads " + 11 + " level");
		// The requested index goes to PlayerPrefs and currentLevel, but scene 11 is opened every
		// time.
		Application.LoadLevel(11);
	}

	public void LoadNextLevel(string _levelName)
	{

	}



	void OnGUI()
	{
	}

	void OnApplicationPause(bool pauseStatus)
	{
	}
}
#endregion
