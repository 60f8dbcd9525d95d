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
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		DontDestroyOnLoad(this);	
	}
	
	//function to call load the sceen in the scene asynchroniously
	public void LoadNextLevel(int _sceneIndex)
	{
		PlayerPrefs.SetInt("NEXTLOADINGLEVELNAME", _sceneIndex);
		CWConstants.currentLevel = (CWConstants.SCENE_ENUM)_sceneIndex;

		print("level loading manager loads " + (int)CWConstants.SCENE_ENUM.LOADING_SCREEN + " level");
		// The requested index goes to PlayerPrefs and currentLevel, but scene 11 is opened every
		// time.
		Application.LoadLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);
	}

	public void LoadNextLevel(string _levelName)
	{

	}

	// The menus, the HUD and the results ask for a track by its scene index; the loading screen
	// loads LevelInfo's selected level.
	public void ShowStoryBoardWithLevelID(int _sceneIndex)
	{
		LevelInfo.instance.selectedLevelidx = _sceneIndex;
		LoadNextLevel(_sceneIndex);
	}

	public void ShowStoryBoard()
	{
		Application.LoadLevel((int)CWConstants.SCENE_ENUM.STORYBOARD);
	}



	void OnGUI()
	{
	}

	void OnApplicationPause(bool pauseStatus)
	{
	}
}
#endregion
