/*
 * Draws the main menu as one immediate-mode GUI window whose content is picked by menuWindowIndex,
 * an int from the nested SCREENS enum that buttons and the Android back key rewrite. OnGUI scales
 * all drawing from a fixed design resolution and opens the window with menuWindowIndex as its id.
 * DoMenuWindow then sends that id to one Show method per screen. Settings and recorder choices
 * live in PlayerPrefs: Start seeds defaults before the first draw, and the toggle screens read
 * them back to pick a skin. Play modes end by enabling MainMneu_GUI2 or InAppPurchaseGUI on the
 * same object and disabling this component, while the multiplayer screens drive Photon room
 * creation and the player name.
 */
using System;
using UnityEngine;

/// <summary>
/// Every click sound goes through the audio property, so this component expects an AudioSource on
/// its GameObject.
/// </summary>
public class MainMenu_GUI : MonoBehaviour
{
    /// <summary>
    /// Gates both the full-screen background and the bottom bar in OnGUI. Nothing in this class
    /// changes it.
    /// </summary>
    private bool showBackground = true;
    /// <summary>
    /// Start overwrites this and fixedHeight with CWConstants values, so values set in the
    /// inspector are replaced. OnGUI divides the real screen size by them to build the GUI scale.
    /// </summary>
    public float fixedWidth;
    public float fixedHeight;
    public GUISkin customSkin;
    public GUISkin customSkin2;
    public GUISkin creditCustomSkin;
    /// <summary>
    /// GetCustomSkin draws with this skin when the toggle's pref is missing or not 1, and with
    /// graphisCustomSkin2 when the pref is exactly 1.
    /// </summary>
    public GUISkin graphisCustomSkin;
    public GUISkin graphisCustomSkin2;
    public GUISkin controlsSkin;
    public Texture background;
    public Texture downBar;
    public Vector2 backgroundOffset;
    public Vector2 downBarOffset;
    /// <summary>
    /// Window rectangle for every screen except MULTIPLAYER_MODE. GUI.Window returns the rect after
    /// any drag, and OnGUI writes that result back here.
    /// </summary>
    public Rect menuBox;
    /// <summary>
    /// Used as the window rect on the MULTIPLAYER_MODE screen, and as the background rect on the
    /// record-video screen.
    /// </summary>
    public Rect storyBox;
    public TextAsset credits;
    /// <summary>
    /// This flag and boolkamcordplayButton say which recorder is selected. Awake loads both from
    /// prefs, and VideoRecorder keeps at most one of them true.
    /// </summary>
    public bool booleveryplayButton;
    public bool boolkamcordplayButton;
    public bool isEveryplayvideoOn;
    public string[] charioteerNames;
    public Texture2D[] storyPictures;
    public Texture2D[] controlsPictures;
    public Texture2D[] gameTipsPictures;
    private Rect singleplayerRect;
    private Rect multiplayerRect;
    private Rect tutorialsRect;
    private Rect virtualcurrencyRect;
    private Rect trophiesRect;
    private Rect settingsRect;
    private Rect creditsRect;
    /// <summary>
    /// Current screen, as an int value of SCREENS. Besides naming the screen, it is passed to
    /// GUI.Window as the window id, which DoMenuWindow receives and switches on. A value that
    /// matches no SCREENS case draws an empty window.
    /// </summary>
    public int menuWindowIndex;
    /// <summary>
    /// Page index into controlsPictures or gameTipsPictures. The Settings buttons reset it to 0
    /// before opening either pager, and so does leaving a pager, so each visit starts on the first
    /// picture.
    /// </summary>
    public int idx;
    /// <summary>
    /// One scroll offset shared by the credits view and the room listing, so each screen opens at
    /// wherever the other was last scrolled.
    /// </summary>
    private Vector2 scrollPosition;
    public bool[] timeTrialLockStatus;
    private bool storyDisplayed;
    public GUIStyle noGuiStyle;
    public int level;
    private static int horse;
    private static int charioteer;
    private static int chariot = 0;
    /// <summary>
    /// These two are static, so they outlive this instance. DoMenuWindow updates them only when the
    /// drawn id differs from the last one.
    /// </summary>
    private static int previousScreen;
    private static int currentScreen;
    public Texture videoRecordBgAndroid;
    public Texture videoRecordBgIOS;
    public LevelInfo levelinfo;
    public AudioClip click;
    private EveryplayTest everyplay;

    private GameObject RootObjectFor3D;
    private GUISkin customSkinPointer;
    private GUIStyle labelStyle;
    public int current_menu_index;
    /// <summary>
    /// Set in Awake. With several instances, the one that woke last is what other code reaches
    /// through this field.
    /// </summary>
    public static MainMenu_GUI _instance;
    /// <summary>
    /// Time of the last back-key check. AndroidBackButtonEvent acts at most once per 0.1 s of game
    /// time, because OnGUI runs several times per frame.
    /// </summary>
    private float resetTime;
    /// <summary>
    /// Player limit for a created room, clamped to 1..4 in ShowMultiplayerCreateRoom before it is
    /// stored and sent to Photon.
    /// </summary>
    private int maxPlayer;

    public string[] menu_Ids = new string[]
    {
        "Singleplayer",
        "Multiplayer"
    };
    /// <summary>
    /// Default room name. Start appends a random number to it, and the Create Game screen lets the
    /// user edit it.
    /// </summary>
    private string roomName = "GameName";
    /// <summary>
    /// Text of the player-limit field. The text field caps it at two characters.
    /// </summary>
    private string maxPlayerString = "2";

    private void Awake()
    {
        // Assigned before anything else so other components can reach this menu during their own
        // Start.
        _instance = this;

        // Makes clients in a Photon room follow the master client's level loads.
        PhotonNetwork.automaticallySyncScene = true;
        // Connects only when the peer has just been created, so returning to the menu while
        // connected or connecting does not start a second connection. "5.1" is passed as the game
        // version string.
        if (PhotonNetwork.connectionStateDetailed == PeerState.PeerCreated)
            PhotonNetwork.ConnectUsingSettings("5.1");

        // LevelInfo.instance must exist by this Awake. The game-mode and multiplayer screens read
        // levelinfo without a null check.
        levelinfo = LevelInfo.instance;
        // The recorder chosen on the Record Game Video screen, kept in the prefs, so a track's
        // menu object (which Options reads at the end of the countdown) has it too.
        isEveryplayvideoOn = booleveryplayButton = PlayerPrefs.GetInt("EveryplayRecordON") == 1;
        // A missing key reads as 0, so on a first run both recorders start deselected.
        boolkamcordplayButton = PlayerPrefs.GetInt("KamcordRecord") == 1;
        // Restores normal speed in case the previous scene left the game paused or slowed.
        Time.timeScale = 1;
    }

