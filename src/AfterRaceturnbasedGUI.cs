/*
 * Draws the result window shown after a turn-based race and handles what comes after it: result
 * music, score and trophy submission to Google Play Games, Facebook posts, and leaving for the
 * main menu or reloading. It relies on the AfterRaceGUI component on the scene root for its window
 * rect, styles, click sound and result clips. UpdatePlayerResult is the entry point once the race
 * ends. It picks win or lose music, sets the shared post title from the saved score, and tries to
 * submit trophies. Scores persist in PlayerPrefs under CWConstants.playerScore, and several
 * helpers read and write the static progress data in CWConstants.
 */
using UnityEngine;

public class AfterRaceturnbasedGUI : MonoBehaviour {

    /// <summary>
    /// Set by Start to the most recent instance.
    /// </summary>
    public static AfterRaceturnbasedGUI _instance;
    /// <summary>
    /// Result text: "YOU WON" on a win, or the championship message from CheckChampionshipComplete.
    /// </summary>
    string resultString = string.Empty;

    private bool bAchievement = false;
    private bool isChampion = false;
    /// <summary>
    /// Title posted to Facebook; CheckTropiesUnlock replaces it with a trophy name or a level-based
    /// title.
    /// </summary>
    string achivementTitle = "Chariot Wars TURN BASED";
    /// <summary>
    /// Mirrors the trophy name found by CheckTropiesUnlock, or "NO" when the score's trophy key has
    /// no title.
    /// </summary>
    string tropiesTitleName = "NO";
    string currentTrophy = string.Empty;
    /// <summary>
    /// Set to 3 when Start sees that the player finished first.
    /// </summary>
    public int idx = 0;

    public int level = 0;
    string CurrentGameMode = string.Empty;

    AudioClip click;

    /// <summary>
    /// True when the player won; Start reads it for music and level unlock, and UpdatePlayerResult
    /// overwrites it from the finish position.
    /// </summary>
    public bool isPlayerFirst;

    // Reference to the base class AfterRaceGUI script
    public AfterRaceGUI baseGUI;

    void Awake()
    { 
        // Expects an AudioSource on this object; the result clip plays once unless
        // UpdatePlayerResult turns looping on.
        AudioSource audio  = GetComponent<AudioSource>();
        audio.loop = false;
        
    }

    void Start()
    {
        _instance = this;
        CurrentGameMode = "CONTINUE TIMETRIAL";
        // Looks only on the hierarchy root, so this component must sit under the object carrying
        // AfterRaceGUI for the cast and click lookup to work.
        baseGUI = (AfterRaceGUI)gameObject.transform.root.GetComponent(typeof(AfterRaceGUI));

        click = baseGUI.click;
        _instance = this;
        AudioSource audio = GetComponent<AudioSource>();
        audio.loop = false;

        // Obtain reference of the base class AfterRaceGUI
        baseGUI = (AfterRaceGUI)gameObject.transform.root.GetComponent(typeof(AfterRaceGUI));

        click = baseGUI.click;

        // Clip index 0 is the win track and 1 the lose track; each plays only when
        // GetMusicPreference reports music as on.
        if (isPlayerFirst)
        {
            idx = 3;
            // This calls LevelInfo.instance.UnlockNextLevel, not the private method of the same
            // name below.
            LevelInfo.instance.UnlockNextLevel();
            
            audio.clip = baseGUI.RaceResultMusic[0];
            if (!GetMusicPreference()) audio.Play();
        }
        else
        {
          
            audio.clip = baseGUI.RaceResultMusic[1];
            if (!GetMusicPreference()) audio.Play();
        }
    }
    /// <summary>
    /// Immediate-mode GUI runs several times per frame; assigning the returned rect back to menuBox
    /// keeps the window's position between calls. Nothing draws until baseGUI is found.
    /// </summary>
    void OnGUI()
    {
        if (baseGUI)
        {
            baseGUI.customGUISettings();

            baseGUI.menuBox = GUI.Window(baseGUI.menuWindowIndex, baseGUI.menuBox, DoMenuWindow, string.Empty);
        }
    }

