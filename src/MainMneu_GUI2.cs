/*
 * Drives the immediate-mode menu where the player picks a track, chariot, horse and charioteer, or
 * a track and chariot in multiplayer, before a race loads or a Photon room is joined. OnGUI scales
 * a fixed-size virtual window to the screen, and DoMenuWindow draws whichever screen currentScreen
 * names. Each screen's buttons call NavigateMenuScreen, which steps currentScreen through the
 * SCREENS order or hands control back to MainMenu_GUI. The shared cursor idx picks the item on
 * every screen and is reset to 0 on each screen change, while RootObjectFor3D's
 * Menu_Objects_Manager is given the current type and idx every frame. Level locks live in
 * PlayerPrefs and are mirrored into CWConstants; Start must run before drawing because it finds
 * RootObjectFor3D and allocates the lock arrays.
 */
using UnityEngine;

public class MainMneu_GUI2 : MonoBehaviour
{
    /// <summary>
    /// Static handle to the latest instance, assigned in Awake and again in Start.
    /// </summary>
    public static MainMneu_GUI2 _instance = null;

    /// <summary>
    /// Window id passed to GUI.Window. AndroidBackButtonEvent overwrites it with its argument when
    /// Escape is pressed on Android, and the level screen's BACK compares it with 14.
    /// </summary>
    public int menuWindowIndex = 10;

    /// <summary>
    /// The order matters: NavigateMenuScreen moves by adding or subtracting 1 from the enum value,
    /// and forward stepping stops at CHARIOTEERS, so MULTIPLAYER_CHARIOTS is reached only through
    /// NavigateMenuScreenInMultiplayer.
    /// </summary>
    public enum SCREENS
    {
        LEVEL,
        CHARIOTS,
        HORSES,
        CHARIOTEERS,
        MULTIPLAYER_CHARIOTS
    };

    private enum NAVIGATE
    {
        FORWARD,
        BACKWARD,
        NONE
    };

    private SCREENS currentScreen;

    //Used for aspect ratio
    private float fixedWidth;
    private float fixedHeight;

    public GUISkin customSkin;


    //GUI
    Rect menuBox;

    /// <summary>
    /// Cursor shared by every screen: the level index on LEVEL and the item index on the others.
    /// The arrows keep it within 0..count-1, and it is set to 0 whenever the screen changes.
    /// </summary>
    public int idx;
    public AudioClip click = null;

    /// <summary>
    /// Passed to every AndroidBackButtonEvent call, where 1000 means quit.
    /// </summary>
    static int previousScreen;

    private NAVIGATE navigate = NAVIGATE.NONE;

    public GameObject RootObjectFor3D;

    public bool enableInAppPurchase;

    /// <summary>
    /// One entry per CWConstants.levelNames entry, true when locked; filled by
    /// UpdateLevelLocksStatus.
    /// </summary>
    public bool[] isLockedLevel;

    /// <summary>
    /// These static arrays are shared by all instances and reallocated by InitializeBoolArray on
    /// every Start, with only index 0 set.
    /// </summary>
    static bool[] isChariotUnlocked;

    static bool[] isCharioteerUnlocked;

    static bool[] isHorseUnlocked;

    public bool[] timeTrialLevelUnlocking;

    private ApplifierImpactTest applifierImpactTest;

    public GameObject menuBackground;

    /// <summary>
    /// When true, OnGUI still sets the skin and matrix but draws no window.
    /// </summary>
    public bool dontRenderGUI;

    public LevelInfo levelinfo;

    void Awake()
    {
        _instance = this;
        levelinfo = LevelInfo.instance;

        // Hides the FlameGroup object if the scene has one; Find returns null otherwise, hence the
        // check.
        GameObject FlameGroup = GameObject.Find("FlameGroup");
        if (FlameGroup != null)
            FlameGroup.SetActive(false);

    }
    void Start()
    {

        _instance = this;

        fixedWidth = CWConstants.fixedWidth;
        fixedHeight = CWConstants.fixedHeight;

        //Initializing the frame
        menuBox.x = 0;
        menuBox.y = 0;
        menuBox.width = fixedWidth;
        menuBox.height = fixedHeight;

        // On a return from a scene later than MAIN_MENU, the track after the last one loaded is
        // preselected. For example, if 5 was saved and 6 < levelCount - 2, nextLevel becomes scene
        // 6 and idx becomes the levelNames position whose name equals that enum name; with no
        // match, idx keeps its previous value.
        if (CWConstants.currentLevel > CWConstants.SCENE_ENUM.MAIN_MENU)
        {
            int currentLevel = PlayerPrefs.GetInt("NEXTLOADINGLEVELNAME");
            currentLevel = GetNextLevel(currentLevel + 1);
            CWConstants.nextLevel = (CWConstants.SCENE_ENUM)currentLevel;
            for (int i = 0; i < CWConstants.levelNames.Length; i++)
            {
                if (CWConstants.levelNames[i] == CWConstants.nextLevel.ToString())
                {
                    idx = i;
                }
            }
        }
        else
        {
            idx = 0;
        }

        // Must be allocated before UpdateLevelLocksStatus, which writes into it.
        isLockedLevel = new bool[CWConstants.levelNames.Length];
        // InitializeBoolArray and every screen read the Menu_Objects_Manager on this object, so it
        // must be found first.
        RootObjectFor3D = GameObject.FindWithTag("MenuItem");

        InitializeBoolArray();
        UpdateLevelLocksStatus();

    }

