/*
 * In Awake, writes a lock value into PlayerPrefs for each level and saves once at the end. A true
 * in isLockedLevels[i] stores 1 and a false stores 0, keyed by CWConstants.levelNames[i].
 */
using UnityEngine;

public class Cheat : MonoBehaviour 
{

	public bool[] isLockedLevels;

	string[] levelNames;

	public string unlock = "unlock";
	public string reset = "reset";

	private string _unlocked;
	
	private string _reset;

	void Awake () 
	{
		levelNames = CWConstants.levelNames;
		SetLevelLock();
	}

	public void SetLevelLock()
	{
		// levelNames is read with the same index, so it needs at least isLockedLevels.Length
		// entries.
		for (int i = 0; i < isLockedLevels.Length; i++) 
		{
			// Every game mode branch makes the same call, so the saved mode does not change what
			// is written.
			if(PlayerPrefs.HasKey(CWConstants.gameMode))
			{
				if(PlayerPrefs.GetString(CWConstants.gameMode) == "TIMETRIAL")
				{
					UpdateLevelLocks(isLockedLevels[i], levelNames[i]);
				}
				else
				{
					UpdateLevelLocks(isLockedLevels[i], levelNames[i]);
				}
			}
			else
			{
				UpdateLevelLocks(isLockedLevels[i], levelNames[i]);
			}
			
		}
		PlayerPrefs.Save();
	}
	
	void UpdateLevelLocks(bool _isLock, string _levelname)
	{
		if(_isLock)
		{
			UpdatePlayerPrefabs(_levelname, 1);
			Debug.Log(" unlocked");
		}
		else
		{
			UpdatePlayerPrefabs(_levelname, 0);
			Debug.Log(" locked");
		}
	}
	
	void UpdatePlayerPrefabs(string _levelName, int _lockState)
	{
		PlayerPrefs.SetInt(_levelName, _lockState);
	}


}