    /// <summary>
    /// Window callback passed to GUI.Window; the id it receives is not used.
    /// </summary>
    void DoMenuWindow(int id)
    {
        GUILayout.BeginVertical();
        ShowTurnBasedOptions();
        GUILayout.EndVertical();
    }

    /// <summary>
    /// Called from the base script after race completion
    /// Check if the player is first and play appropriate background music
    /// </summary>
    public void UpdatePlayerResult(int playerPostion)
    {
        // Takes the base screen from its static instance, since this may run before Start has
        // looked it up.
        baseGUI = AfterRaceGUI._instance;

		// Stops the race's background track through the object tagged as race manager, so the
		// result track is heard alone.
		GameObject.FindWithTag(CWConstants.raceManager).GetComponent<GamePlayAudioController>().StopBackgroundMusic();
		 
        // Position 0 is first place; any other value, negative included, counts as a loss.
        if (playerPostion == 0)
        {
            // Show "Win" menu
            resultString = "YOU WON";
            baseGUI.audio.clip = baseGUI.RaceResultMusic[0];

            isPlayerFirst = true;
        }
        else
        {
            // Show "Lose" menu
            baseGUI.audio.clip = baseGUI.RaceResultMusic[1];
            isPlayerFirst = false;
        }

        // With music on, the result track loops at full volume; with music off, anything playing
        // is stopped.
        if (!GetMusicPreference())
        {
            audio.Play();
            audio.loop = true;
            audio.volume = 1.0f;
        }
        else
        {
            audio.Stop();
        }

        // The title must be set before the player can press the Facebook button, which posts
        // achivementTitle.
        CheckTropiesUnlock();

        ShowGooglePlusTropies();

        // The base screen's clip plays only with the music on.
        if (!GetMusicPreference()) baseGUI.audio.Play();
    }

