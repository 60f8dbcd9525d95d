/*
 * Draws an achievements panel whose buttons play the click clip held by AfterRaceGUI's static
 * instance, so that instance must exist before any button is pressed. Awake registers this
 * component's own static instance and adds the AudioSource that the click sounds play through. The
 * Google Plus button appears only while socialManager.googlePlus is true, and pressing it opens
 * the Play Games achievements view. MAIN MENU switches LevelInfo back to GUI mode, restores normal
 * time and loads the loading screen with the main menu selected.
 */
using UnityEngine;

public class AfterRaceMultiplerGUI : MonoBehaviour {
	
    public static AfterRaceMultiplerGUI _instance;
	
	// Use this for initialization
	void Awake () {
        _instance=this;
	    // Adding the AudioSource here is what gives the this.audio calls below a source to play
	    // through.
	    this.gameObject.AddComponent<AudioSource>();
	}
    void OnGUI()
    {
        // Draws directly, without a GUI.Window or customGUISettings, so the named styles come from
        // whatever GUI.skin is current.
        Achievements();
    }
    void Achievements()
    {
        GUILayout.Label("ACHIEVEMENTS");
        GUILayout.FlexibleSpace();
        GUILayout.Label("", "Divider");
        GUILayout.FlexibleSpace();
        GUILayout.Label("UPLOAD ACHIEVEMENTS & TROPHIES");
        GUILayout.FlexibleSpace();
        GUILayout.Label("Brag about your achievements to your friends", "PlainTextForWarning");
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("", "Achievementfacebook"))
        {
            this.audio.loop = false;
            this.audio.PlayOneShot(AfterRaceGUI._instance.click);
        }
        GUILayout.FlexibleSpace();
        GUILayout.FlexibleSpace();
        if (socialManager.googlePlus)
        {
            GUILayout.FlexibleSpace();
            if (GUILayout.Button("", "Achievementgoogle"))
            {
                this.audio.loop = false;
                this.audio.PlayOneShot(AfterRaceGUI._instance.click);
                ShowGooglePlusAchievement();
                PlayGameServicesManager.GPShowAchievements();
            }
        }
        if (GUILayout.Button("MAIN MENU", "TryLevelAgain"))
        {
            print("after race multiplayer");
            LevelInfo.instance.type = GameType.gui;
            // Undoes the 1.7 time scale that AfterRaceGUI.Update may have set; otherwise the menus
            // would run sped up.
            Time.timeScale = 1;
            // The main menu is recorded as the selected level, and then the loading screen scene
            // is loaded rather than the menu itself.
            LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.MAIN_MENU;
            this.audio.loop = false;
            this.audio.PlayOneShot(AfterRaceGUI._instance.click);

            Application.LoadLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);
        }
        GUILayout.FlexibleSpace();
        GUILayout.Label("", "Divider");
        if (GUILayout.Button("NEXT", "next"))
        {
            this.audio.loop = false;
            this.audio.PlayOneShot(AfterRaceGUI._instance.click);
        }
        GUILayout.Label("", "Divider");
        GUILayout.FlexibleSpace();
    }
    void ShowGooglePlusAchievement()
    {
        
        // Repeats the caller's googlePlus check, so direct calls are also gated.
        if (socialManager.googlePlus)
        {
            Debug.Log("Show Googleplys");
            UploadGooglePlusAchievements();
        }
    }
    void UploadGooglePlusAchievements()
    {
        if (socialManager.googlePlus)
        {
            Debug.Log("UploadGooglePlusAchievements");
            int currentLevelIndex = -100;
            // Finds the index of the current level in the level name list; currentLevelIndex stays -100 when it
            // is not listed.
            for (int i = 0; i < CWConstants.levelNames.Length; i++)
            {
                if (CWConstants.levelNames[i] == CWConstants.currentLevel.ToString())
                {
                    currentLevelIndex = i;
                    break;
                }
            }
            if (currentLevelIndex >= 0)
            {
            }

        }
    }
}