    private void Start()
    {
        // Built once here rather than in OnGUI, so no style object is allocated per GUI event.
        labelStyle = new GUIStyle();
        labelStyle.fontSize = 30;
        labelStyle.alignment = TextAnchor.MiddleCenter;
        // Keeps the device screen awake while the menu is showing.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Returns null when no object carries the MenuItem tag.
        RootObjectFor3D = GameObject.FindWithTag("MenuItem");
        fixedWidth = CWConstants.fixedWidth;
        fixedHeight = CWConstants.fixedHeight;

        // Order matters: the prefs are seeded before the level status is built. The skin is set
        // last, so OnGUI has a skin from its first call.
        SetPlayerPref();
        InitiateLevelWonStatus();
        SetCustomSkin(customSkin);

        // Random.Range with int bounds excludes the upper bound, so the suffix is 0 to 9998. For
        // example, "GameName" becomes "GameName4271".
        roomName = roomName + UnityEngine.Random.Range(0, 9999).ToString();
    }

    /// <summary>
    /// The key written here is the current value of CWConstants.gameMode, not a fixed name. So the
    /// pref this sets depends on the mode string last assigned elsewhere.
    /// </summary>
    private void OnEnable()
    {
        if (menuWindowIndex == (int)SCREENS.MULTIPLAYER)
        {
            PlayerPrefs.SetString(CWConstants.gameMode, "MULTIPLAYER");
        }
    }

    /// <summary>
    /// Writes the pref again every frame while the multiplayer screen is open, so it holds
    /// "MULTIPLAYER" however that screen was reached.
    /// </summary>
    private void Update()
    {
        if (menuWindowIndex == (int)SCREENS.MULTIPLAYER)
        {
            PlayerPrefs.SetString(CWConstants.gameMode, "MULTIPLAYER");
        }
    }