    /// <summary>
    /// Returns true when music is off. A stored 1 gives true and any other stored value gives
    /// false. A missing key also counts as off, so with no saved setting no result music plays.
    /// </summary>
    private bool GetMusicPreference()
    {
        if (PlayerPrefs.HasKey("IS_MUSIC_OFF"))
        {
            if (PlayerPrefs.GetInt("IS_MUSIC_OFF") == 1) 
            { 
                return true;
            }
            else        
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Body of the result window: title, divider, base standings, share buttons and the main menu
    /// button, spaced vertically by flexible space.
    /// </summary>
    private void ShowTurnBasedOptions()
    {
        GUILayout.Label("Result");
        GUILayout.Label(string.Empty, "Divider");

        // The standings are drawn by AfterRaceGUI, not here.
        baseGUI.RacerPosition();
        GUILayout.FlexibleSpace();

        
        if (GUILayout.Button(string.Empty, "Achievementfacebook"))
        {
            Debug.Log("achivementTitle =" + achivementTitle);
            audio.PlayOneShot(click);
            GameObject.FindWithTag(CWConstants.socialManager).GetComponent<socialManager>().FacebookwallpostMultiplayer(achivementTitle);
        }

        GUILayout.FlexibleSpace();
        GUILayout.FlexibleSpace();


        // The Google button appears only while socialManager.googlePlus is set. Pressing it
        // submits the score, unlocks the level's multiplayer achievement on a win, and opens the
        // achievements view.
        if (socialManager.googlePlus)
        {
            GUILayout.FlexibleSpace();
            if (GUILayout.Button(string.Empty, "Achievementgoogle"))
            {
                audio.PlayOneShot(click);
                ShowGooglePlusMultiplayerAchievement();
                PlayGameServicesManager.GPShowAchievements();
            }
            GUILayout.FlexibleSpace();
        }

        GUILayout.FlexibleSpace();
        GUILayout.FlexibleSpace();

        if (GUILayout.Button("MAIN MENU", "achievementButton"))
        {
            // Restores normal time in case the race left the game paused or slowed, since the next
            // scene would inherit it.
            Time.timeScale = 1.0f;
            // Pauses dispatch of incoming Photon messages before disconnecting, and sets player
            // objects to be cleaned up.
            PhotonNetwork.isMessageQueueRunning = false;
            PhotonNetwork.autoCleanUpPlayerObjects = true;

            PhotonNetwork.Disconnect();


            audio.PlayOneShot(click);
            // Marks the game as back in menus and saves LevelInfo before the asynchronous load
            // starts.
            LevelInfo.instance.type = GameType.gui;
            LevelInfo.Save();
            Application.LoadLevelAsync("MAIN_MENU");
        }


        GUILayout.Label(string.Empty, "Divider");

    }

    /// <summary>
    /// Alternate lose layout with a single main menu button.
    /// </summary>
    void LoseScreen()
    {

        Debug.Log("Lock Screen");

        GUILayout.Label("Result");
        GUILayout.Label(string.Empty, "Divider");

        GUILayout.FlexibleSpace();
        GUILayout.Label("YOU LOST");
        GUILayout.FlexibleSpace();

        GUILayout.FlexibleSpace();
        GUILayout.FlexibleSpace();
        GUILayout.FlexibleSpace();

        if (GUILayout.Button("MAIN MENU", "TryLevelAgain"))
        {
            LevelInfo.instance.type = GameType.gui;
            Time.timeScale = 1.0f;
            audio.PlayOneShot(click);
            // Stores the main menu as the target index, then opens the loading screen scene.
            LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.MAIN_MENU;
            // Loading LOADING_SCREEN
            Application.LoadLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);

        }

        GUILayout.FlexibleSpace();

        GUILayout.Label(string.Empty, "Divider");
    }

    /// <summary>
    /// Called when clicked on TryAgain Button
    /// </summary>
    public void TryAgain()
    {
        // When neither singlePlayer nor fullgame is set, retrying goes through the monetization
        // screen instead of a direct reload. This GUI is disabled so it stops drawing underneath
        // it.
        if (!LevelInfo.instance.singlePlayer && !LevelInfo.instance.fullgame)
        {
            enabled = false;
            audio.PlayOneShot(click);
            Time.timeScale = 1.0f;
            InAppPurchaseGUI._instance.EnableMontizationScreen();
            UnityAds.loadlevelaftervideo = true;
        }
        else
        {
            TryAgainAfterWin();
        }
    }
    /// <summary>
    /// Called when player clicks the try aginst buttons in the end of a race
    /// </summary>
    public void TryAgainAfterWin()
    {
        // Disabling stops OnGUI, so the window disappears while LOADING_SCREEN loads.
        enabled = false;
        audio.PlayOneShot(click);
        Time.timeScale = 1.0f;
        Application.LoadLevel("LOADING_SCREEN");
    }


    /// <summary>
    /// Alternate layout that posts the title with AfterRaceGUI's playerScore appended, e.g. "...
    /// Scored 500 points".
    /// </summary>
    void ShowAchievements()
    {
        GUILayout.Label("ACHIEVEMENTS");
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider");
        GUILayout.FlexibleSpace();

        GUILayout.Label("UPLOAD ACHIEVEMENTS & TROPHIES");
        GUILayout.FlexibleSpace();

        GUILayout.Label("Brag about your achievements to your friends", "PlainTextForWarning");
        GUILayout.FlexibleSpace();

        if (GUILayout.Button(string.Empty, "Achievementfacebook"))
        {
            Debug.Log("achivementTitle =" + achivementTitle);
            audio.PlayOneShot(click);
            GameObject.FindWithTag(CWConstants.socialManager).GetComponent<socialManager>().FacebookwallpostMultiplayer(achivementTitle+ " Scored "+baseGUI.playerScore+" points");
        }

        GUILayout.FlexibleSpace();

        GUILayout.FlexibleSpace();

        

        if (socialManager.googlePlus)
        {
            GUILayout.FlexibleSpace();

            if (GUILayout.Button(string.Empty, "Achievementgoogle"))
            {
                audio.PlayOneShot(click);
                ShowGooglePlusMultiplayerAchievement();
                PlayGameServicesManager.GPShowAchievements();
            }
        }

     
        if (GUILayout.Button("MAIN MENU", "TryLevelAgain"))
        {
            LevelInfo.instance.type = GameType.gui;
            Time.timeScale = 1.0f;
            audio.PlayOneShot(click);
            LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.MAIN_MENU;
            // Loading LOADING_SCREEN
            Application.LoadLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);

        }

        GUILayout.FlexibleSpace();

        GUILayout.FlexibleSpace();


    }
    /// <summary>
    /// Trophy keys need an exact score match. With a saved score of 500, heyzapTropiesId gives
    /// "RV9", which heyzapAchievmentId maps to "Chariot Wars First Among Pro's", so that becomes
    /// both titles. A score of 501 matches nothing.
    /// </summary>
    void CheckTropiesUnlock()
    {
        int _playerScore = GetUpdatedScore();
        if (CWConstants.heyzapTropiesId.ContainsKey(_playerScore))
        {
            string heyzapId = CWConstants.heyzapTropiesId[_playerScore];

            if (CWConstants.heyzapAchievmentId.ContainsKey(heyzapId))
            {
                achivementTitle = CWConstants.heyzapAchievmentId[heyzapId];
                tropiesTitleName = CWConstants.heyzapAchievmentId[heyzapId];
            }
            else
            {
                tropiesTitleName = "NO";
            }
        }
        else
        {
            // With no trophy at this score, the title becomes the fixed prefix plus the level enum
            // name, e.g. ending in "HELVETIA_DAY"; tropiesTitleName keeps its previous value.
            achivementTitle = "CHARIOT WARS TURN BASED  " + CWConstants.currentLevel.ToString();

        }
    }

