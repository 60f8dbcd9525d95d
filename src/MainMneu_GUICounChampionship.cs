/*
 * Runs a four-step selection menu (level, chariot, horse, charioteer) drawn with Unity's
 * immediate-mode GUI, then starts a championship on the chosen level. OnGUI scales drawing to a
 * fixed reference size and opens one window; DoMenuWindow then draws the screen named by
 * currentScreen. Every screen shares the carousel position idx, and NavigateMenuScreen resets it
 * on each screen change. Lock state comes from PlayerPrefs, CWConstants, the Menu_Objects_Manager
 * on the MenuItem-tagged object and the Unity Ads helper. Going back from the level screen
 * disables this component and enables MainMenu_GUI.
 */
using UnityEngine;

public class MainMneu_GUICounChampionship : MonoBehaviour 
{
	/// <summary>
	/// The enum order of SCREENS is the navigation order, because NavigateMenuScreen moves by
	/// adding or subtracting 1 from this value.
	/// </summary>
	private SCREENS currentScreen = SCREENS.LEVEL;
	/// <summary>
	/// Reference size the layout is authored in; OnGUI divides the real screen size by these values
	/// to get the GUI scale.
	/// </summary>
	private float fixedWidth;
	private float fixedHeight;

	public GUISkin customSkin;
	/// <summary>
	/// Window rectangle in reference units. It covers the whole reference area and is reassigned
	/// from GUI.Window's return value on each OnGUI call.
	/// </summary>
	private Rect menuBox;
	/// <summary>
	/// Position in whichever list the current screen shows. It is reset to 0 on screen changes so
	/// one screen's choice is not used as an index into another screen's list.
	/// </summary>
	public int idx = 0;
	private enum NAVIGATE
	{
		FORWARD,
		BACKWARD,
		NONE
	};
	
	private enum SCREENS
	{
		LEVEL,
		CHARIOTS,
		HORSES,
		CHARIOTEERS
	}
	private NAVIGATE navigate = NAVIGATE.NONE;
	/// <summary>
	/// Window id passed to GUI.Window. AndroidBackButtonEvent and TimeTrialLevelSelection also
	/// overwrite it.
	/// </summary>
	public int menuWindowIndex = 10;
	public AudioClip click;
	public GameObject RootObjectFor3D;
	
	public bool enableInAppPurchase = false;
	/// <summary>
	/// One purchase-lock flag per CWConstants.levelNames entry. It is allocated in Start and
	/// rebuilt by UpdateLevelLocksStatus every time the level screen is drawn.
	/// </summary>
	public bool[] isLockedLevel;

	/// <summary>
	/// These arrays are static, so each Start reallocates them and resets any unlock gained earlier
	/// to the defaults set in InitializeBoolArray.
	/// </summary>
	private static bool[] isChariotUnlocked;
	private static bool[] isCharioteerUnlocked;
	private static bool[] isHorseUnlocked;
	private static bool[] timeTrialLevelUnlocking;

	private ApplifierImpactTest applifierImpactTest;
	public GameObject menuBackground;
	/// <summary>
	/// Nothing in this class changes it. Every AndroidBackButtonEvent call here therefore passes 0,
	/// and Escape sets menuWindowIndex to 0 instead of quitting.
	/// </summary>
	private static int previousScreen = 0;

	//Unity Ads Monetization 
	private UnityAdsTest unityAdsTest;
	/// <summary>
	/// Previews for the level carousel. The arrows keep idx within this array, but idx also indexes
	/// isLockedLevel and CWConstants.isLevelWon, so the lengths have to agree with levelNames.
	/// </summary>
	public Texture2D[] LevelImages = null;
	/// <summary>
	/// Level index confirmed on the level screen. StartChampionShip and the multiplayer path add
	/// the scene number of HELVETIA_DAY to it.
	/// </summary>
	public int level;

	void Awake () 
	{
	}