    /// <summary>
    /// Each setting is written only when its key is missing, so choices saved in earlier sessions
    /// survive. Flags start at 0 (off), the previous level defaults to HELVETIA_DAY's enum value,
    /// and the multiplayer player count defaults to 1.
    /// </summary>
    private void SetPlayerPref()
    {
        if (!PlayerPrefs.HasKey("IS_DUST_PARTICLES_ON"))
        {
            PlayerPrefs.SetInt("IS_DUST_PARTICLES_ON", 0);
        }
        if (!PlayerPrefs.HasKey("IS_HDR_ON"))
        {
            PlayerPrefs.SetInt("IS_HDR_ON", 0);
        }
        if (!PlayerPrefs.HasKey("IS_SMOKE_ON"))
        {
            PlayerPrefs.SetInt("IS_SMOKE_ON", 0);
        }
        if (!PlayerPrefs.HasKey("IS_MAX_VIEW_DISTANCE"))
        {
            PlayerPrefs.SetInt("IS_MAX_VIEW_DISTANCE", 0);
        }
        if (!PlayerPrefs.HasKey("chariot"))
        {
            PlayerPrefs.SetInt("chariot", 0);
        }
        if (!PlayerPrefs.HasKey("charioteer"))
        {
            PlayerPrefs.SetInt("charioteer", 0);
        }
        if (!PlayerPrefs.HasKey("horse"))
        {
            PlayerPrefs.SetInt("horse", 0);
        }
        if (!PlayerPrefs.HasKey("IS_MUSIC_OFF"))
        {
            PlayerPrefs.SetInt("IS_MUSIC_OFF", 0);
        }
        if (!PlayerPrefs.HasKey("KamcordRecord"))
        {
            PlayerPrefs.SetInt("KamcordRecord", 0);
        }
        if (!PlayerPrefs.HasKey("EveryplayRecordON"))
        {
            PlayerPrefs.SetInt("EveryplayRecordON", 0);
        }
        if (!PlayerPrefs.HasKey("PLAYERSCORE"))
        {
            PlayerPrefs.SetInt("PLAYERSCORE", 0);
        }
        if (!PlayerPrefs.HasKey("IS_ANTIALIASING_ON"))
        {
            PlayerPrefs.SetInt("IS_ANTIALIASING_ON", 0);
        }
        if (!PlayerPrefs.HasKey("IS_GODRAYS_ON"))
        {
            PlayerPrefs.SetInt("IS_GODRAYS_ON", 0);
        }
        if (!PlayerPrefs.HasKey("IS_VIDEORECORD_ON"))
        {
            PlayerPrefs.SetInt("IS_VIDEORECORD_ON", 0);
        }
        if (!PlayerPrefs.HasKey("PREVIOUSLEVEL"))
        {
            PlayerPrefs.SetInt("PREVIOUSLEVEL", (int)CWConstants.SCENE_ENUM.HELVETIA_DAY);
        }
        if (!PlayerPrefs.HasKey("NoOfPlayerInMultiPlayer"))
        {
            PlayerPrefs.SetInt("NoOfPlayerInMultiPlayer", 1);
        }
        // Unlike the keys above, ExitMenu is cleared on every start. That re-enables the main-menu
        // buttons after a back-key quit set it to 1.
        PlayerPrefs.SetInt("ExitMenu", 0);
        // Flushes the seeded defaults to disk at once, not only at application exit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Rebuilds CWConstants.isLevelWon from the "&lt;levelName&gt;ISWON" prefs, one entry per level
    /// name in the same order, so index i in the list matches levelNames[i].
    /// </summary>
    private void InitiateLevelWonStatus()
    {
        // Cleared first so that re-entering the menu does not append a second set of entries.
        CWConstants.isLevelWon.Clear();
        for (int i = 0; i < CWConstants.levelNames.Length; i++)
        {
            if (PlayerPrefs.HasKey(CWConstants.levelNames[i] + "ISWON"))
            {
                // A stored 1 yields an unlocked, won entry. Any other stored value yields a
                // locked, unwon entry, except for EGYPT_DAY, which is never locked.
                if (PlayerPrefs.GetInt(CWConstants.levelNames[i] + "ISWON") == 1)
                {
                    LevelLock item = new LevelLock();
                    item.bLocked = false;
                    item.bWon = true;
                    if (i + 1 <= CWConstants.levelNames.Length)
                    {
                        CWConstants.isLevelWon.Add(item);
                    }
                }
                else
                {
                    LevelLock levelLock = new LevelLock();
                    if (CWConstants.levelNames[i] != CWConstants.SCENE_ENUM.EGYPT_DAY.ToString())
                    {
                        levelLock.bLocked = true;
                    }
                    else
                    {
                        levelLock.bLocked = false;
                    }
                    levelLock.bWon = false;
                    if (i + 1 <= CWConstants.levelNames.Length)
                    {
                        CWConstants.isLevelWon.Add(levelLock);
                    }
                }
            }
            else
            {
                // A level with no key gets 0 written for it, so it takes the branch above on later
                // runs. For example, levelNames [EGYPT_DAY, X] with no keys gives [unlocked,
                // locked], both unwon.
                PlayerPrefs.SetInt(CWConstants.levelNames[i] + "ISWON", 0);
                LevelLock item1 = new LevelLock();
                if (CWConstants.levelNames[i] != CWConstants.SCENE_ENUM.EGYPT_DAY.ToString())
                {
                    item1.bLocked = true;
                }
                else
                {
                    item1.bLocked = false;
                }
                item1.bWon = false;
                CWConstants.isLevelWon.Add(item1);
            }
        }
    }

    /// <summary>
    /// Window callback for GUI.Window. Unity passes menuWindowIndex back as id, so the switch draws
    /// the current screen inside one vertical group. A screen that changes menuWindowIndex shows
    /// the new screen on the next GUI event.
    /// </summary>
    private void DoMenuWindow(int id)
    {
        // Any exception thrown while drawing a screen (for example a bad array index or a failed
        // parse) is caught and dropped. That screen's drawing stops for that GUI event, and the
        // menu keeps running.
        try
        {
            GUILayout.BeginVertical();
            if (currentScreen != id)
            {
                previousScreen = currentScreen;
                currentScreen = id;
            }
            switch (id)
            {
                case (int)SCREENS.MAIN:
                    ShowMain();
                    break;
                case (int)SCREENS.SETTINGS:
                    ShowSettings();
                    break;
                case (int)SCREENS.CONTROLS:
                    ShowControls();
                    break;
                case (int)SCREENS.CREDITS:
                    ShowCredits();
                    break;
                case (int)SCREENS.SOUND:
                    ShowSound();
                    break;
                case (int)SCREENS.SINGLEPLAYER:
                    ShowSinglePlayer();
                    break;
                case (int)SCREENS.STARTCHAMPIONSHIP:
                    ShowStartChampionship();
                    break;
                case (int)SCREENS.STORY:
                    ShowStory();
                    break;
                case (int)SCREENS.TIMETRIAL:
                    ShowTimeTrial();
                    break;
                case (int)SCREENS.CONTINUECHAMPIONSHIP:
                    ShowContinueChampionship();
                    break;
                case (int)SCREENS.MULTIPLAYER:
                    ShowMultiPlayer();
                    break;
                case (int)SCREENS.GRAPHICSQUALITY:
                    ShowGraphicsQuality();
                    break;
                case (int)SCREENS.ACHIEVEMENTS:
                    ShowAchievements();
                    break;
                case (int)SCREENS.SHOP:
                    ShowShop();
                    break;
                case (int)SCREENS.SHOP_SINGLEPLAYER:
                    ShowShop_SinglePlayer();
                    break;
                case (int)SCREENS.SHOP_MULTIPLAYER:
                    ShowShop_MultiPlayer();
                    break;
                case (int)SCREENS.GAMEMODE_SELECTION:
                    ShowGameMode();
                    break;
                case (int)SCREENS.GAMETIPS:
                    ShowGameTips();
                    break;
                case (int)SCREENS.MULTIPLAYER_MODE:
                    MultiplayerScreen();
                    break;
                case (int)SCREENS.MULTIPLAYER_REALTIME:
                    MultiplayerGUI();
                    break;
                case (int)SCREENS.HEYZAP:
                    ShowHeyZapLeaderboard();
                    break;
                case (int)SCREENS.SOCIAL_NETWORK:
                    ShowSocialNetworkIcon();
                    break;
                case (int)SCREENS.RECORD_GAMEVIDEO:
                    ShowRecordGameVideo();
                    break;
                case (int)SCREENS.UPLOAD_RACEVIDEO:
                    ShowUploadRaceVideo();
                    break;
                case (int)SCREENS.MULTIPLAYER_CREATEROOM:
                    ShowMultiplayerCreateRoom();
                    break;
                case (int)SCREENS.MULTIPLAYER_JOINROOM:
                    ShowMultiplayerJoinRoom();
                    break;
                case (int)SCREENS.VIDEORECORDER:
                    VideoRecorder();
                    break;
            }
            GUILayout.EndVertical();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Each screen calls this with the screen the Android back key should lead to. The key is read
    /// only on Android, and the check is throttled by resetTime.
    /// </summary>
    private void AndroidBackButtonEvent(int _val)
    {
        if (Time.time - resetTime > 0.1f)
        {
            resetTime = Time.time;
            if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
            {
                // 1000 is not a SCREENS value. It quits the application instead of navigating.
                if (_val == 1000)
                {
                    Debug.Log("preesed val =" + _val);
                    Application.Quit();
                    // Marks the menu as exiting. ShowMain ignores three of its buttons while this
                    // is 1.
                    PlayerPrefs.SetInt("ExitMenu", 1);
                }
                else
                {
                    menuWindowIndex = _val;
                }
            }
        }
    }

    /// <summary>
    /// Switches straight to the singleplayer screen.
    /// </summary>
    private void TurnBased()
    {
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("TurnBased", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.SINGLEPLAYER;
        }
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Static screen: it shows a no-video notice and a way back to the main menu.
    /// </summary>
    private void ShowUploadRaceVideo()
    {
        GUILayout.Label("Upload Race Video", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label("NO VIDEO AVAILABLE TO UPLOAD ", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Back To Main", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.MAIN;
        }
        
        AndroidBackButtonEvent((int)SCREENS.MAIN);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Lets the player choose singleplayer or multiplayer. The multiplayer choice is gated by what
    /// levelinfo says was bought.
    /// </summary>
    void ShowGameMode()
    {
        GUILayout.Label("GAME MODE", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Singleplayer", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.SINGLEPLAYER;
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Multiplayer", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            // CWConstants.gameMode is set first, so the pref key on the next line is "MULTIPLAYER"
            // and its value is "MULTIPLAYER".
            CWConstants.gameMode = "MULTIPLAYER";
            PlayerPrefs.SetString(CWConstants.gameMode, "MULTIPLAYER");
            // If neither the multiplayer pack nor the full game is owned, the purchase GUI on this
            // object takes over and this menu is disabled. The return leaves only this method, so
            // DoMenuWindow still closes its vertical group.
            if (!levelinfo.multiplayer && !levelinfo.fullgame)
            {
                gameObject.GetComponent<InAppPurchaseGUI>().enabled = true;
                enabled = false;
                return;
            }
            menuWindowIndex = (int)SCREENS.MULTIPLAYER;
        }
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("Back To Main", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.MAIN;
        }
        
        AndroidBackButtonEvent((int)SCREENS.MAIN);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Public entry for other components to choose the screen. The index is not checked, so it must
    /// be a SCREENS value for anything to draw.
    /// </summary>
    public void setMenuIndex(int _index)
    {
        menuWindowIndex = _index;
    }

    /// <summary>
    /// Draws nothing. It hands control to MainMneu_GUI2 on its LEVEL screen and disables this
    /// component.
    /// </summary>
    void ShowStartChampionship()
    {
        gameObject.GetComponent<MainMneu_GUI2>().enabled = true;
        gameObject.GetComponent<MainMneu_GUI2>().setCurrentScreen(MainMneu_GUI2.SCREENS.LEVEL);
        enabled = false;
        // Reset so that, when this component is enabled again, it opens on the singleplayer screen
        // rather than bouncing straight back to MainMneu_GUI2.
        menuWindowIndex = (int)SCREENS.SINGLEPLAYER;
    }

    /// <summary>
    /// Same hand-off as the overload without arguments, but it opens MainMneu_GUI2 on the given
    /// screen. The join-room buttons use it to open the chariot screen.
    /// </summary>
    private void ShowStartChampionship(MainMneu_GUI2.SCREENS _val)
    {

        gameObject.GetComponent<MainMneu_GUI2>().enabled = true;
        gameObject.GetComponent<MainMneu_GUI2>().setCurrentScreen(_val);
        enabled = false;
        menuWindowIndex = (int)SCREENS.SINGLEPLAYER;
    }
    void ShowMain()
    {
        GUILayout.Label("MAIN MENU", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        // Names the next control, the Game Mode button, so focus code can refer to it as "Game
        // Mode".
        GUI.SetNextControlName("Game Mode");
        
        // Game Mode, Settings and Quit react only while ExitMenu is 0. After a back-key quit sets
        // it to 1, clicks on them are ignored until SetPlayerPref clears it on the next start.
        if (GUILayout.Button("Game Mode", new GUILayoutOption[0]) && PlayerPrefs.GetInt("ExitMenu") == 0)
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.GAMEMODE_SELECTION;
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Settings", new GUILayoutOption[0]) && PlayerPrefs.GetInt("ExitMenu") == 0)
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.SETTINGS;
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Quit Game", new GUILayoutOption[0]) && PlayerPrefs.GetInt("ExitMenu") == 0)
        {
            audio.PlayOneShot(click);
            Application.Quit();
        }
        // Opens the recorder selection screen, SCREENS.VIDEORECORDER. That is a different screen
        // from RECORD_GAMEVIDEO.
        if (GUILayout.Button("Record Game Video", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.VIDEORECORDER;
        }
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.FlexibleSpace();

        if (GUILayout.Button("Rate This Game", new GUILayoutOption[0]))
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.Rentario.ChariotWars");
        }
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
    }

    /// <summary>
    /// Lets the user choose at most one recorder. Switching one recorder on clears the other's
    /// flag, and isEveryplayvideoOn is true only when Everyplay is selected. Which skin is drawn
    /// comes from the stored EveryplayRecordON and KamcordRecord prefs, which these buttons write
    /// and Awake reads back into the booleans.
    /// </summary>
    void VideoRecorder()
    {
        GUILayout.Label("Record Game Video", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.FlexibleSpace();
        // Picks the skin that the "EveryPlay"/"EveryPlayTick" style is looked up in, from the
        // stored pref rather than from booleveryplayButton.
        GetCustomSkin("EveryplayRecordON");
        if (!booleveryplayButton)
        {
            if (GUILayout.Button(string.Empty, "EveryPlay", new GUILayoutOption[0]))
            {
                audio.PlayOneShot(click);
                booleveryplayButton = true;
                boolkamcordplayButton = false;
                isEveryplayvideoOn = true;
                PlayerPrefs.SetInt("EveryplayRecordON", 1);
                PlayerPrefs.SetInt("KamcordRecord", 0);
                Everyplay.SetLowMemoryDevice(false);
            }
        }
        else if (GUILayout.Button(string.Empty, "EveryPlayTick", new GUILayoutOption[0]))
        {
            isEveryplayvideoOn = false;
            booleveryplayButton = false;
            isEveryplayvideoOn = false;
            PlayerPrefs.SetInt("EveryplayRecordON", 0);
            audio.PlayOneShot(click);
        }
        GUILayout.FlexibleSpace();
        GetCustomSkin("KamcordRecord");
        if (!boolkamcordplayButton)
        {
            if (GUILayout.Button(string.Empty, "Kamcord", new GUILayoutOption[0]))
            {
                boolkamcordplayButton = true;
                booleveryplayButton = false;
                isEveryplayvideoOn = false;
                PlayerPrefs.SetInt("KamcordRecord", 1);
                PlayerPrefs.SetInt("EveryplayRecordON", 0);
                audio.PlayOneShot(click);
            }
        }
        else if (GUILayout.Button(string.Empty, "KamcordTick", new GUILayoutOption[0]))
        {
            boolkamcordplayButton = false;
            isEveryplayvideoOn = false;
            PlayerPrefs.SetInt("KamcordRecord", 0);
            audio.PlayOneShot(click);
        }
        GUILayout.FlexibleSpace();
        // Restores the normal menu skin after the two recorder toggles, so the warning text and
        // the back button use the regular styles.
        GUI.skin = customSkin;
        GUILayout.FlexibleSpace();
        GUI.skin = customSkin;
        GUILayout.Label("WARNING", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUI.skin = customSkin;
        GUILayout.FlexibleSpace();
        GUI.skin = customSkin;
        GUILayout.Label("Turning on video recording might affect game performance.", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUI.skin = customSkin;
        if (GUILayout.Button("Back To Game Mode", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.MAIN;
            // Leaving this screen also marks levelinfo's game type as gui.
            levelinfo.type = GameType.gui;
        }
        // The back key leads to the game-mode screen, while the Back button above leads to the
        // main menu.
        AndroidBackButtonEvent((int)SCREENS.GAMEMODE_SELECTION);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Sets the game type in levelinfo, the CWConstants mode string and the mode pref before moving
    /// on. The next screen reads these once control passes to MainMneu_GUI2.
    /// </summary>
    void ShowSinglePlayer()
    {
        GUILayout.Label("SINGLEPLAYER", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("TimeTrial", new GUILayoutOption[0]))
        {
            levelinfo.type = GameType.timetrial;
            CWConstants.gameMode = "TIMETRIAL";
            // Because gameMode was just set to "TIMETRIAL", this writes "TIMETRIAL" under the key
            // "TIMETRIAL".
            PlayerPrefs.SetString(CWConstants.gameMode, "TIMETRIAL");
            audio.PlayOneShot(click);
			// The TIMETRIAL screen draws nothing itself. On its next draw it hands control to
			// MainMneu_GUI2.
			menuWindowIndex = (int)SCREENS.TIMETRIAL;
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Start Championship", new GUILayoutOption[0]))
        {
            levelinfo.type = GameType.championship;
            CWConstants.gameMode = "STARTCHAMPIONSHIP";
            PlayerPrefs.SetString(CWConstants.gameMode, "STARTCHAMPIONSHIP");
            audio.PlayOneShot(click);
			// The STARTCHAMPIONSHIP screen draws nothing itself. On its next draw it opens
			// MainMneu_GUI2 at the level selection.
			menuWindowIndex = (int)SCREENS.STARTCHAMPIONSHIP;
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Continue Championship", new GUILayoutOption[0]))
        {
            // "continue" stores a zero-based arena index, so it is shifted by one here. A result
            // of 1 (stored 0, or no key at all) is treated as nothing to continue, and the button
            // does nothing. For example, a stored 2 selects level index 3, which the level loader
            // loads through build scene 11 in championship mode.
            int selectedarena_id = PlayerPrefs.GetInt("continue") + 1;
            if (selectedarena_id != 1)
            {
                levelinfo.type = GameType.championship;
                CWConstants.gameMode = "STARTCHAMPIONSHIP";
                PlayerPrefs.SetString(CWConstants.gameMode, "STARTCHAMPIONSHIP");
                // Sent by SendMessage to the object tagged LevelLoader. If no object has that tag,
                // the resulting exception is caught in DoMenuWindow.
                GameObject.FindWithTag("LevelLoader").SendMessage("ShowStoryBoardWithLevelID", selectedarena_id);
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("Back To Game Mode", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.GAMEMODE_SELECTION;
        }
        AndroidBackButtonEvent((int)SCREENS.GAMEMODE_SELECTION);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Wraps MultiplayerScreen's name field and mode buttons in the multiplayer title and back
    /// buttons.
    /// </summary>
    void ShowMultiPlayer()
    {
        GUILayout.Label("MULTIPLAYER", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        MultiplayerScreen();
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("Back To Game Mode", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.GAMEMODE_SELECTION;
        }
        AndroidBackButtonEvent((int)SCREENS.GAMEMODE_SELECTION);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Edits the Photon player name and offers the two multiplayer modes. The name is never left
    /// empty: an empty name falls back to the device name.
    /// </summary>
    void MultiplayerScreen()
    {
        Event current = Event.current;
        GUILayout.Label("Player name:", new GUILayoutOption[0]);
        GUI.SetNextControlName("myTextField");
        PhotonNetwork.playerName = GUILayout.TextField(PhotonNetwork.playerName, new GUILayoutOption[0]);
        // A key-up event while focus is elsewhere clears the name and moves focus into the field,
        // so typing starts a fresh name.
        if (current.type == EventType.KeyUp && GUI.GetNameOfFocusedControl() != "myTextField")
        {
            PhotonNetwork.playerName = string.Empty;
            GUI.FocusControl("myTextField");
        }
        if (PhotonNetwork.playerName.Length == 0)
        {
            PhotonNetwork.playerName = SystemInfo.deviceName;
        }
        GUILayout.FlexibleSpace();

        // GUI.changed is true after any control in this GUI call changed its value. The name is
        // saved on any such change, not only on edits to this field.
        if (GUI.changed)
        {
            PlayerPrefs.SetString("playerName", PhotonNetwork.playerName);
        }
        GUILayout.FlexibleSpace();
        GUILayout.Space(30);
        if (GUILayout.Button("Real Time", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.MULTIPLAYER_REALTIME;
            levelinfo.type = GameType.multiplayer;
            // Stores the chosen multiplayer type through LevelInfo before the create/join screen
            // opens.
            LevelInfo.Save();
        }
        GUILayout.FlexibleSpace();
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Turn Based", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            levelinfo.type = GameType.multiplayer;
            LevelInfo.Save();
            // Creates a visible, open room that admits one player. Photon's OnCreatedRoom callback
            // then runs OnCreatedRoom here, which again enables MainMneu_GUI2.
            PhotonNetwork.CreateRoom(roomName, true, true, 1);
            enabled = false;
            PlayerPrefs.SetString(CWConstants.gameMode, "TURNBASED");
            // Reached through the static instance, unlike the other hand-offs, which use
            // GetComponent on this object.
            MainMneu_GUI2._instance.enabled = true;
        }
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Shown in place of the create/join choice while Photon is not connected. Back returns to the
    /// multiplayer screen.
    /// </summary>
    void ShowConnectingGUI()
    {
        GUILayout.FlexibleSpace();
        GUILayout.Space(30);
        GUILayout.Label("Server Busy. Please try again later", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Back", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.MULTIPLAYER;
        }
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Shows create/join options only while connected and outside any room. On each draw, a
    /// leftover room is left first and nothing else is drawn.
    /// </summary>
    void MultiplayerGUI()
    {
        if (!PhotonNetwork.connected)
        {
            print("not connected to photon network");
            ShowConnectingGUI();
            return;
        }
        // Returning after LeaveRoom means the buttons appear only on a later GUI event, once no
        // room is set.
        if (PhotonNetwork.room != null)
        {
            PhotonNetwork.LeaveRoom();
            if (PhotonNetwork.room != null)
            {
                PhotonNetwork.room = null;
            }
            return;
        }
        GUILayout.FlexibleSpace();
        GUILayout.Space(130);
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("CREATE GAME", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.MULTIPLAYER_CREATEROOM;
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("JOIN GAME", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.MULTIPLAYER_JOINROOM;
        }
        GUILayout.FlexibleSpace();
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("Back To Game Mode", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.MULTIPLAYER;
        }
        // The back key goes to game-mode selection, while the Back To Game Mode button goes to the
        // multiplayer screen.
        AndroidBackButtonEvent((int)SCREENS.GAMEMODE_SELECTION);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Collects a room name and a player limit and asks Photon to create the room. The screen
    /// change happens later, in OnCreatedRoom.
    /// </summary>
    void ShowMultiplayerCreateRoom()
    {
        GUILayout.Label("CREATE GAME", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label("Game Name:", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        roomName = GUILayout.TextField(roomName, new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label("Max Amount of Players : ", new GUILayoutOption[0]);
        // The two-character cap means the field can hold values such as "10", "99" or "-1", but
        // not three digits.
        maxPlayerString = GUILayout.TextField(maxPlayerString, 2, new GUILayoutOption[0]);
        if (GUILayout.Button("Create Game", new GUILayoutOption[0]))
        {
            if (maxPlayerString != string.Empty)
            {
                // int.Parse throws on text that is not a number, such as "a". DoMenuWindow then
                // drops the exception, so that click creates no room.
                maxPlayer = int.Parse(maxPlayerString);
                // Clamped to the range 1..4. For example, "10" becomes 4, "0" becomes 1 and an
                // empty field becomes 1, while "-1" stays -1 and is refused by the check below.
                if (maxPlayer > 4)
                {
                    maxPlayer = 4;
                }
                if (maxPlayer == 0)
                {
                    maxPlayer = 1;
                }
            }
            else
            {
                maxPlayer = 1;
            }

            // A room is requested only with a positive limit and a non-empty name.
            if (maxPlayer > 0 && roomName != string.Empty)
            {
                MultiplayerMode.currentMultiplayerMode = MultiplayerMode.MULTIPLAYER_MODE.CREATE_ROOM;
                // The limit is stored for the race scene before the create request is sent.
                PlayerPrefs.SetInt("NoOfPlayerInMultiPlayer", maxPlayer);
                PhotonNetwork.CreateRoom(roomName, true, true, maxPlayer);
            }
        }
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("Back", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.MULTIPLAYER_REALTIME;
        }
        AndroidBackButtonEvent((int)SCREENS.MULTIPLAYER);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Lists Photon's known rooms and lets the player pick a random one or a specific one. Neither
    /// button joins here: each records the choice in MultiplayerMode and opens MainMneu_GUI2 on its
    /// chariot screen.
    /// </summary>
    void ShowMultiplayerJoinRoom()
    {
        GUILayout.Label("JOIN Game", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        GUILayout.Label("JOIN RANDOM ROOM:", new GUILayoutOption[0]);
        // GetRoomList reflects Photon's current lobby list, so the controls come and go as rooms
        // appear and close.
        if (PhotonNetwork.GetRoomList().Length == 0)
        {
            GUILayout.Label("..no games available...", new GUILayoutOption[0]);
        }
        else if (GUILayout.Button("GO", new GUILayoutOption[0]))
        {
            MultiplayerMode.currentMultiplayerMode = MultiplayerMode.MULTIPLAYER_MODE.JOIN_RANDOM;
            ShowStartChampionship(MainMneu_GUI2.SCREENS.MULTIPLAYER_CHARIOTS);
        }
        GUILayout.EndHorizontal();
        GUILayout.Label("ROOM LISTING:", new GUILayoutOption[0]);
        if (PhotonNetwork.GetRoomList().Length == 0)
        {
            GUILayout.Label("..no games available..", new GUILayoutOption[0]);
        }
        else
        {
            scrollPosition = GUILayout.BeginScrollView(scrollPosition, true, true, new GUILayoutOption[0]);
            foreach (RoomInfo room in PhotonNetwork.GetRoomList())
            {
                GUILayout.BeginHorizontal();
                // Each row shows the room name and its player count, such as "Arena 1/4".
                GUILayout.Label(room.name + " " + room.playerCount + "/" + room.maxPlayers, new GUILayoutOption[0]);
                if (GUILayout.Button("JOIN", new GUILayoutOption[0]))
                {
                    // Joining a listed room also raises levelinfo's selected level index by one.
                    levelinfo.selectedLevelidx = levelinfo.selectedLevelidx + 1;
                    MultiplayerMode.currentMultiplayerMode = MultiplayerMode.MULTIPLAYER_MODE.JOIN_ROOM;
                    MultiplayerMode.rooomName = room.name;
                    ShowStartChampionship(MainMneu_GUI2.SCREENS.MULTIPLAYER_CHARIOTS);
                }
                GUILayout.EndHorizontal();
            }
            GUILayout.EndScrollView();
        }
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("Back", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.MULTIPLAYER;
        }
        AndroidBackButtonEvent((int)SCREENS.MULTIPLAYER);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Photon callback after this client's CreateRoom succeeds. It moves to MainMneu_GUI2's level
    /// screen and disables this menu.
    /// </summary>
    public void OnCreatedRoom()
    {
        ShowStartChampionship();
    }

    /// <summary>
    /// Runs on every draw while the STORY screen is current, so the level loader gets the message
    /// once per GUI event until something changes the screen.
    /// </summary>
    void ShowStory()
    {
        GameObject.FindWithTag("LevelLoader").SendMessage("ShowStoryBoard");
    }

    /// <summary>
    /// Hands control to MainMneu_GUI2 on whatever screen it already has, and resets this menu to
    /// the singleplayer screen for when it is enabled again.
    /// </summary>
    void ShowTimeTrial()
    {
        gameObject.GetComponent<MainMneu_GUI2>().enabled = true;
        enabled = false;
        menuWindowIndex = (int)SCREENS.SINGLEPLAYER;
    }

    void ShowContinueChampionship()
    {
        GUILayout.Label("CONTINUE CHAMPIONSHIP", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Continue Championship", new GUILayoutOption[0]))
        {
            CWConstants.gameMode = "STARTCHAMPIONSHIP";
            PlayerPrefs.SetString(CWConstants.gameMode, "STARTCHAMPIONSHIP");
            audio.PlayOneShot(click);
            // PREVIOUSLEVEL is seeded in SetPlayerPref, so a first run continues at HELVETIA_DAY's
            // value.
            level = PlayerPrefs.GetInt("PREVIOUSLEVEL");
            GameObject.FindWithTag("LevelLoader").SendMessage("ShowStoryBoardWithLevelID",level);
        }
        GUILayout.FlexibleSpace();
    }

    void ShowSettings()
    {
        GUILayout.Label("SETTINGS", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Controls", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            idx = 0;
            menuWindowIndex = (int)SCREENS.CONTROLS;
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Graphics Quality", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.GRAPHICSQUALITY;
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Credits", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.CREDITS;
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Game Tips", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            idx = 0;
            menuWindowIndex = (int)SCREENS.GAMETIPS;
        }
        // The music toggle uses the same skin-based toggle as the graphics options. Its skin comes
        // from the IS_MUSIC_OFF pref.
        GetCustomSkin("IS_MUSIC_OFF");
        if (GUILayout.Button("Turn Off Music", new GUILayoutOption[0]))
        {
            SetGraphicsPrefrence("IS_MUSIC_OFF");
            audio.PlayOneShot(click);
        }
        // Back to the normal skin so the rest of the screen is not drawn with a toggle skin.
        GUI.skin = customSkin;
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("Back To Main", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.MAIN;
        }
        AndroidBackButtonEvent((int)SCREENS.MAIN);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Pages through gameTipsPictures one at a time. The array needs at least one picture, because
    /// element 0 is always drawn.
    /// </summary>
    void ShowGameTips()
    {
        GUILayout.Label("GAME TIPS", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Box(gameTipsPictures[idx], new GUILayoutOption[]
        {
            GUILayout.MaxHeight(190f)
        });
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        // NEXT is hidden on the last picture. With 3 pictures, idx goes 0→1→2, and at 2 the check
        // 2+1 >= 3 shows spacing instead, so the modulo below never wraps in practice.
        if (idx + 1 >= gameTipsPictures.Length)
        {
            GUILayout.FlexibleSpace();
        }
        else if (GUILayout.Button("NEXT", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            idx = (idx + 1) % gameTipsPictures.Length;
        }
        if (GUILayout.Button("Back To Settings", new GUILayoutOption[0]))
        {
            idx = 0;
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.SETTINGS;
        }
        
        AndroidBackButtonEvent((int)SCREENS.SETTINGS);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Has only a title and a way back to Settings.
    /// </summary>
    void ShowSound()
    {
        GUILayout.Label("SOUND", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("Back To Settings", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.SETTINGS;
        }
        AndroidBackButtonEvent((int)SCREENS.SETTINGS);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Same pager as ShowGameTips, over controlsPictures, with a taller picture box.
    /// </summary>
    void ShowControls()
    {
        GUILayout.Label("CONTROLS", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Box(controlsPictures[idx], new GUILayoutOption[]
        {
            GUILayout.MaxHeight(280f)
        });
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (idx + 1 >= controlsPictures.Length)
        {
            GUILayout.FlexibleSpace();
        }
        else if (GUILayout.Button("NEXT", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            idx = (idx + 1) % controlsPictures.Length;
        }
        if (GUILayout.Button("Back To Settings", new GUILayoutOption[0]))
        {
            idx = 0;
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.SETTINGS;
        }
        AndroidBackButtonEvent((int)SCREENS.SETTINGS);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// True only when the key exists and holds exactly 1. A missing key or any other value reads as
    /// false.
    /// </summary>
    private bool GetPlayerPrefsStatus(string _val)
    {
        if (PlayerPrefs.HasKey(_val))
        {
            if (PlayerPrefs.GetInt(_val) == 1)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Sets GUI.skin for the next toggle button: graphisCustomSkin2 when the pref is 1, otherwise
    /// graphisCustomSkin. Callers restore customSkin afterwards.
    /// </summary>
    void GetCustomSkin(string _val)
    {
        if (GetPlayerPrefsStatus(_val))
        {
            GUI.skin = graphisCustomSkin2;
        }
        else
        {
            GUI.skin = graphisCustomSkin;
        }
    }

    /// <summary>
    /// Writes the toggle's new value from the name of the skin in use, not from the stored pref: 1
    /// if the skin name contains "OFF" in any case, otherwise 0. With the pref at 0,
    /// graphisCustomSkin is active, so the toggle flips only if that skin's name contains "OFF" and
    /// graphisCustomSkin2's name does not.
    /// </summary>
    void SetGraphicsPrefrence(string _GraphicsName)
    {
        int value = 0;
        if (GUI.skin.name.ToUpper().Contains("OFF"))
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
        PlayerPrefs.SetInt(_GraphicsName, value);
    }

    /// <summary>
    /// Indexes the warning table by the current store's enum value. The table needs an entry for
    /// every store value, or the index throws.
    /// </summary>
    string GetWarningMessage()
    {
        return CWConstants.graphicsQualityWarning[(int)PublishManager.currentStore];
    }

    /// <summary>
    /// Each option button is drawn with the skin that matches its pref, and a click flips that pref
    /// through SetGraphicsPrefrence. The look of a button therefore shows its saved state on the
    /// next draw.
    /// </summary>
    void ShowGraphicsQuality()
    {
        GUILayout.Label("GRAPHICS QUALITY", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(GetWarningMessage(), "PlainTextForWarning", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GetCustomSkin("IS_SMOKE_ON");
        if (GUILayout.Button("SMOKE ON", new GUILayoutOption[0]))
        {
            SetGraphicsPrefrence("IS_SMOKE_ON");
            audio.PlayOneShot(click);
        }
        GUILayout.FlexibleSpace();
        GetCustomSkin("IS_HDR_ON");
        if (GUILayout.Button("HDR LIGHTING ON", new GUILayoutOption[0]))
        {
            SetGraphicsPrefrence("IS_HDR_ON");
            audio.PlayOneShot(click);
        }
        GUILayout.FlexibleSpace();
        GetCustomSkin("IS_DUST_PARTICLES_ON");
        if (GUILayout.Button("DUST PARTICLES ON", new GUILayoutOption[0]))
        {
            SetGraphicsPrefrence("IS_DUST_PARTICLES_ON");
            audio.PlayOneShot(click);
        }
        GUILayout.FlexibleSpace();
        GetCustomSkin("IS_MAX_VIEW_DISTANCE");
        if (GUILayout.Button("MAX VIEW DISTANCE", new GUILayoutOption[0]))
        {
            SetGraphicsPrefrence("IS_MAX_VIEW_DISTANCE");
            audio.PlayOneShot(click);
        }
        GUILayout.FlexibleSpace();
        GetCustomSkin("IS_GODRAYS_ON");
        if (GUILayout.Button("GODRAYS ON", new GUILayoutOption[0]))
        {
            SetGraphicsPrefrence("IS_GODRAYS_ON");
            audio.PlayOneShot(click);
        }
        GUILayout.FlexibleSpace();
        GUI.skin = customSkin;
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("Back To Settings", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.SETTINGS;
        }
        AndroidBackButtonEvent((int)SCREENS.SETTINGS);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
    }

    /// <summary>
    /// Shows the credits TextAsset in a scroll view drawn with creditCustomSkin, framed by the
    /// normal skin.
    /// </summary>
    void ShowCredits()
    {
        GUILayout.Label("CHARIOT WARS CREDITS", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, true, true, new GUILayoutOption[0]);
        GUI.skin = creditCustomSkin;
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.FlexibleSpace();
        GUILayout.FlexibleSpace();
        // An empty-text button whose look comes entirely from the credits skin. Clicking it does
        // nothing.
        GUILayout.Button(string.Empty, new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(credits.text, "PlainText", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        // The normal skin is restored before the scroll view closes, so the scrollbars and the
        // rest of the screen use the menu skin.
        GUI.skin = customSkin;
        GUILayout.EndScrollView();
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("Back To Settings", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.SETTINGS;
        }
        AndroidBackButtonEvent((int)SCREENS.SETTINGS);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// OnGUI reads the skin through this pointer on every call, which undoes any GUI.skin change a
    /// screen made during the previous GUI event.
    /// </summary>
    private GUISkin GetCurrentSkin()
    {
        return customSkinPointer;
    }

    private void SetCustomSkin(GUISkin _skin)
    {
        customSkinPointer = _skin;
    }

    /// <summary>
    /// Runs for every GUI event. It sets the skin and the scale matrix, draws the background, then
    /// the menu window, then the bottom bar over both.
    /// </summary>
    private void OnGUI()
    {
        GUI.skin = GetCurrentSkin();
        // Scales the fixed design size to the screen. With a 1024×768 design on a 2048×1536
        // screen, both factors are 2, so every rect below is given in design units.
        GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / fixedWidth, Screen.height / fixedHeight, 1));
        if (showBackground && background)
        {
            GUI.DrawTexture(new Rect(backgroundOffset.x, backgroundOffset.y, fixedWidth, fixedHeight), background, ScaleMode.StretchToFill, true);
        }
        GUI.SetNextControlName("Singleplayer");
        // The window id is the current screen, so changing menuWindowIndex also changes which
        // window Unity draws. The returned rect is stored in menuBox whichever rect was passed.
        menuBox = GUI.Window(menuWindowIndex, menuWindowIndex != (int)SCREENS.MULTIPLAYER_MODE ? menuBox : storyBox, DoMenuWindow, string.Empty);
        if (showBackground)
        {
            // Keeps the bar's aspect ratio at full design width. A 512×64 texture with fixedWidth
            // 1024 gets height 64 × (1024/512) = 128.
            GUI.Box(new Rect(downBarOffset.x, downBarOffset.y, fixedWidth, downBar.height * (fixedWidth / downBar.width)), downBar, noGuiStyle);
        }
    }

    /// <summary>
    /// Grid of network icons. Only the heyzap icon navigates, and it goes to the HEYZAP screen. The
    /// others just play the click.
    /// </summary>
    void ShowSocialNetworkIcon()
    {
        GUILayout.FlexibleSpace();
        GUILayout.Label("UPLOAD TO SOCIAL NETWORK", new GUILayoutOption[0]);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        if (GUILayout.Button(string.Empty, "google", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button(string.Empty, "heyzap", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.HEYZAP;
        }
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        if (GUILayout.Button(string.Empty, "facebook", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button(string.Empty, "twitter", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
        }
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        if (GUILayout.Button(string.Empty, "amazon", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button(string.Empty, "playphone", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
        }
        GUILayout.EndHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("Back To Main", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.ACHIEVEMENTS;
        }
        AndroidBackButtonEvent((int)SCREENS.ACHIEVEMENTS);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Both upload buttons open the same social-network screen.
    /// </summary>
    void ShowAchievements()
    {
        GUILayout.Label("Achievements", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Upload Achievements", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.SOCIAL_NETWORK;
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Upload Score", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.SOCIAL_NETWORK;
        }
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("Back To Main", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.MAIN;
        }
        AndroidBackButtonEvent((int)SCREENS.MAIN);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Shop hub that routes to the singleplayer and multiplayer shop screens.
    /// </summary>
    void ShowShop()
    {
        GUILayout.Label("SHOP", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Singleplayer", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.SHOP_SINGLEPLAYER;
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Multiplayer", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.SHOP_MULTIPLAYER;
        }
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("Back To Main", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.MAIN;
        }
        AndroidBackButtonEvent((int)SCREENS.MAIN);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Its purchase buttons only play the click sound.
    /// </summary>
    void ShowShop_SinglePlayer()
    {
        GUILayout.Label("SHOP - SINGLE PLAYER", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Buy Next Level", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Buy Full Game", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
        }
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("Back To Shop", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.SHOP;
        }
        AndroidBackButtonEvent((int)SCREENS.SHOP);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// The session-pass buttons only play the click sound, and both Back routes return to the shop
    /// hub.
    /// </summary>
    void ShowShop_MultiPlayer()
    {
        GUILayout.Label("SHOP - MULTI PLAYER", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Daily Session Pass", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Weekly Session Pass", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Monthly Session Pass", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
        }
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        if (GUILayout.Button("Back To Main", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.SHOP;
        }
        AndroidBackButtonEvent((int)SCREENS.SHOP);
        GUILayout.Label(string.Empty, "Divider", new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Sends the HEYZAP screen straight on to achievements, so choosing the heyzap icon lands there
    /// on the next draw.
    /// </summary>
    void ShowHeyZapLeaderboard()
    {
        menuWindowIndex = (int)SCREENS.ACHIEVEMENTS;
    }

    /// <summary>
    /// Asks whether to record video and stores the answer in IS_VIDEORECORD_ON. Either answer
    /// returns to the main menu.
    /// </summary>
    void ShowRecordGameVideo()
    {
        if (videoRecordBgAndroid)
        {
            // Drawn inside the window, so storyBox's x and y act as offsets from the window's
            // corner rather than screen positions.
            GUI.DrawTexture(new Rect(storyBox.x, storyBox.y, storyBox.width, storyBox.height), videoRecordBgAndroid, ScaleMode.StretchToFill, true);
        }
        GUILayout.Box(string.Empty, new GUILayoutOption[]
        {
            GUILayout.MaxHeight(480f)
        });
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("YES", "videoRecord", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.MAIN;
            PlayerPrefs.SetInt("IS_VIDEORECORD_ON", 1);
        }
        if (GUILayout.Button("NO", "videoRecord", new GUILayoutOption[0]))
        {
            audio.PlayOneShot(click);
            menuWindowIndex = (int)SCREENS.MAIN;
            PlayerPrefs.SetInt("IS_VIDEORECORD_ON", 0);
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
    }
    /// <summary>
    /// Screen ids. The values are explicit in places and do not run in order, so the numbers
    /// matter, not the declaration order. Each must stay distinct because DoMenuWindow switches on
    /// them, and none may be 1000, which AndroidBackButtonEvent treats as quit.
    /// </summary>
    enum SCREENS
    {
        MAIN,
        SETTINGS,
        CONTROLS,
        CREDITS,
        SOUND,
        SINGLEPLAYER,
        STARTCHAMPIONSHIP,
        STORY = 11,
        TIMETRIAL,
        CONTINUECHAMPIONSHIP,
        MULTIPLAYER,
        GRAPHICSQUALITY,
        ACHIEVEMENTS,
        SHOP,
        SHOP_SINGLEPLAYER,
        SHOP_MULTIPLAYER,
        GAMEMODE_SELECTION,
        GAMETIPS,
        MULTIPLAYER_MODE = 27,
        MULTIPLAYER_REALTIME = 28,
        /// <summary>
        /// Setting HEYZAP back to 22 makes the members after it 23 to 26, which fill the gap below
        /// MULTIPLAYER_MODE (27).
        /// </summary>
        HEYZAP = 22,
        SOCIAL_NETWORK,
        RECORD_GAMEVIDEO,
        UPLOAD_RACEVIDEO,
        MULTIPLAYER_CREATEROOM,
        /// <summary>
        /// VIDEORECORDER is set explicitly to 30, so it does not follow on from this member's
        /// value.
        /// </summary>
        MULTIPLAYER_JOINROOM = 279,
        VIDEORECORDER = 30
    }
}