    private void ShowHeyzapAchievement()
    {

    }

    /// <summary>
    /// Submits the saved score to the leaderboard, unlocks the current level's achievement only on
    /// a win, then opens the achievements view.
    /// </summary>
    private void ShowGooglePlusAchievement()
    {
        if (socialManager.googlePlus)
        {
            Debug.Log("Show Googleplys");
            PlayGameServicesManager.GPSubmitScore(CWConstants.googlePlusLeaderBoard,GetUpdatedScore());


            if (isPlayerFirst)
            {
                UploadGooglePlusAchievements();
            }
            PlayGameServicesManager.GPShowAchievements();
        }
    }

    /// <summary>
    /// Call to submit result of multiplayer mode
    /// </summary>
    private void ShowGooglePlusMultiplayerAchievement()
    {
        // Works like ShowGooglePlusAchievement, but the unlock uses the multiplayer achievement
        // table.
        if (socialManager.googlePlus)
        {
            Debug.Log("Show Googleplys");
            PlayGameServicesManager.GPSubmitScore(CWConstants.googlePlusLeaderBoard, GetUpdatedScore());

            if (isPlayerFirst)
            {
                UploadGooglePlusMultiplayerAchievements();
            }
            
            PlayGameServicesManager.GPShowAchievements();
        }
    }