    /// <summary>
    /// Public entry that jumps straight to a screen; the cursor is reset so it starts at the first
    /// item.
    /// </summary>
    public void setCurrentScreen(SCREENS _cScreens)
    {
        idx = 0;
        currentScreen = _cScreens;

    }

    void OnEnable()
    {
        // Runs on every enable, so each switch back from MainMenu_GUI creates another instance of
        // menuBackground.
        Instantiate(menuBackground);
    }




    void Update()
    {
    }

    void OnDisable()
    {
    }


    /// <summary>
    /// Sizes the unlock arrays from the item counts the Menu_Objects_Manager reports, and
    /// timeTrialLevelUnlocking from levelNames, then leaves only the first entry of each one true.
    /// </summary>
    void InitializeBoolArray()
    {
        isChariotUnlocked = new bool[RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS)];
        isCharioteerUnlocked = new bool[RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(Menu_Objects_Manager.OBJECTTYPE.CHARIOTEERS)];
        isHorseUnlocked = new bool[RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(Menu_Objects_Manager.OBJECTTYPE.HORSES)];
        timeTrialLevelUnlocking = new bool[CWConstants.levelNames.Length];

        AssignFalseByDefault(ref isChariotUnlocked, 0);
        AssignFalseByDefault(ref isCharioteerUnlocked, 0);
        AssignFalseByDefault(ref isHorseUnlocked, 0);
        AssignFalseByDefault(ref timeTrialLevelUnlocking, 0);
    }

    /// <summary>
    /// Sets index indexToUnlock to true and every other entry to false. With indexToUnlock outside
    /// the array, all entries end up false; an empty array is left as is.
    /// </summary>
    void AssignFalseByDefault(ref bool[] _array, int indexToUnlock)
    {

        for (int i = 0; i < _array.Length; i++)
        {
            if (i == indexToUnlock)
            {
                _array[i] = true;
                continue;
            }
            _array[i] = false;
        }

    }

    GUISkin GetCurrentSkin()
    {
        return customSkin;

    }



    void OnGUI()
    {
        GUI.skin = GetCurrentSkin();
        // Maps the fixedWidth × fixedHeight virtual layout onto the real screen. On a screen twice
        // the fixed width and height, both scale factors are 2, so all layout sizes below are in
        // virtual units.
        GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / fixedWidth, Screen.height / fixedHeight, 1));



        if (dontRenderGUI == false)
        {

            // Storing the returned rect back keeps the window's rect across frames; Start set
            // menuBox to cover the whole virtual screen.
            menuBox = GUI.Window(menuWindowIndex, menuBox, DoMenuWindow, string.Empty);


        }
    }

    void DoMenuWindow(int id)
    {

        GUILayout.BeginVertical();

        // The default case sits before the last case, which C# allows; case order does not change
        // which one runs.
        switch (currentScreen)
        {
            case SCREENS.LEVEL:
                ShowLevelScreens();
                break;

            case SCREENS.CHARIOTS:
                ShowChariotScreens();
                break;

            case SCREENS.HORSES:

                ShowHorseScreen();

                break;

            case SCREENS.CHARIOTEERS:
                ShowCharioteerScreen();
                break;
            default:
                break;

            case SCREENS.MULTIPLAYER_CHARIOTS:
                ShowMultiplayer_Chariots_Screen();
                break;
        }

        GUILayout.EndVertical();
    }
    /// <summary>
    /// Rebuilds isLockedLevel from PlayerPrefs, keyed by level name, with 1 meaning unlocked. With
    /// in-app purchase enabled, a level with no saved key gets a default, and only HELVETIA_DAY
    /// starts unlocked; otherwise the stored value is used. With it disabled, every level is
    /// written as 1 and unlocked. Each result is copied into CWConstants.isLockedLevel, which must
    /// be at least as long as levelNames.
    /// </summary>
    void UpdateLevelLocksStatus()
    {
        for (int i = 0; i < CWConstants.levelNames.Length; i++)
        {
            if (enableInAppPurchase)
            {
                if (!PlayerPrefs.HasKey(CWConstants.levelNames[i]))
                {
                    if (CWConstants.levelNames[i] == CWConstants.SCENE_ENUM.HELVETIA_DAY.ToString())
                    {
                        PlayerPrefs.SetInt(CWConstants.levelNames[i], 1);
                        isLockedLevel[i] = false;
                    }
                    else
                    {
                        PlayerPrefs.SetInt(CWConstants.levelNames[i], 0);
                        isLockedLevel[i] = true;
                    }
                }
                else
                {
                    isLockedLevel[i] = (PlayerPrefs.GetInt(CWConstants.levelNames[i]) == 0) ? true : false;
                }
            }
            else
            {


                Logmanager.AddToLog("Unlock all lvl");
                PlayerPrefs.SetInt(CWConstants.levelNames[i], 1);
                isLockedLevel[i] = false;
            }
            CWConstants.isLockedLevel[i] = isLockedLevel[i];
        }

        // Seeds the multiplayer flag with 0 only when no value is saved; Save then flushes all the
        // writes above.
        if (!PlayerPrefs.HasKey("MULTIPLAYER_UNLOCK")) PlayerPrefs.SetInt("MULTIPLAYER_UNLOCK", 0);
        PlayerPrefs.Save();
    }



    /// <summary>
    /// Track index chosen on the level screen, later turned into a scene index with the +3 offset.
    /// </summary>
    public int level;

    /// <summary>
    /// Called every frame while LEVEL is the current screen, so the light and camera are re-enabled
    /// and the lock status is re-read from PlayerPrefs on each draw.
    /// </summary>
    public void ShowLevelScreens()
    {
        ((MenuLight)gameObject.GetComponent("MenuLight")).enabled = true;
        RootObjectFor3D.GetComponent<Menu_Objects_Manager>().EnableCamera();
        UpdateLevelLocksStatus();
        GUILayout.Label("SELECT LEVEL");
        GUILayout.Label(string.Empty, "Divider");

        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical(GUILayout.Width(10));
        GUILayout.FlexibleSpace();
        // The back arrow appears only when idx > 0 and the forward arrow only when idx <
        // LevelImages.Length - 1, so the modulo never wraps. The empty boxes keep the layout width
        // when an arrow is hidden.
        if (idx > 0)
        {
            if (GUILayout.Button("", "BackArrow"))
            {
                audio.PlayOneShot(click);
                idx = (idx - 1) % LevelImages.Length;
            }
        }
        else
        {
            GUILayout.Box("", GUILayout.Width(128));
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        GUILayout.BeginVertical(GUILayout.Width(40));
        GUILayout.FlexibleSpace();
        // Start derives idx from levelNames, and the same idx indexes LevelImages here and
        // levelinfo.championship below.
        GUILayout.Box(LevelImages[idx], "levelBox", GUILayout.MaxHeight(670), GUILayout.MaxWidth(500));
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
        GUILayout.BeginVertical(GUILayout.Width(0));
        GUILayout.FlexibleSpace();
        if (idx < LevelImages.Length - 1)
        {
            if (GUILayout.Button("", "ForwardArrow"))
            {
                audio.PlayOneShot(click);
                idx = (idx + 1) % LevelImages.Length;
            }
        }
        else
        {
            GUILayout.Box("", GUILayout.Width(130));
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();

        GUILayout.FlexibleSpace();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.Label(string.Empty, "Divider");
        GUILayout.BeginHorizontal();

        if (GUILayout.Button("BACK", "levelButtonSelect"))
        {

            ((MenuLight)gameObject.GetComponent("MenuLight")).enabled = false;
            audio.PlayOneShot(click);
            idx = 0;
            // Outside multiplayer, NavigateMenuScreen leaves LEVEL by handing control to
            // MainMenu_GUI. In multiplayer it does not leave LEVEL, which is why the code below
            // switches to MainMenu_GUI with window 14.
            NavigateMenuScreen(NAVIGATE.BACKWARD);
            if (levelinfo.type == GameType.multiplayer)
            {
                this.enabled = false;
                MainMenu_GUI._instance.enabled = true;
                MainMenu_GUI._instance.menuWindowIndex = 14;
            }

            if (menuWindowIndex == 14)
            {
                PlayerPrefs.SetString(CWConstants.gameMode, "MULTIPLAYER");
            }
        }
        // The selection button depends on the saved game mode: time trial first, then the in-app
        // purchase build, and otherwise the won-level chain from GetLevelWonStatus.
        if (PlayerPrefs.GetString(CWConstants.gameMode) == "TIMETRIAL")
        {
            TimeTrialLevelSelection(idx);
        }
        else if (socialManager.inAppPurchase)
        {
            // This test compares the CWConstants.gameMode value itself, whereas the time-trial
            // test above reads the PlayerPrefs entry stored under that name.
            if (CWConstants.gameMode == "MULTIPLAYER")
            {
                if (GUILayout.Button("SELECT", "sinlgeselect"))
                {
                    level = idx;
                    // The selected track maps to a scene with an offset of 3, the same offset
                    // LoadNextLevel(level + HELVETIA_DAY) uses. For example, track 0 becomes scene 3.
                    LevelInfo.instance.selectedLevelidx = level + (int)CWConstants.SCENE_ENUM.HELVETIA_DAY;
                    audio.PlayOneShot(click);
                    NavigateMenuScreen(NAVIGATE.FORWARD);
                }
            }
            else if (GUILayout.Button((levelinfo.championship[idx]) ? " Locked" : "SELECT", "sinlgeselect"))
            {

                // A locked championship track does nothing. Otherwise the monetization screen
                // opens for any track past the first unless levelinfo.singlePlayer or
                // levelinfo.fullgame is set, and the chariot screen opens in the remaining cases.
                if (levelinfo.championship[idx] == true)
                {
                    return;
                }
                else
                {
                    if (idx > 0 && !(levelinfo.singlePlayer == true || levelinfo.fullgame == true))
                    {
                        InAppPurchaseGUI._instance.EnableMontizationScreen();
                    }
                    else
                    {
                        InAppPurchaseGUI._instance.ShowChariotScreen();
                    }
                    return;
                }
            }
        }
        else if (GUILayout.Button((GetLevelWonStatus(idx) == true) ? "SELECT" : "LOCKED", "sinlgeselectbuy"))
        {
            // Only an unlocked level records the choice and advances; a locked one just plays the
            // click.
            if (GetLevelWonStatus(idx))
            {
                audio.PlayOneShot(click);
                level = idx;
                NavigateMenuScreen(NAVIGATE.FORWARD);
            }
            else
            {
                audio.PlayOneShot(click);
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.Label(string.Empty, "Divider");
        if (GUILayout.Button("NEXT", "Next"))
        {
            // NEXT advances only when singlePlayer or fullgame is set; otherwise the press is
            // ignored.
            if (levelinfo.singlePlayer == true || levelinfo.fullgame == true)
            {
                audio.PlayOneShot(click);
                NavigateMenuScreen(NAVIGATE.FORWARD);
                idx = 0;
            }
            else
            {
                return;
            }
        }

        GUILayout.EndHorizontal();

        AndroidBackButtonEvent(previousScreen);

        GUILayout.Label(string.Empty, "Divider");
        GUILayout.FlexibleSpace();
    }

    /// <summary>
    /// Public shortcut that keeps the current track and advances to the next screen.
    /// </summary>
    public void ShowChaariot()
    {
        level = idx;
        NavigateMenuScreen(NAVIGATE.FORWARD);
    }

    public Texture2D[] LevelImages;

    /// <summary>
    /// Uses the same layout as the horse, charioteer and multiplayer screens. The arrows move idx
    /// through the Menu_Objects_Manager item count, the two empty boxes reserve layout space, and
    /// SetObjectType is called every frame with the current idx.
    /// </summary>
    public void ShowChariotScreens()
    {
        GUILayout.Label("SELECT CHARIOT");
        GUILayout.Label(string.Empty, "Divider");

        GUILayout.BeginHorizontal();
        BackArrow(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS);
        GUILayout.Box(string.Empty, GUILayout.MaxHeight(500));
        GUILayout.Box(string.Empty, GUILayout.MaxWidth(700));
        ForwardArrow(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS);
        GUILayout.EndHorizontal();


        GUILayout.Label(string.Empty, "Divider");


        GUILayout.BeginHorizontal();


        // BACK is hidden when either after-race GUI exists, so the level screen cannot be reached
        // from here in that case.
        if (AfterRaceChampionshipGUI._instance == null && AfterRaceTimeTrialGUI._instance == null)
        {
            if (GUILayout.Button("BACK"))
            {
                audio.PlayOneShot(click);
                idx = 0;
                DisableMenuObjectManager();
                NavigateMenuScreen(NAVIGATE.BACKWARD);
            }
        }
        // A SELECT press inside this call resets idx to 0 and advances, so the SetObjectType call
        // that follows passes 0.
        CheckChariotLockStatus(idx);
        RootObjectFor3D.GetComponent<Menu_Objects_Manager>().SetObjectType(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS, idx);

        if (GUILayout.Button("NEXT"))
        {
            audio.PlayOneShot(click);
            DisableMenuObjectManager();
            idx = 0;
            NavigateMenuScreen(NAVIGATE.FORWARD);
        }
        GUILayout.EndHorizontal();


        AndroidBackButtonEvent(previousScreen);
    }



    private void ShowHorseScreen()
    {
        GUILayout.Label("SELECT HORSE");
        GUILayout.Label(string.Empty, "Divider");

        GUILayout.BeginHorizontal();
        BackArrow(Menu_Objects_Manager.OBJECTTYPE.HORSES);
        GUILayout.Box(string.Empty, GUILayout.MaxHeight(500));
        GUILayout.Box(string.Empty, GUILayout.MaxWidth(700));
        ForwardArrow(Menu_Objects_Manager.OBJECTTYPE.HORSES);
        GUILayout.EndHorizontal();



        GUILayout.Label(string.Empty, "Divider");


        GUILayout.BeginHorizontal();


        if (GUILayout.Button("BACK"))
        {
            audio.PlayOneShot(click);
            idx = 0;
            DisableMenuObjectManager();
            NavigateMenuScreen(NAVIGATE.BACKWARD);
        }
        CheckHorseLockStatus(idx);
        RootObjectFor3D.GetComponent<Menu_Objects_Manager>().SetObjectType(Menu_Objects_Manager.OBJECTTYPE.HORSES, idx);

        if (GUILayout.Button("NEXT"))
        {
            ((MenuLight)gameObject.GetComponent("MenuLight")).enabled = false;
            audio.PlayOneShot(click);
            DisableMenuObjectManager();
            idx = 0;
            NavigateMenuScreen(NAVIGATE.FORWARD);

            // After NEXT, SkipCharioteerScreen may load a scene at once when either after-race GUI
            // exists; otherwise the charioteer screen follows.
            SkipCharioteerScreen();
        }
        GUILayout.EndHorizontal();


        AndroidBackButtonEvent(previousScreen);
    }
    private void ShowCharioteerScreen()
    {
        GUILayout.Label("SELECT CHARIOTEER");
        GUILayout.Label(string.Empty, "Divider");

        GUILayout.BeginHorizontal();
        BackArrow(Menu_Objects_Manager.OBJECTTYPE.CHARIOTEERS);
        GUILayout.Box(string.Empty, GUILayout.MaxHeight(500));
        GUILayout.Box(string.Empty, GUILayout.MaxWidth(700));
        ForwardArrow(Menu_Objects_Manager.OBJECTTYPE.CHARIOTEERS);
        GUILayout.EndHorizontal();


        GUILayout.Label(string.Empty, "Divider");

        GUILayout.BeginHorizontal();
        {
            if (GUILayout.Button("BACK"))
            {
                audio.PlayOneShot(click);
                idx = 0;
                RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent();
                NavigateMenuScreen(NAVIGATE.BACKWARD);
            }
            CheckCharioteerLockStatus(idx);
            RootObjectFor3D.GetComponent<Menu_Objects_Manager>().SetObjectType(Menu_Objects_Manager.OBJECTTYPE.CHARIOTEERS, idx);

            if (GUILayout.Button("NEXT"))
            {
                audio.PlayOneShot(click);
                idx = 0;
                NavigateMenuScreen(NAVIGATE.FORWARD);

                RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent(2.0f);
            }
        }
        GUILayout.EndHorizontal();


        AndroidBackButtonEvent(previousScreen);
    }

    /// <summary>
    /// Used after the horse is chosen. With the championship after-race GUI present, it loads
    /// LOADING_SCREEN when the selected level's storyboard flag is true and the STORYBOARD scene
    /// otherwise. With the time-trial one present, it goes straight to LOADING_SCREEN; with
    /// neither, it does nothing.
    /// </summary>
    void SkipCharioteerScreen()
    {
        if (AfterRaceChampionshipGUI._instance != null)
        {
            if (levelinfo.storyboard[levelinfo.selectedLevelidx] == true)
            {
                Application.LoadLevel("LOADING_SCREEN");
            }
            else
            {
                Application.LoadLevel((int)CWConstants.SCENE_ENUM.STORYBOARD);
            }
            return;
        }

        if (AfterRaceTimeTrialGUI._instance != null)
        {
            Application.LoadLevel("LOADING_SCREEN");
            return;
        }
    }
    /// <summary>
    /// This is the second and last multiplayer screen. SELECT stores the chariot under
    /// "multiplayerChariot" before advancing, while NEXT advances without storing it; advancing
    /// from here calls LoadSelectedCharactorForJoinRoom.
    /// </summary>
    private void ShowMultiplayer_Chariots_Screen()
    {
        GUILayout.Label("SELECT CHARIOTS");
        GUILayout.Label(string.Empty, "Divider");

        GUILayout.BeginHorizontal();
        BackArrow(Menu_Objects_Manager.OBJECTTYPE.MULTIPLAYER_CHARIOTS);
        GUILayout.Box(string.Empty, GUILayout.MaxHeight(500));
        GUILayout.Box(string.Empty, GUILayout.MaxWidth(700));
        ForwardArrow(Menu_Objects_Manager.OBJECTTYPE.MULTIPLAYER_CHARIOTS);
        GUILayout.EndHorizontal();


        GUILayout.Label(string.Empty, "Divider");
        GUILayout.BeginHorizontal();
        {
            if (GUILayout.Button("BACK"))
            {
                audio.PlayOneShot(click);
                idx = 0;
                RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent();
                NavigateMenuScreen(NAVIGATE.BACKWARD);
            }

            if (GUILayout.Button("SELECT", "SELECT"))
            {
                audio.PlayOneShot(click);
                PlayerPrefs.SetInt("multiplayerChariot", idx);
                PlayerPrefs.Save();
                NavigateMenuScreen(NAVIGATE.FORWARD);
                RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent(2.0f);
            }
            // The second AndroidBackButtonEvent call in the same frame does nothing, because the
            // first has just set resetTime to the same Time.time.
            AndroidBackButtonEvent(previousScreen);



            RootObjectFor3D.GetComponent<Menu_Objects_Manager>().SetObjectType(Menu_Objects_Manager.OBJECTTYPE.MULTIPLAYER_CHARIOTS, idx);

            if (GUILayout.Button("NEXT"))
            {
                audio.PlayOneShot(click);
                idx = 0;
                NavigateMenuScreen(NAVIGATE.FORWARD);
                RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent(2.0f);
            }
        }
        GUILayout.EndHorizontal();
        AndroidBackButtonEvent(previousScreen);

    }
    void DisableMenuObjectManager()
    {
        RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent();
    }

    /// <summary>
    /// Shown only above 0, so idx - 1 is already within range and the modulo by the item count
    /// leaves it unchanged.
    /// </summary>
    void BackArrow(Menu_Objects_Manager.OBJECTTYPE _type)
    {
        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();
        if (idx > 0)
        {
            if (GUILayout.Button("", "BackArrow"))
            {
                audio.PlayOneShot(click);
                idx = (idx - 1) % RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(_type);
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
    }
    void ForwardArrow(Menu_Objects_Manager.OBJECTTYPE _type)
    {
        GUILayout.BeginVertical();
        GUILayout.FlexibleSpace();
        // Example with 4 items: at idx 2 the arrow shows and moves to 3, while at idx 3 it is
        // hidden, so the index never wraps to 0.
        if (idx < RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(_type) - 1)
        {
            if (GUILayout.Button("", "ForwardArrow"))
            {
                audio.PlayOneShot(click);
                idx = (idx + 1) % RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(_type);
            }
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndVertical();
    }
    /// <summary>
    /// Resets idx, then moves one screen in the given direction. In multiplayer mode the two-screen
    /// route is delegated. Otherwise BACKWARD from LEVEL disables this component and enables
    /// MainMenu_GUI, and FORWARD from CHARIOTEERS starts the championship instead of changing
    /// screen.
    /// </summary>
    void NavigateMenuScreen(NAVIGATE _navigate)
    {
        idx = 0;

        if (_navigate == NAVIGATE.BACKWARD)
        {
            if (CWConstants.gameMode == "MULTIPLAYER")
            {
                NavigateMenuScreenInMultiplayer(_navigate);
                return;
            }

            if (currentScreen > SCREENS.LEVEL)
            {
                currentScreen = (SCREENS)((int)currentScreen - 1);
                idx = 0;
            }
            else
            {
                gameObject.GetComponent<MainMneu_GUI2>().enabled = false;
                ((MainMenu_GUI)gameObject.GetComponent("MainMenu_GUI")).enabled = true;

            }
        }
        else if (_navigate == NAVIGATE.FORWARD)
        {
            if (CWConstants.gameMode == "MULTIPLAYER")
            {
                NavigateMenuScreenInMultiplayer(_navigate);
                return;
            }
            if (currentScreen < SCREENS.CHARIOTEERS)
            {
                currentScreen = (SCREENS)((int)currentScreen + 1);
                idx = 0;
            }
            else
            {
                StartChampionShip();
            }
        }
    }

    /// <summary>
    /// The multiplayer route is LEVEL to MULTIPLAYER_CHARIOTS and back. BACKWARD on LEVEL leaves
    /// the screen unchanged, and FORWARD on any screen other than LEVEL joins or creates the room.
    /// </summary>
    void NavigateMenuScreenInMultiplayer(NAVIGATE _navigate)
    {
        if (_navigate == NAVIGATE.BACKWARD)
        {
            if (currentScreen == SCREENS.MULTIPLAYER_CHARIOTS)
            {
                currentScreen = SCREENS.LEVEL;
                idx = 0;
            }
        }
        else
        {
            if (currentScreen == SCREENS.LEVEL)
            {
                currentScreen = SCREENS.MULTIPLAYER_CHARIOTS;
                idx = 0;
            }
            else
            {
                LoadSelectedCharactorForJoinRoom();
            }
        }
    }


    /// <summary>
    /// The watch-video button shows only when Applifier is on, the charioteer at _dIdx is still
    /// locked and a campaign is available; pressing it only plays the click. Otherwise SELECT saves
    /// the charioteer and advances, which from CHARIOTEERS calls StartChampionShip.
    /// </summary>
    void CheckCharioteerLockStatus(int _dIdx)
    {
        if (socialManager.Applifier && !isCharioteerUnlocked[_dIdx] && UnityAdsHelper._instance.GetisCampaignAvailable())
        {
            if (GUILayout.Button("WATCH VIDEO TO UNLOCK", "WatchtoUnlock"))
            {
                audio.PlayOneShot(click);

            }
        }
        else
        {

            if (GUILayout.Button("SELECT"))
            {
                audio.PlayOneShot(click);
                PlayerPrefs.SetInt("charioteer", idx);
                NavigateMenuScreen(NAVIGATE.FORWARD);

                RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent(2.0f);
            }

            AndroidBackButtonEvent(previousScreen);
        }
    }



    /// <summary>
    /// Both buttons call TimetrialSelection, which plays the click and asks InAppPurchaseGUI to
    /// show a video; only the label and style depend on singlePlayer or fullgame.
    /// </summary>
    void TimeTrialLevelSelection(int _idx)
    {
        if (true == levelinfo.singlePlayer || true == levelinfo.fullgame)
        {


            if (GUILayout.Button("SELECT", "TimeTrailSelect"))
            {
                audio.PlayOneShot(click);
                TimetrialSelection();

            }

        }
        else
        {
            {
                if (GUILayout.Button("Watch video to unlock", "WatchtoUnlock"))
                {
                    TimetrialSelection();

                }
            }
        }
        AndroidBackButtonEvent(previousScreen);
    }
    void TimetrialSelection()
    {
        {
            audio.PlayOneShot(click);
            {
                InAppPurchaseGUI._instance.ShowVideo();

            }
        }
    }



    /// <summary>
    /// Refreshes the unlock chain first, then returns true when the level's entry is not locked. An
    /// index at or past levelNames.Length returns false instead of reading the array.
    /// </summary>
    bool GetLevelWonStatus(int levelIndex)
    {
        UpdateLevelWonStatus();
        if (levelIndex < CWConstants.levelNames.Length)
        {
            LevelLock aLvlLock = CWConstants.isLevelWon[levelIndex];
            if (!aLvlLock.bLocked)
                return true;
            else
                return false;
        }
        else return false;
    }
    /// <summary>
    /// Unlocks each level that follows a won one, checking pairs in ascending order. For example,
    /// with level 0 won and level 1 not won, level 1 becomes unlocked with bWon false; a level that
    /// is already won is left as it is. The changed entry is stored back into
    /// CWConstants.isLevelWon, which must hold at least levelNames.Length entries.
    /// </summary>
    void UpdateLevelWonStatus()
    {
        for (int i = 0; i < CWConstants.levelNames.Length - 1; i++)
        {
            LevelLock presentLvlLock = CWConstants.isLevelWon[i];
            LevelLock nextLevelLock = CWConstants.isLevelWon[i + 1];
            if (presentLvlLock.bWon && !nextLevelLock.bWon)
            {
                nextLevelLock.bLocked = false;
                nextLevelLock.bWon = false;
                if ((i + 1) <= CWConstants.levelNames.Length)
                {
                    CWConstants.isLevelWon[i + 1] = nextLevelLock;
                }
            }
        }
    }


    /// <summary>
    /// The unlock state comes from Menu_Objects_Manager.GetUnLock for the current idx; a locked
    /// chariot shows a button that does nothing when pressed.
    /// </summary>
    void CheckChariotLockStatus(int _dIdx)
    {
        if (RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetUnLock(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS, idx))
        {
            if (GUILayout.Button("SELECT"))
            {
                audio.PlayOneShot(click);
                PlayerPrefs.SetInt("chariot", idx);
                idx = 0;
                RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent();
                NavigateMenuScreen(NAVIGATE.FORWARD);

            }
            AndroidBackButtonEvent(previousScreen);

        }
        else
        {
            if (GUILayout.Button("TO UNLOCK WIN RACE"))
            {

            }
            AndroidBackButtonEvent(previousScreen);
        }
    }
    /// <summary>
    /// Works like CheckChariotLockStatus but for horses, and runs SkipCharioteerScreen after
    /// advancing.
    /// </summary>
    void CheckHorseLockStatus(int _dIdx)
    {
        if (RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetUnLock(Menu_Objects_Manager.OBJECTTYPE.HORSES, idx))
        {
            if (GUILayout.Button("SELECT"))
            {
                audio.PlayOneShot(click);
                PlayerPrefs.SetInt("horse", idx);
                idx = 0;
                RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent();
                NavigateMenuScreen(NAVIGATE.FORWARD);
                SkipCharioteerScreen();
            }
            AndroidBackButtonEvent(previousScreen);
        }
        else
        {
            if (GUILayout.Button("TO UNLOCK WIN RACE"))
            {

            }
            AndroidBackButtonEvent(previousScreen);
        }
    }

    /// <summary>
    /// Checks Escape on Android at most once per 0.1 s of Time.time. Because GetKey reports a held
    /// key, holding Escape repeats the action at each check. A _val of 1000 quits, and any other
    /// value becomes the GUI window id.
    /// </summary>
    void AndroidBackButtonEvent(int _val)
    {
        if (Time.time - resetTime > .1f)
        {
            resetTime = Time.time;

            if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
            {
                if (_val == 1000)
                {
                    Application.Quit();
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
    /// Time of the last back-button check, shared by every screen.
    /// </summary>
    private float resetTime = 0;

    /// <summary>
    /// Saves the scene index under the key Start reads on return, records it as the current level
    /// and loads the loading screen through Photon.
    /// </summary>
    public void LoadNextLevel(int _sceneIndex)
    {
        PlayerPrefs.SetInt("NEXTLOADINGLEVELNAME", _sceneIndex);
        CWConstants.currentLevel = (CWConstants.SCENE_ENUM)_sceneIndex;
        PhotonNetwork.LoadLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);
    }

    /// <summary>
    /// Asks the object tagged LevelLoader to show the storyboard for the selected level index. Such
    /// an object must exist, since FindWithTag returns null otherwise and the SendMessage call
    /// would throw.
    /// </summary>
    void StartChampionShip()
    {
        audio.PlayOneShot(click);
        GameObject.FindWithTag("LevelLoader").SendMessage("ShowStoryBoardWithLevelID", levelinfo.selectedLevelidx);
    }

    /// <summary>
    /// Returns _level while it is below levelCount - 2 and EGYPT_DAY otherwise. For example, with
    /// 10 scenes in the build, 7 is returned unchanged and 8 becomes EGYPT_DAY.
    /// </summary>
    public int GetNextLevel(int _level)
    {
        if (_level < Application.levelCount - 2)
        {
            return _level;
        }
        else
        {
            return (int)CWConstants.SCENE_ENUM.EGYPT_DAY;
        }
    }

    /// <summary>
    /// Runs when the multiplayer chariot is confirmed. A random join shows the activity indicator
    /// before joining, JOIN_ROOM joins by the stored room name, and a room creator loads the track
    /// directly.
    /// </summary>
    void LoadSelectedCharactorForJoinRoom()
    {
        CWConstants.currentLevel = CWConstants.SCENE_ENUM.EGYPT_DAY;

        if (MultiplayerMode.currentMultiplayerMode != MultiplayerMode.MULTIPLAYER_MODE.CREATE_ROOM)
        {
            if (MultiplayerMode.currentMultiplayerMode == MultiplayerMode.MULTIPLAYER_MODE.JOIN_RANDOM)
            {
                ActivityIndicator.StartActivity();
                PhotonNetwork.JoinRandomRoom();
            }
            else if (MultiplayerMode.currentMultiplayerMode == MultiplayerMode.MULTIPLAYER_MODE.JOIN_ROOM)
            {


                PhotonNetwork.JoinRoom(MultiplayerMode.rooomName);
            }
        }
        else
        {
            // The room's creator loads the selected track directly using the same +3 scene
            // offset.
            LoadNextLevel(level + (int)CWConstants.SCENE_ENUM.HELVETIA_DAY);
        }
    }

    /// <summary>
    /// A random join that finds no open room creates one, as RandomMatchmaker does; OnCreatedRoom
    /// then opens the level screen and this player goes on as the room's creator.
    /// </summary>
    void OnPhotonRandomJoinFailed()
    {
        MultiplayerMode.currentMultiplayerMode = MultiplayerMode.MULTIPLAYER_MODE.CREATE_ROOM;
        // A null room name lets the Photon server assign one.
        PhotonNetwork.CreateRoom(null);
    }
}
