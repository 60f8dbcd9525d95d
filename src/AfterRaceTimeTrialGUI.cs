/*
 * Time-trial result screen. AfterRaceGUI enables it and calls UpdatePlayerResult, which chooses
 * the win or lose music by the player's position and sets isPlayerFirst. Start reads that flag to
 * unlock the next level on a win and to pick the music, playing it only when the music preference
 * allows. OnGUI draws a window using AfterRaceGUI's scaling and result listing, with buttons to
 * retry, go to the next level or return to the main menu.
 */
using UnityEngine;

public class AfterRaceTimeTrialGUI : MonoBehaviour {

    private int idx = 0;
    private string CurrentGameMode = string.Empty;
    private string resultString = string.Empty;
	private AfterRaceGUI baseGUI;
    private AudioClip click;
    public bool isPlayerFirst;
    public static AfterRaceTimeTrialGUI _instance;
    void Awake()
    {
        _instance = this;
    }
	// Use this for initialization
	void Start () {
        CurrentGameMode = "CONTINUE TIMETRIAL";
		// The root object's AfterRaceGUI supplies the click clip and the result music.
		baseGUI = gameObject.transform.root.GetComponent<AfterRaceGUI>();
        this.click = baseGUI.click;
        _instance = this;
        AudioSource audio = GetComponent<AudioSource>();
        audio.loop = false;
        baseGUI = gameObject.transform.root.GetComponent<AfterRaceGUI> ();
        this.click = baseGUI.click;
        if (isPlayerFirst)
        {
            idx = 3;
            // Finishing first unlocks the following level.
            LevelInfo.instance.UnlockNextLevel();
            audio.clip = baseGUI.RaceResultMusic[0];
            if (!GetMusicPreference()) audio.Play();
        }else
        {
            audio.clip = baseGUI.RaceResultMusic[1];
            if (!GetMusicPreference()) audio.Play();
        }
	}
    /// <summary>
    /// TimetrialTryNextLevel disables this component, and on EGYPT_NIGHT the index is not
    /// incremented, so pressing next on that level lands here and loads the main menu.
    /// </summary>
    void OnDisable()
    {
        if (LevelInfo.instance.selectedLevelidx == (int)CWConstants.SCENE_ENUM.EGYPT_NIGHT)
        {
            Application.LoadLevel((int)CWConstants.SCENE_ENUM.MAIN_MENU);
        }
    }
	void OnGUI () {
		if (baseGUI) {
			baseGUI.customGUISettings ();
			baseGUI.menuBox = GUI.Window (baseGUI.menuWindowIndex, baseGUI.menuBox, DoMenuWindow, string.Empty);
		}
	}

	// Make the contents of the window
	void DoMenuWindow (int id) {

		GUILayout.BeginVertical();
			ShowTimetrialOptions();
		GUILayout.EndVertical();
	}

	public void UpdatePlayerResult(int playerPostion) {
	// Uses the static instance because this can be called before Start has assigned baseGUI.
	baseGUI = AfterRaceGUI._instance;
		GameObject.FindWithTag ("_RaceManager").GetComponent<GamePlayAudioController> ().StopBackgroundMusic ();
       
		if (playerPostion == 0) {
       resultString = "YOU WON";
			baseGUI.audio.clip = baseGUI.RaceResultMusic [0];
            isPlayerFirst = true;
		} else {
			
			baseGUI.audio.clip = baseGUI.RaceResultMusic [1];
            isPlayerFirst = false;
		}
        // The chosen clip is set on AfterRaceGUI's source, while this component's own source is
        // either played looping at full volume or stopped, depending on the preference.
        if (!GetMusicPreference())
        {
            audio.Play();
            audio.loop = true;
            audio.volume = 1f;
        }
        else
        {
            audio.Stop();
        }
		if (!GetMusicPreference()) baseGUI.audio.Play ();
	}
    /// <summary>
    /// True means music is off, and a missing key also counts as off, so music plays only once
    /// IS_MUSIC_OFF is stored with a value other than 1.
    /// </summary>
    bool GetMusicPreference()
    {
        if (PlayerPrefs.HasKey("IS_MUSIC_OFF"))
        {
            if (PlayerPrefs.GetInt("IS_MUSIC_OFF") == 1)
            	return true;
            else
                return false;
        }
        else
            return true;
    }
    private void ShowTimetrialOptions()
    {
        GUILayout.Label("Result");
        GUILayout.Label("", "Divider");
        baseGUI.RacerPosition();
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("TRY AGAIN", "achievementButton"))
        {
            audio.PlayOneShot(click);
            baseGUI.LoadNextLevel(PlayerPrefs.GetInt("NEXTLOADINGLEVELNAME"));
        }
        GUILayout.FlexibleSpace();
		
        // The next level is the stored level plus one, passed through GetNextLevel; for example, a
        // stored 4 gives 5 unless that index reaches the wrap limit.
        int nextLevel = PlayerPrefs.GetInt("NEXTLOADINGLEVELNAME");
			nextLevel = baseGUI.GetNextLevel(nextLevel + 1);

		// The lock check runs only when Time.time is exactly 0; on any other frame the next-level
		// button is always offered.
		if (Time.time == 0.0f) 
		{
			if (nextLevel > 5)
			{
				// A return of 1 means the stored flag marks the level as unlocked.
				if (checkLevelIsLocked((CWConstants.SCENE_ENUM)nextLevel) == 1)
				{
					TimetrialTryNextLevel(nextLevel);
				}
				else
				{
					GUILayout.Label("Buy to play next level");
				}
			}
			else
			TimetrialTryNextLevel(nextLevel);	
		} 
		else
		{
			TimetrialTryNextLevel(nextLevel);
		}
		
        GUILayout.FlexibleSpace();

        if (GUILayout.Button("MAIN MENU", "achievementButton"))
        {
            audio.PlayOneShot(click);
            LevelInfo.instance.type = GameType.gui;
            LevelInfo.Save();
            Everyplay.StopRecording();
            // Loads the menu by scene name and asynchronously, unlike OnDisable, which loads it by
            // index.
            Application.LoadLevelAsync("MAIN_MENU");


        }
        GUILayout.Label("", "Divider");
    }
    void TimetrialTryNextLevel(int _nextLevel)
    {
        if (GUILayout.Button("TRY NEXT LEVEL", "achievementButton"))
        {
            audio.PlayOneShot(click); 
            this.enabled = false;
            // The selected level index is capped at EGYPT_NIGHT before the video from
            // InAppPurchaseGUI is shown.
            if (LevelInfo.instance.selectedLevelidx < (int)CWConstants.SCENE_ENUM.EGYPT_NIGHT)
            {
                LevelInfo.instance.selectedLevelidx++;
            }
            InAppPurchaseGUI._instance.ShowVideo();
        }
    }
	/// <summary>
	/// Returns the stored PlayerPrefs value for the level name matching the enum's name, or 0 when
	/// no name matches or no value is stored.
	/// </summary>
	int checkLevelIsLocked (CWConstants.SCENE_ENUM _nextlevel) {
		int isUnLocked = 0;
		for (int i = 0; i < CWConstants.levelNames.Length; i++) {
			if(_nextlevel.ToString() == CWConstants.levelNames[i])
			{
				if(PlayerPrefs.HasKey(CWConstants.levelNames[i])){
					isUnLocked = PlayerPrefs.GetInt(CWConstants.levelNames[i]);
					PlayerPrefs.Save();
					return isUnLocked;
				}else{
					return 0;
				}
			}
		}
			return isUnLocked;
	}

}