	void Start ()
	{
		fixedWidth = CWConstants.fixedWidth;
		fixedHeight = CWConstants.fixedHeight;
		
		menuBox.x = 0;
		menuBox.y = 0;
		menuBox.width=fixedWidth;
		menuBox.height=fixedHeight;

		// Coming back from a level past MAIN_MENU, the carousel starts on the level after the saved
		// one instead of the first.
		if(CWConstants.currentLevel > CWConstants.SCENE_ENUM.MAIN_MENU)
		{
		
				Debug.Log("MainMenuu 2");
				// Reads the scene index that LoadNextLevel saved, then advances one step. For
				// example, a saved 5 becomes 6, and GetNextLevel keeps 6 or wraps it to EGYPT_DAY.
				int _level = PlayerPrefs.GetInt("NEXTLOADINGLEVELNAME");
				_level++;
				_level=GetNextLevel(_level);
				CWConstants.nextLevel=(CWConstants.SCENE_ENUM)_level;
				
				// Maps the enum name back to its position in levelNames. If no name matches, idx
				// keeps its current value.
				for(int i=0; i< CWConstants.levelNames.Length; i++)
				{
					if(CWConstants.levelNames[i]==CWConstants.nextLevel.ToString())
					{
						idx=i;
					}
				}
          
		}
		else
		{
			idx = 0;
		}
		// Allocated here, so its length always follows levelNames, whatever the inspector held.
		isLockedLevel = new bool[CWConstants.levelNames.Length];
		// Replaces any inspector assignment. Every screen later calls
		// GetComponent<Menu_Objects_Manager> on this object, so a MenuItem-tagged object with that
		// component must exist when Start runs.
		RootObjectFor3D = GameObject.FindWithTag("MenuItem");
		unityAdsTest = (UnityAdsTest)FindObjectOfType(typeof(UnityAdsTest));
		// Must come after the tag lookup above, because the array sizes are read from that
		// object's Menu_Objects_Manager.
		InitializeBoolArray();
	}
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	/// <summary>
	/// Sizes the unlock arrays from the manager's per-type counts and from levelNames. Only the
	/// charioteer and time-trial arrays get their first entry set to true; the chariot and horse
	/// arrays keep C#'s default of all false.
	/// </summary>
	void InitializeBoolArray()
	{
		isChariotUnlocked  = new bool[RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS)];
		isCharioteerUnlocked = new bool[RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(Menu_Objects_Manager.OBJECTTYPE.CHARIOTEERS)];
		isHorseUnlocked  = new bool[RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(Menu_Objects_Manager.OBJECTTYPE.HORSES)];
		timeTrialLevelUnlocking = new bool[CWConstants.levelNames.Length];
		AssignFalseByDefault(ref isCharioteerUnlocked, 0);
		AssignFalseByDefault(ref timeTrialLevelUnlocking, 0);

	}
	/// <summary>
	/// Leaves exactly one entry true and the rest false. For example, length 3 with index 0 gives
	/// [true, false, false]. An out-of-range index gives all false.
	/// </summary>
	void AssignFalseByDefault(ref bool[] _array, int indexToUnlock)
	{
		for(int i=0; i<_array.Length; i++)
		{
			if(i == indexToUnlock)
				_array[i] = true;
			else	
				_array[i] = false;
		}
	}
	
	void Update ()
	{
		
	}
	
	private GUISkin GetCurrentSkin()
	{
		return customSkin;
	}
	
	/// <summary>
	/// Unity can call this several times per frame for layout and repaint events, so everything the
	/// screen methods do, including PlayerPrefs writes, repeats per event.
	/// </summary>
	void OnGUI()
	{		
			GUI.skin = GetCurrentSkin();
			// Stretches reference units to pixels on each axis. For example, a reference width of
			// 1024 on a 2048-pixel-wide screen gives an x scale of 2.
			GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / fixedWidth, Screen.height / fixedHeight, 1));
			menuBox = GUI.Window(menuWindowIndex, menuBox, DoMenuWindow, string.Empty);
	}

	void DoMenuWindow(int id)
	{
		GUILayout.BeginVertical();
		
		switch(currentScreen)
		{
		case SCREENS.LEVEL:
			ShowLevelScreens();
			Debug.Log("MainMenu 2 Levels");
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
		}
		
		GUILayout.EndVertical();
	}

	//code for unlocking the levels locked.

	void UpdateLevelLocksStatus()
	{
		for(int i = 0; i < CWConstants.levelNames.Length; i++)
		{
			if(enableInAppPurchase)
			{
				if(!PlayerPrefs.HasKey(CWConstants.levelNames[i]))
				{
					if(CWConstants.levelNames[i] == CWConstants.SCENE_ENUM.EGYPT_DAY.ToString())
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
					isLockedLevel[i] = PlayerPrefs.GetInt(CWConstants.levelNames[i]) == 0? true: false;
				}
			}
			else
			{
				PlayerPrefs.SetInt(CWConstants.levelNames[i], 1);
				isLockedLevel[i] = false;
			}
			CWConstants.isLockedLevel[i] = isLockedLevel[i];
		}
		PlayerPrefs.Save();
	}
	
	void ShowLevelScreens()
	{
		RootObjectFor3D.GetComponent<Menu_Objects_Manager>().EnableCamera();
		UpdateLevelLocksStatus();
		GUILayout.Label("SELECT LEVEL");
		GUILayout.Label("", "Divider");
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical(GUILayout.Width(10));
		GUILayout.FlexibleSpace();
		// An arrow is only drawn when the step stays in range, so idx moves between 0 and
		// LevelImages.Length - 1. For example, with 4 images, idx 3 shows no forward arrow.
		if(idx > 0)
		{
			if(GUILayout.Button("", "BackArrow"))
			{
				audio.PlayOneShot(click);
				idx = (idx-1)%LevelImages.Length;
			}
		}
		else
		{
			// Placeholder with the arrow's width, so the preview does not shift sideways when the
			// arrow is hidden.
			GUILayout.Box("", GUILayout.Width(128));
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		GUILayout.BeginVertical(GUILayout.Width(40));
		GUILayout.FlexibleSpace();
		GUILayout.Box(LevelImages[idx], "levelBox", GUILayout.MaxHeight(670), GUILayout.MaxWidth(500));
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		GUILayout.BeginVertical(GUILayout.Width(0));
		GUILayout.FlexibleSpace();
		
		if(idx < LevelImages.Length - 1)
		{
			if(GUILayout.Button("", "ForwardArrow"))
			{
				audio.PlayOneShot(click);
				idx = (idx+1)%LevelImages.Length;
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

		GUILayout.Label("", "Divider");
		
		GUILayout.BeginHorizontal();

		if(GUILayout.Button("Back", "levelButtonSelect"))
		{
			audio.PlayOneShot(click);
			idx = 0;
			NavigateMenuScreen(NAVIGATE.BACKWARD);
			Debug.Log("Back Screen");
		}
		// The game mode string selects the unlock rule. TIMETRIAL uses ad-video unlocks. Otherwise
		// socialManager.inAppPurchase chooses between purchase locks (isLockedLevel) and progress
		// locks (GetLevelWonStatus).
		if(CWConstants.gameMode == "TIMETRIAL")
		{
			Debug.Log("Time Trail Level Mode");
			TimeTrialLevelSelection(idx);

		}
		else
		{
			if(socialManager.inAppPurchase)
			{
				if(GUILayout.Button(isLockedLevel[idx] ? " BUY TO UNLOCK": "SELECT", "levelButtonSelect"))
				{		
					if(isLockedLevel[idx])
					{
						// The purchase request gets the carousel index. The lock is only re-read
						// from PlayerPrefs on the next draw.
						InAppPurchaseHandler.RequestToUnlock(idx);
					}
					else
					{	
						level = idx;
						audio.PlayOneShot(click);
						NavigateMenuScreen(NAVIGATE.FORWARD);
					}
				}
			}
			else
			{
				// Each GetLevelWonStatus call first runs UpdateLevelWonStatus, so the progression
				// pass runs again on both the label and the click check.
				if(GUILayout.Button(GetLevelWonStatus(idx) ? "SELECT" : "LOCKED", "levelButtonSelect"))
				{
						if(GetLevelWonStatus(idx))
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
			}
		}
		GUILayout.FlexibleSpace();
		GUILayout.Label("", "Divider");
		// Advances without assigning level, so level keeps whatever was last confirmed (0
		// initially).
		if(GUILayout.Button("NEXT", "levelButtonSelect"))
		{
			audio.PlayOneShot(click);
			NavigateMenuScreen(NAVIGATE.FORWARD);
			idx = 0;
		}
		GUILayout.EndHorizontal();
		AndroidBackButtonEvent(previousScreen);
		GUILayout.Label("", "Divider");
		GUILayout.FlexibleSpace();
	}
	
	/// <summary>
	/// Same layout as the level screen, but the arrows are bounded by the manager's chariot count.
	/// The two empty boxes reserve the middle of the row.
	/// </summary>
	void ShowChariotScreens()
	{
		
		GUILayout.Label("SELECT CHARIOT");
		GUILayout.Label("", "Divider");
		GUILayout.BeginHorizontal();
		BackArrow(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS);
		GUILayout.Box("",GUILayout.MaxHeight(500));
		GUILayout.Box("", GUILayout.MaxWidth(700));
		ForwardArrow(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS);
		GUILayout.EndHorizontal();
		GUILayout.Label("", "Divider");
		GUILayout.BeginHorizontal();

		if(GUILayout.Button("Back"))
		{
			audio.PlayOneShot(click);
			idx = 0;
			DisableMenuObjectManager();
			NavigateMenuScreen(NAVIGATE.BACKWARD);
		}

		// May itself navigate and reset idx, so the SetObjectType call that follows sees the index
		// left after any click.
		CheckChariotLockStatus(idx);
		RootObjectFor3D.GetComponent<Menu_Objects_Manager>().SetObjectType(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS, idx);

		if(GUILayout.Button("NEXT"))
		{
			audio.PlayOneShot(click);
			DisableMenuObjectManager();

			idx = 0;
			NavigateMenuScreen(NAVIGATE.FORWARD);	
		}
		GUILayout.EndHorizontal();

		AndroidBackButtonEvent(previousScreen);
	}

	void ShowHorseScreen()
	{
		GUILayout.Label("SELECT HORSE");
		GUILayout.Label("", "Divider");
		GUILayout.BeginHorizontal();
		BackArrow(Menu_Objects_Manager.OBJECTTYPE.HORSES);
		GUILayout.Box("",GUILayout.MaxHeight(500));
		GUILayout.Box("", GUILayout.MaxWidth(700));
		ForwardArrow(Menu_Objects_Manager.OBJECTTYPE.HORSES);
		GUILayout.EndHorizontal();
		GUILayout.Label("", "Divider");
		GUILayout.BeginHorizontal();
		
		if(GUILayout.Button("Back"))
		{
			audio.PlayOneShot(click);
			idx = 0;
			DisableMenuObjectManager();
			NavigateMenuScreen(NAVIGATE.BACKWARD);
		}
		CheckHorseLockStatus(idx);
		RootObjectFor3D.GetComponent<Menu_Objects_Manager>().SetObjectType(Menu_Objects_Manager.OBJECTTYPE.HORSES, idx);
		if(GUILayout.Button("NEXT"))
		{
			audio.PlayOneShot(click);
			DisableMenuObjectManager();	
			idx = 0;
			NavigateMenuScreen(NAVIGATE.FORWARD);
		}
		GUILayout.EndHorizontal();
		AndroidBackButtonEvent(previousScreen);
	}
	
	void ShowCharioteerScreen()
	{
		GUILayout.Label("SELECT CHARIOTEER");
		GUILayout.Label("", "Divider");
		GUILayout.BeginHorizontal();
		BackArrow(Menu_Objects_Manager.OBJECTTYPE.CHARIOTEERS);
		GUILayout.Box("",GUILayout.MaxHeight(500));
		GUILayout.Box("", GUILayout.MaxWidth(700));
		ForwardArrow(Menu_Objects_Manager.OBJECTTYPE.CHARIOTEERS);
		GUILayout.EndHorizontal();
		GUILayout.Label("", "Divider");
		GUILayout.BeginHorizontal();
		
		if(GUILayout.Button("Back"))
		{
			audio.PlayOneShot(click);
			idx = 0;
			// Same effect as DisableMenuObjectManager, called directly.
			RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent();
			NavigateMenuScreen(NAVIGATE.BACKWARD);
		}
		
		CheckCharioteerLockStatus(idx);
		RootObjectFor3D.GetComponent<Menu_Objects_Manager>().SetObjectType(Menu_Objects_Manager.OBJECTTYPE.CHARIOTEERS, idx);
		
		if(GUILayout.Button("NEXT"))
		{
			audio.PlayOneShot(click);
			idx = 0;
			NavigateMenuScreen(NAVIGATE.FORWARD);	
			// Passes 2f here, unlike the no-argument call used on the other screens.
			RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent(2f);
		}
		GUILayout.EndHorizontal();
		AndroidBackButtonEvent(previousScreen);
	}
	
	void DisableMenuObjectManager()
	{
		RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent();
	}
	/// <summary>
	/// Steps idx down within the manager's count for _type. There is no placeholder, so the column
	/// collapses when idx is 0.
	/// </summary>
	void BackArrow(Menu_Objects_Manager.OBJECTTYPE _type)
	{
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		if(idx > 0)
		{
			if(GUILayout.Button("", "BackArrow"))
			{
				audio.PlayOneShot(click);
				idx = (idx-1)%RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(_type);
			}
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Mirrors BackArrow. The arrow appears only while idx is below the manager's count for _type
	/// minus 1.
	/// </summary>
	void ForwardArrow(Menu_Objects_Manager.OBJECTTYPE _type)
	{
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		if(idx < RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(_type) - 1)
		{
			if(GUILayout.Button("", "ForwardArrow"))
			{
				audio.PlayOneShot(click);
				idx = (idx+1)%RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(_type);
			}
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Backward steps one screen down, or on LEVEL hands control to MainMenu_GUI by toggling the
	/// two components' enabled flags. Forward steps one screen up, or past CHARIOTEERS starts the
	/// championship.
	/// </summary>
	void NavigateMenuScreen(NAVIGATE _navigate)
	{
		if(_navigate == NAVIGATE.BACKWARD)
		{
			
			if(currentScreen > SCREENS.LEVEL)
			{
				Debug.Log("Not MainMenu;");
				currentScreen -= 1;
				idx = 0;
			}
			else
			{
				Debug.Log("MainMenu;");
				this.gameObject.GetComponent<MainMneu_GUICounChampionship>().enabled = false;
				this.gameObject.GetComponent<MainMenu_GUI>().enabled = true;

			}
		}
		else
		{
			if(_navigate == NAVIGATE.FORWARD)
			{
				if(CWConstants.gameMode == "MULTIPLAYER")
				{
					Debug.Log("MultiPlayer Selected");
					// Levels map to consecutive scene numbers starting at HELVETIA_DAY. For
					// example, level 2 loads HELVETIA_DAY + 2. The screen step below still runs in
					// the same call.
					LoadNextLevel(level + (int)CWConstants.SCENE_ENUM.HELVETIA_DAY);
				}
				if(currentScreen < SCREENS.CHARIOTEERS)
				{
				
					currentScreen += 1;
					idx = 0;
				}
				else
				{
					StartChampionShip();
				}
			}
		}
	}

	/// <summary>
	/// The ad path needs the socialManager flag, a locked entry and an available campaign.
	/// Otherwise SELECT is shown, so every charioteer is selectable when ads are unavailable. The
	/// unlock flag is re-read from the helper's "Charioteer" slot on every draw. SELECT stores idx
	/// under "charioteer" and moves forward, which from this screen starts the championship.
	/// </summary>
	void CheckCharioteerLockStatus(int _dIdx)
	{
		if(socialManager.unityAdsapplifier && !isCharioteerUnlocked[_dIdx] && unityAdsTest.GetisCampaignAvailable())
		{
			if(GUILayout.Button("WATCH VIDEO TO UNLOCK"))
			{
				audio.PlayOneShot(click);
				unityAdsTest.EnableMontizationScreen(_dIdx, "Charioteer");
			}
			if(unityAdsTest.UnityAdsVideoCompleted(_dIdx, "Charioteer"))
				isCharioteerUnlocked[_dIdx] = true;
			else
				isCharioteerUnlocked[_dIdx] = false; 
		}
		else
		{
			if(GUILayout.Button("SELECT"))
			{
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("charioteer", idx);
				NavigateMenuScreen(NAVIGATE.FORWARD);	
				RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent(2f);
			}
			AndroidBackButtonEvent(previousScreen);
		}
	}

	/// <summary>
	/// A time-trial level stays locked until the helper reports a completed video in its "Level"
	/// slot for that index. SELECT records level and changes menuWindowIndex instead of calling
	/// NavigateMenuScreen.
	/// </summary>
	void TimeTrialLevelSelection(int _idx)
	{
		Debug.Log("Time Trail TimeTrialLevelSelection Mode");
		if(!timeTrialLevelUnlocking[_idx])
		{
			Debug.Log("TimeTrialLevelSelection idx"+_idx);
			if(GUILayout.Button("WATCH VIDEO TO UNLOCK"))
			{
				audio.PlayOneShot(click);
				// The video's reward is read back from the same Unity Ads slot below.
				unityAdsTest.EnableMontizationScreen(_idx,"Level");
			}
			
			if(unityAdsTest)
			{
				if(unityAdsTest.UnityAdsVideoCompleted(_idx,"Level"))
					timeTrialLevelUnlocking[_idx] = true;
				else
					timeTrialLevelUnlocking[_idx] = false;
			}
		}
		else
		{
			if(GUILayout.Button("SELECT"))
			{
				audio.PlayOneShot(click);
				level = idx;
				idx = 0;
				menuWindowIndex = previousScreen;
			}	
		}
		AndroidBackButtonEvent(previousScreen);
	}

	/// <summary>
	/// Refreshes progression, then reports the level as playable when its entry is not locked.
	/// Indexes at or beyond levelNames give false.
	/// </summary>
	bool GetLevelWonStatus(int levelIndex)
	{
		UpdateLevelWonStatus();
		if( levelIndex < CWConstants.levelNames.Length)
		{
			LevelLock level = CWConstants.isLevelWon[levelIndex];
			bool _levelCondition = (!level.bLocked);
			if(_levelCondition)
				return true;
			else
				return false;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Walks adjacent pairs, and a won level unlocks the following unwon one. For example, with won
	/// flags [true, false, false], level 1 is unlocked and level 2 stays as it was until level 1 is
	/// won.
	/// </summary>
	void UpdateLevelWonStatus()
	{
		for(int i = 0 ; i < CWConstants.levelNames.Length -1 ; i++)
		{
				LevelLock currentLevelObject = CWConstants.isLevelWon[i];
				LevelLock nextLevelObject = CWConstants.isLevelWon[i + 1];
				
				if(currentLevelObject.bWon == true && nextLevelObject.bWon == false)
				{
					nextLevelObject.bLocked = false;
					nextLevelObject.bWon = false;
					if(i + 1 <= CWConstants.levelNames.Length)
					{
						CWConstants.isLevelWon[i + 1] = nextLevelObject;
					}
				}
		}
		
	
	}
	
	/// <summary>
	/// Asks the manager whether the chariot at idx is unlocked. If so, SELECT stores idx under
	/// "chariot", resets idx, disables the manager and moves forward. If not, a button with no
	/// click action is shown.
	/// </summary>
	void CheckChariotLockStatus(int _dIdx)
	{
		bool _isUnlocked = RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetUnLock(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS, idx);
		if(_isUnlocked)
		{
			if(GUILayout.Button("SELECT"))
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
			if(GUILayout.Button("TO UNLOCK WIN RACE"))
			{
				
			}
			AndroidBackButtonEvent(previousScreen);
		}
	}
	
	/// <summary>
	/// Same flow as CheckChariotLockStatus, for horses, storing the choice under "horse".
	/// </summary>
	void CheckHorseLockStatus(int _dIdx)
	{
		bool _isUnlocked = RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetUnLock(Menu_Objects_Manager.OBJECTTYPE.HORSES, idx);
		if(_isUnlocked)
		{
			if(GUILayout.Button("SELECT"))
			{
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("horse", idx);
				idx = 0;
				RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent();
				NavigateMenuScreen(NAVIGATE.FORWARD);					
			}
			AndroidBackButtonEvent(previousScreen);
		}
		else
		{
			if(GUILayout.Button("TO UNLOCK WIN RACE"))
			{
				
			}
			AndroidBackButtonEvent(previousScreen);
		}
	}
	
	//Function to Exit application on Android Back button press
	float resetTime;
	/// <summary>
	/// The 0.1-second window on Time.time is shared by every caller. Several calls in one frame
	/// therefore make only one Escape check, and resetTime advances even off Android. The value
	/// 1000 quits the app and sets ExitMenu; any other value becomes the window id.
	/// </summary>
	void AndroidBackButtonEvent(int _val)
	{
		if (Time.time - resetTime > 0.1f)
		{
			resetTime = Time.time;	
			if(Application.platform == RuntimePlatform.Android)
				if(Input.GetKey(KeyCode.Escape))
				{			
					if(_val == 1000)
					{
						Debug.Log("preesed val ="+_val);
						Application.Quit();
						PlayerPrefs.SetInt("ExitMenu", 1);
					}
					else
						menuWindowIndex = _val;
				}		
		}
	}
	
	/// <summary>
	/// The target scene is carried only by the saved key, which Start reads on return to this menu,
	/// and by CWConstants.currentLevel. The scene actually loaded is LOADING_SCREEN.
	/// </summary>
	public void LoadNextLevel(int _sceneIndex)
	{
		PlayerPrefs.SetInt("NEXTLOADINGLEVELNAME", _sceneIndex);
		CWConstants.currentLevel = (CWConstants.SCENE_ENUM) _sceneIndex;
		PhotonNetwork.LoadLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);
	}
	
	
	/// <summary>
	/// Requires an object tagged LevelLoader. It receives the scene number HELVETIA_DAY + level
	/// through SendMessage.
	/// </summary>
	private void StartChampionShip()
	{
		audio.PlayOneShot(click);
		if(level == 0)
		{
			GameObject.FindWithTag("LevelLoader").SendMessage("ShowStoryBoardWithLevelID", level + (int)CWConstants.SCENE_ENUM.HELVETIA_DAY);
		}
		else
		{
			Debug.Log("level 0 not called");
			GameObject.FindWithTag("LevelLoader").SendMessage("ShowStoryBoardWithLevelID", level + (int)CWConstants.SCENE_ENUM.HELVETIA_DAY);
		}
	}
	
	/// <summary>
	/// Keeps indexes below levelCount - 2 and wraps the rest to EGYPT_DAY. For example, with 10
	/// scenes, 7 is kept and 8 becomes EGYPT_DAY.
	/// </summary>
	public int GetNextLevel(int _level)
	{
		if(_level < Application.levelCount - 2)
			return _level;
		else
			return (int)CWConstants.SCENE_ENUM.EGYPT_DAY;
	}
}