    private void ShowPlayPhoneAchievement()
    {

    }
    private void ShowHeyzapTropies()
    {

    }
    /// <summary>
    /// UpdatePlayerResult calls this whatever the finish position, so the score-based trophy is
    /// tried after every race.
    /// </summary>
    private void ShowGooglePlusTropies()
    {
        if (socialManager.googlePlus)
        {
            PlayGameServicesManager.GPSubmitScore(CWConstants.googlePlusLeaderBoard, GetUpdatedScore());

            UploadGooglePlusTropies();
            PlayGameServicesManager.GPShowAchievements();
        }
    }
    private void ShowPlayPhoneTropies()
    {

    }
    private void UploadHeyzapAchievements()
    {

    }
    /// <summary>
    /// Finds the position of the current level's enum name in levelNames and unlocks the
    /// achievement at that position; e.g. GAUL_DAY is at 2. Scenes outside levelNames, such as
    /// MAIN_MENU, leave the -100 sentinel and unlock nothing.
    /// </summary>
    private void UploadGooglePlusAchievements()
    {
        if (socialManager.googlePlus)
        {
            Debug.Log("UploadGooglePlusAchievements");
            int currentLevelIndex = -100;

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
                Debug.Log("currentLevelIndex = " + currentLevelIndex);
                PlayGameServicesManager.GPUnlockAchievements(CWConstants.googlePlusAchievementId[currentLevelIndex]);
            }
        }
    }
    /// <summary>
    /// Uses the same level position to index googlePlusMultiplayerAchievementId, which has eight
    /// entries like levelNames, so every found index is in range.
    /// </summary>
    private void UploadGooglePlusMultiplayerAchievements()
    {
        if (socialManager.googlePlus)
        {
            Debug.Log("UploadGooglePlusAchievements");
            int currentLevelIndex = -100;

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
                Debug.Log("currentLevelIndex = " + currentLevelIndex);

                PlayGameServicesManager.GPUnlockAchievements(CWConstants.googlePlusMultiplayerAchievementId[currentLevelIndex]);
            }
        }
    }
    private void UploadPlayPhoneAchievements()
    {

    }
    private void UploadHeyzapTropies()
    {
        
    }
    /// <summary>
    /// Looks up the saved score exactly in googlePlusTropiesId and unlocks the matching trophy when
    /// its id is longer than two characters. Any exception from the lookup or the service call is
    /// logged and swallowed.
    /// </summary>
    private void UploadGooglePlusTropies()
    {
        if (socialManager.googlePlus)
        {
            
            try
            {
                int _playerScore = GetUpdatedScore();

                if (CWConstants.googlePlusTropiesId.ContainsKey(_playerScore))
                {
                    string _trophyId = CWConstants.googlePlusTropiesId[_playerScore];
                    if (_trophyId.Length > 2)
                    {
                       

                        PlayGameServicesManager.GPUnlockAchievements(_trophyId);
                    }
                }
                else
                {
                    Debug.Log(" no match found in dictionary");
                }
            }
            catch (System.Exception _e)
            {
                Debug.Log(_e);
            }
            
        }
    }
    /// <summary>
    /// Works like UploadGooglePlusTropies and also reads googlePlusTropiesId.
    /// </summary>
    private void UploadGooglePlusMultiplayerTropies()
    {
        if (socialManager.googlePlus)
        {

            try
            {
                int _playerScore = GetUpdatedScore();

                if (CWConstants.googlePlusTropiesId.ContainsKey(_playerScore))
                {
                    string _trophyId = CWConstants.googlePlusTropiesId[_playerScore];
                    if (_trophyId.Length > 2)
                    {


                        PlayGameServicesManager.GPUnlockAchievements(_trophyId);
                    }
                }
                else
                {
                    Debug.Log(" no match found in dictionary");
                }
            }
            catch (System.Exception _e)
            {
                Debug.Log(_e);
            }

        }
    }

    private void UploadPlayPhoneTropies()
    {

    }

    /// <summary>
    /// Outside time-trial mode, records the current level as won. It sets a "&lt;LEVEL&gt;ISWON"
    /// pref to 1, e.g. "EGYPT_DAYISWON", and marks the matching LevelLock as won and unlocked. If
    /// isLevelWon has fewer entries than levelNames, the index throws and the catch only logs.
    /// </summary>
    private void UnlockNextLevel()
    {
        try
        {
            if (PlayerPrefs.GetString(CWConstants.gameMode) != "TIMETRIAL")
            {
                for (int i = 0; i < CWConstants.levelNames.Length; i++)
                {
                    if (CWConstants.levelNames[i] == CWConstants.currentLevel.ToString())
                    {
                        PlayerPrefs.SetInt(CWConstants.levelNames[i] + "ISWON", 1);
                        PlayerPrefs.Save();
                        // LevelLock is a class, so _lvl refers to the stored object itself.
                        LevelLock _lvl = CWConstants.isLevelWon[i];
                        _lvl.bWon = true;
                        _lvl.bLocked = false;
                        CWConstants.isLevelWon[i] = _lvl;
                        break;
                    }
                }
            }
        }
        catch
        {
            Debug.Log("Error caught on UnlockNextLevel");
        }
    }

    /// <summary>
    /// Adds _val to the saved score, creating the score at 0 first; e.g. 300 saved plus 200 gives
    /// 500, which hits a trophy key.
    /// </summary>
    private void UpdatePlayerPref(int _val)
    {
        if (!PlayerPrefs.HasKey(CWConstants.playerScore))
        {
            PlayerPrefs.SetInt(CWConstants.playerScore, 0);
        }
        int playeScore = PlayerPrefs.GetInt(CWConstants.playerScore);
        playeScore += _val;
        PlayerPrefs.SetInt(CWConstants.playerScore, playeScore);
        PlayerPrefs.Save();

    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when the key is missing.
    /// </summary>
    private int GetUpdatedScore() 
    {
        return PlayerPrefs.GetInt(CWConstants.playerScore);
    }
    /// <summary>
    /// The championship is complete only when every level in levelNames is won; levels are checked
    /// in order, stopping at the first unwon one. Champion status is granted only when that holds
    /// and the current level is EGYPT_NIGHT. An incomplete run leaves isChampion at its previous
    /// value, which is what gets returned.
    /// </summary>
    private bool CheckChampionshipComplete()
    {
        
        int i = 0;
        bool bIsComplete = true;
        try
        {
            for (; i < CWConstants.levelNames.Length; i++)
            {
                if (CWConstants.isLevelWon[i].bWon)
                {
                    continue;
                }
                
                else {
                    bIsComplete = false;
                    break;
                }
            }

            if (bIsComplete)
            {
                if (CWConstants.currentLevel == CWConstants.SCENE_ENUM.EGYPT_NIGHT)
                {
                    resultString = "CONGRATULATIONS! \n YOU HAVE WON THE CHARIOT WARS CHAMPIONSHIP \n NOW TRY INDIVIDUAL RACES TO UNLOCK ALL TROPHIES ";
                    isChampion = true;
                    CWConstants.isChampion = true;

                }
                else
                {
                    isChampion = false;
                    CWConstants.isChampion = false;
                }
            }
        }
        catch
        {
            Debug.Log("Error Caught at CheckChampionshipComplete");
        }
        return isChampion;
    }
    /// <summary>
    /// Runs once per champion flag: it clears isChampion, stores the main menu as the level to load
    /// next, and opens the storyboard scene.
    /// </summary>
    private void ShowChampionshipStoryBoard() 
    {
        if (isChampion)
        {
            CWConstants.isChampion = true;
            isChampion = false;
            Debug.Log("Champion Race menu GUI ");

            PlayerPrefs.SetInt(CWConstants.nextLoadingLevelName, (int)(CWConstants.SCENE_ENUM.MAIN_MENU));
            Application.LoadLevel((int)CWConstants.SCENE_ENUM.STORYBOARD);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Both ad calls go to the socialManager component on the object tagged
    /// CWConstants.socialManager.
    /// </summary>
    public void ShowHeyzapInterstitialAd()
    {
        GameObject.FindWithTag(CWConstants.socialManager).GetComponent<socialManager>().ShowHeyzapInterstitialAd();
    }

    private void ShowW3iBanner()
    {
        GameObject.FindWithTag(CWConstants.socialManager).GetComponent<socialManager>().ShowW3iBanner();        
    }
}
