/*
 * Drives the championship setup menu with Unity's immediate-mode GUI. One scaled window shows the
 * screen picked by currentScreen, and that screen lets the player step through chariots, horses or
 * charioteers shown as 3D items by the Menu_Objects_Manager on RootObjectFor3D. The shared cursor
 * idx indexes the item list of whichever screen is active. Selections go to PlayerPrefs, and
 * NavigateMenuScreen either moves between screens, hands control back to MainMenu_GUI, or asks the
 * LevelLoader object to start the championship. Start must run before OnGUI because it sets the
 * virtual resolution, idx, RootObjectFor3D and the lock arrays that the drawing code reads.
 */
using UnityEngine;
using System.Xml.Serialization;

public class MainMneu_GUIChampionship : MonoBehaviour
{
	/// <summary>
	/// The numeric order matters: NavigateMenuScreen moves through screens by adding or subtracting
	/// 1 and compares them with &lt; and &gt;.
	/// </summary>
	private enum SCREENS
	{
		LEVEL,
		CHARIOTS,
		HORSES,
		CHARIOTEERS
	}
	
	private enum NAVIGATE
	{
		FORWARD,
		BACKWARD,
		NONE
	}
	/// <summary>
	/// Used as the GUI.Window id, and overwritten with previousScreen by AndroidBackButtonEvent and
	/// by the time-trial SELECT button.
	/// </summary>
	public int menuWindowIndex = 10;
	private SCREENS currentScreen;
	private NAVIGATE navigate = NAVIGATE.NONE;
	public static MainMneu_GUIChampionship _instance = null;
	
	
	private float fixedWidth;
	private float fixedHeight;
	public GUISkin customSkin;
	
	private Rect menuBox;
	
	/// <summary>
	/// Index of the item currently previewed on the active screen; the arrows move it and every
	/// screen change resets it to 0.
	/// </summary>
	public int idx;
	
	public AudioClip click;
	/// <summary>
	/// Passed to AndroidBackButtonEvent, where the value 1000 quits the application and any other
	/// value becomes menuWindowIndex.
	/// </summary>
	private static int previousScreen;
	public GameObject RootObjectFor3D;
	public bool enableInAppPurchase = false;
	public bool[] isLockedLevel;
	/// <summary>
	/// These are static, so they are shared by every instance, and InitializeBoolArray reallocates
	/// some of them each time Start runs.
	/// </summary>
	private static bool[] isChariotUnlocked;
	private static bool[] isCharioteerUnlocked;
	private static bool[] isHorseUnlocked;
	private static bool[] timeTrialLevelUnlocking;
	
	private ApplifierImpactTest applifierImpactTest;
	private UnityAdsTest unityAdsTest;
	
	public Texture2D[] LevelImages;
	/// <summary>
	/// Zero-based championship level; StartChampionShip and the multiplayer branch add HELVETIA_DAY
	/// to it to get a scene index.
	/// </summary>
	public int level;
	/// <summary>
	/// Time.time of the last Android back-key check, which limits those checks to one every 0.1
	/// seconds.
	/// </summary>
	private float resetTime;
	
	void Awake()
	{
		_instance = this;
	}
	/// <summary>
	/// If the single-player content is locked, this switches to the purchase GUI by enabling
	/// InAppPurchaseGUI and disabling this component; Start still finishes its setup afterwards.
	/// </summary>
	void checkSinglePlayerUnlocked()
	{
		if(InAppPurchaseHandler.GetSinglePlayerLockStatus())
		{
			gameObject.GetComponent<InAppPurchaseGUI>().enabled = true;
			this.enabled = false;
		}
	}
	
	void Start ()
	{
		checkSinglePlayerUnlocked();
		fixedWidth = CWConstants.fixedWidth;
		fixedHeight = CWConstants.fixedHeight;
		menuBox.x =0;
		menuBox.y = 0;
		menuBox.width = fixedWidth;
		menuBox.height = fixedHeight;
		
		// A currentLevel past MAIN_MENU means the menu was reached by coming back from a level, so
		// the level after the saved scene index is preselected.
		if(CWConstants.currentLevel > CWConstants.SCENE_ENUM.MAIN_MENU)
		{
			int levelIdentity = PlayerPrefs.GetInt("NEXTLOADINGLEVELNAME");
			
			// Example: a saved index of 5 gives 6, which GetNextLevel keeps only while 6 <
			// Application.levelCount - 2 and otherwise wraps to HELVETIA_DAY.
			levelIdentity = GetNextLevel(levelIdentity+1);
			CWConstants.nextLevel = (CWConstants.SCENE_ENUM)levelIdentity;
			
			// Finds the level whose name equals the enum name; with no match, idx keeps its
			// previous value, and with duplicates the last match wins.
			for(int i=0;i<CWConstants.levelNames.Length;i++)
			{
				if(CWConstants.levelNames[i] == CWConstants.nextLevel.ToString())
				{
					idx = i;
				}
			}
		}
		else
		{
			idx=0;
		}
		
		// Must be allocated before OnGUI reaches the LEVEL screen, because UpdateLevelLocksStatus
		// writes into it.
		isLockedLevel = new bool[CWConstants.levelNames.Length];
		
		// InitializeBoolArray and every screen call GetComponent<Menu_Objects_Manager> on this
		// object, so an object tagged MenuItem has to exist.
		RootObjectFor3D = GameObject.FindWithTag("MenuItem");
		unityAdsTest = (UnityAdsTest)FindObjectOfType(typeof(UnityAdsTest));
		InitializeBoolArray();
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	/// <summary>
	/// The charioteer array is sized to the number of charioteer items, and the time-trial array to
	/// the number of levels; in each, only index 0 starts unlocked.
	/// </summary>
	void InitializeBoolArray()
	{
		isCharioteerUnlocked = new bool[RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(Menu_Objects_Manager.OBJECTTYPE.CHARIOTEERS)];
		timeTrialLevelUnlocking = new bool[CWConstants.levelNames.Length];
		AssignFalseByDefault(ref isCharioteerUnlocked,0);
		AssignFalseByDefault(ref timeTrialLevelUnlocking,0);
	}
	/// <summary>
	/// Example: a length of 3 with index 0 gives [true, false, false]; an index outside the array
	/// leaves every entry false.
	/// </summary>
	void AssignFalseByDefault(ref bool[] _array, int indexToUnlock)
	{
		for(int i=0;i<_array.Length;i++)
		{
			if(i == indexToUnlock)
			{
				_array[i] = true;
			}
			else
			{
				_array[i] = false;
			}
		}
	}
	void Update ()
	{
	}
	
	GUISkin GetCurrentSkin()
	{
		return customSkin;
	}
	void OnGUI()
	{
		GUI.skin = GetCurrentSkin();
		// Draws in a fixed virtual resolution; if the screen is twice fixedWidth wide, every x
		// coordinate is scaled by 2.
		GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / fixedWidth, Screen.height / fixedHeight, 1));
		// The rect returned by GUI.Window is stored so the window keeps its position on later GUI
		// calls.
		menuBox = GUI.Window(menuWindowIndex, menuBox, DoMenuWindow, string.Empty);
	}
	
	/// <summary>
	/// Window callback that draws only the current screen, and runs for every GUI event of the
	/// frame.
	/// </summary>
	void DoMenuWindow(int id)
	{
		GUILayout.BeginVertical();
		switch(currentScreen)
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
		}
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Refreshes isLockedLevel from PlayerPrefs on every GUI pass of the LEVEL screen and saves the
	/// preferences each time.
	/// </summary>
	void UpdateLevelLocksStatus()
	{
		for(int i=0;i<CWConstants.levelNames.Length;i++)
		{
			if(enableInAppPurchase)
			{
				// On first run only HELVETIA_DAY is stored as unlocked (1); every other level is
				// stored as locked (0).
				if(!PlayerPrefs.HasKey(CWConstants.levelNames[i]))
				{
					if(CWConstants.levelNames[i] ==CWConstants.SCENE_ENUM.HELVETIA_DAY.ToString())
					{
						PlayerPrefs.SetInt(CWConstants.levelNames[i],1);
						isLockedLevel[i] = false;
					}
					else
					{
						PlayerPrefs.SetInt(CWConstants.levelNames[i],0);
						isLockedLevel[i] = true;
					}
				}
				else
				{
					// A stored 0 means locked, and any other value means unlocked.
					isLockedLevel[i] = PlayerPrefs.GetInt(CWConstants.levelNames[i]) == 0 ? true : false;
				}	
			}
			else
			{
				// With in-app purchase off, every level is stored and marked as unlocked.
				PlayerPrefs.SetInt(CWConstants.levelNames[i],1);
				isLockedLevel[i] = false;
			}
		}
		
		PlayerPrefs.Save();
	}
	
	void ShowLevelScreens()
	{
		UpdateLevelLocksStatus();
	}
	
	/// <summary>
	/// The chariot, horse and charioteer screens share one layout: title, arrows around empty
	/// boxes, then a row with Back, the lock-dependent button and NEXT.
	/// </summary>
	void ShowChariotScreens()
	{
		GUILayout.Label("SELECT CHARIOT");
		
		GUILayout.Label(string.Empty, "Divider");
		GUILayout.BeginHorizontal();
		{
			BackArrow(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS);
			GUILayout.Box(string.Empty, GUILayout.MaxHeight(500));
			
			GUILayout.Box(string.Empty, GUILayout.MaxWidth(700));
			ForwardArrow(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS);
		}
		GUILayout.EndHorizontal();
		
		GUILayout.Label(string.Empty, "Divider");
		GUILayout.BeginHorizontal();
		{
			if(GUILayout.Button("Back"))
			{
				audio.PlayOneShot(click);
				idx = 0;
				DisableMenuObjectManager();
				NavigateMenuScreen(NAVIGATE.BACKWARD);
			}
			
			// Draws SELECT or the locked-item button between Back and NEXT, and can itself move to
			// the next screen.
			CheckChariotLockStatus(idx);
			
			// Runs on every pass so the 3D preview follows idx, including right after a button in
			// this pass has reset idx to 0.
			RootObjectFor3D.GetComponent<Menu_Objects_Manager>().SetObjectType(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS,idx);
			
			if(GUILayout.Button("NEXT"))
			{
				audio.PlayOneShot(click);
				DisableMenuObjectManager();
				idx = 0;
				NavigateMenuScreen(NAVIGATE.FORWARD);
			}
		}
		GUILayout.EndHorizontal();
		AndroidBackButtonEvent(previousScreen);
	}
	
	/// <summary>
	/// Same flow as the chariot screen, but NEXT also calls DisableComponent(2) after the screen
	/// changes.
	/// </summary>
	void ShowHorseScreen()
	{
		GUILayout.Label("SELECT HORSE");
		
		GUILayout.Label(string.Empty, "Divider");
		GUILayout.BeginHorizontal();
		{
			BackArrow(Menu_Objects_Manager.OBJECTTYPE.HORSES);
			GUILayout.Box(string.Empty, GUILayout.MaxHeight(500));
			
			GUILayout.Box(string.Empty, GUILayout.MaxWidth(700));
			ForwardArrow(Menu_Objects_Manager.OBJECTTYPE.HORSES);
		}
		GUILayout.EndHorizontal();
		
		GUILayout.Label(string.Empty, "Divider");
		GUILayout.BeginHorizontal();
		{
			if(GUILayout.Button("Back"))
			{
				audio.PlayOneShot(click);
				idx = 0;
				RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent();
				NavigateMenuScreen(NAVIGATE.BACKWARD);
			}
			
			CheckHorseLockStatus(idx);
			
			RootObjectFor3D.GetComponent<Menu_Objects_Manager>().SetObjectType(Menu_Objects_Manager.OBJECTTYPE.HORSES,idx);
			
			if(GUILayout.Button("NEXT"))
			{
				audio.PlayOneShot(click);
				idx = 0;
				NavigateMenuScreen(NAVIGATE.FORWARD);
				RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent(2);
			}
		}
		GUILayout.EndHorizontal();
		AndroidBackButtonEvent(previousScreen);
	}
	
	/// <summary>
	/// Same flow as the horse screen, but the middle button comes from the ad-based lock check
	/// instead of Menu_Objects_Manager.GetUnLock.
	/// </summary>
	void ShowCharioteerScreen()
	{
		GUILayout.Label("SELECT CHARIOTEER");
		
		GUILayout.Label(string.Empty, "Divider");
		GUILayout.BeginHorizontal();
		{
			BackArrow(Menu_Objects_Manager.OBJECTTYPE.CHARIOTEERS);
			GUILayout.Box(string.Empty, GUILayout.MaxHeight(500));
			
			GUILayout.Box(string.Empty, GUILayout.MaxWidth(700));
			ForwardArrow(Menu_Objects_Manager.OBJECTTYPE.CHARIOTEERS);
		}
		GUILayout.EndHorizontal();
		
		GUILayout.Label(string.Empty, "Divider");
		GUILayout.BeginHorizontal();
		{
			if(GUILayout.Button("Back"))
			{
				audio.PlayOneShot(click);
				idx =0;
				RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent();
				NavigateMenuScreen(NAVIGATE.BACKWARD);
			}
			
			CheckCharioteerLockStatus(idx);
			
			RootObjectFor3D.GetComponent<Menu_Objects_Manager>().SetObjectType(Menu_Objects_Manager.OBJECTTYPE.CHARIOTEERS,idx);
			
			if(GUILayout.Button("NEXT"))
			{
				audio.PlayOneShot(click);
				idx = 0;
				NavigateMenuScreen(NAVIGATE.FORWARD);
				RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent(2);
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
	/// The arrow only appears when idx &gt; 0, so idx - 1 is never negative and the modulo never
	/// wraps around.
	/// </summary>
	void BackArrow(Menu_Objects_Manager.OBJECTTYPE _type)
	{
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		
		if(idx>0)
		{
			if(GUILayout.Button(string.Empty,"BackArrow"))
			{
				audio.PlayOneShot(click);
				idx = (idx - 1) % RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(_type);
			}
		}
		
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		
	}
	
	/// <summary>
	/// Example: with 4 items and idx 2, pressing the arrow gives 3, and at 3 the arrow is hidden,
	/// so the modulo never wraps to 0.
	/// </summary>
	void ForwardArrow(Menu_Objects_Manager.OBJECTTYPE _type)
	{
		GUILayout.BeginVertical();
		GUILayout.FlexibleSpace();
		
		if(idx<RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(_type)-1)
		{
			if(GUILayout.Button(string.Empty,"ForwardArrow"))
			{
				audio.PlayOneShot(click);
				idx = (idx +1)% RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetSelectedTypeLength(_type);
			}
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
		
	}
	
	/// <summary>
	/// Moving backward from LEVEL hands control to MainMenu_GUI; moving forward from HORSES or any
	/// later screen starts the championship instead of advancing.
	/// </summary>
	void NavigateMenuScreen(NAVIGATE _navigate)
	{
		if(_navigate == NAVIGATE.BACKWARD)
		{
			if(currentScreen>SCREENS.LEVEL)
			{
				currentScreen -=1;
				idx = 0;
			}
			else
			{
				gameObject.GetComponent<MainMneu_GUIChampionship>().enabled = false;
				gameObject.GetComponent<MainMenu_GUI>().enabled = true;
			}
		}
		else if(_navigate == NAVIGATE.FORWARD)
		{
			
			// In multiplayer this starts loading the scene for the chosen level, and the
			// screen-advance logic below still runs in the same call.
			if(CWConstants.gameMode=="MULTIPLAYER")
			{
				LoadNextLevel(level+(int)CWConstants.SCENE_ENUM.HELVETIA_DAY);
				
			}
			
			if(currentScreen<SCREENS.HORSES)
			{
				currentScreen +=1;
				idx = 0;
				
			}
			else
			{
				StartChampionShip();
			}
		}
		
	}
	
	/// <summary>
	/// When ads are enabled, the item is locked and a campaign is available, a video button is
	/// shown and the lock mirrors UnityAdsVideoCompleted on each pass; in every other case SELECT
	/// is shown.
	/// </summary>
	void CheckCharioteerLockStatus(int _dIdx)
	{
		if(socialManager.unityAdsapplifier)
		{
			if(isCharioteerUnlocked[_dIdx] ==false && unityAdsTest.GetisCampaignAvailable())
			{
				if(GUILayout.Button("WATCH VIDEO TO UNLOCK"))
				{
					audio.PlayOneShot(click);
					unityAdsTest.EnableMontizationScreen(_dIdx,"Charioteer");
				}
				
				if(unityAdsTest.UnityAdsVideoCompleted(_dIdx,"Charioteer"))
				{
					isCharioteerUnlocked[_dIdx] = true;
				}
				else
				{
					isCharioteerUnlocked[_dIdx] = false;
				}
				
			}
			else 
			{
				if(GUILayout.Button("SELECT"))
				{
					audio.PlayOneShot(click);
					// Stores the selected charioteer under the key "charioteer" before moving
					// forward.
					PlayerPrefs.SetInt("charioteer",idx);
					
					NavigateMenuScreen(NAVIGATE.FORWARD);
					RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent(2);
				}
				
				AndroidBackButtonEvent(previousScreen);
			}
		}
		else 
		{
			if(GUILayout.Button("SELECT"))
			{
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("charioteer",idx);
				
				NavigateMenuScreen(NAVIGATE.FORWARD);
				RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent(2);
			}
			
			AndroidBackButtonEvent(previousScreen);
		}
		
	}
	
	/// <summary>
	/// A locked level shows the video button only when ads are enabled and a campaign is available,
	/// and shows nothing otherwise; an unlocked level's SELECT records idx as level and switches
	/// menuWindowIndex.
	/// </summary>
	void TimeTrialLevelSelection(int _idx)
	{
		if(!timeTrialLevelUnlocking[_idx])
		{
			if(socialManager.unityAdsapplifier && unityAdsTest.GetisCampaignAvailable())
			{
				if(GUILayout.Button("WATCH VIDEO TO UNLOCK"))
				{
					audio.PlayOneShot(click);
					// The bool cast uses UnityEngine.Object's conversion, which is false for a
					// null or destroyed reference.
					if((bool)unityAdsTest)
					{
						unityAdsTest.EnableMontizationScreen(_idx,"Level");
					}
				}
				if((bool)unityAdsTest)
				{
					if(unityAdsTest.UnityAdsVideoCompleted(_idx,"Level"))
					{
						timeTrialLevelUnlocking[_idx] = true;
					}
					else
					{
						timeTrialLevelUnlocking[_idx] = false;
					}
				}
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
	/// Rebuilds the unlock chain first, then returns true only for an in-range level whose bLocked
	/// is false.
	/// </summary>
	bool GetLevelWonStatus(int levelIndex)
	{
		UpdateLevelWonStatus();
		
		if(levelIndex < CWConstants.levelNames.Length)
		{
			LevelLock _isLevelreached = CWConstants.isLevelWon[levelIndex];
			if(_isLevelreached.bLocked == false)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Ascending order lets one pass carry unlocking forward: if levels 0 and 1 are both won,
	/// levels 1 and 2 end up unlocked.
	/// </summary>
	void UpdateLevelWonStatus()
	{
		for(int i=0;i<CWConstants.levelNames.Length-1;i++)
		{
			LevelLock _isLevelreached = CWConstants.isLevelWon[i];
			LevelLock _nextLevelUnlock = CWConstants.isLevelWon[i+1];
			
			if(_isLevelreached.bWon)
			{
				
				if(_nextLevelUnlock.bWon == false)
				{
					_nextLevelUnlock.bLocked = false;
					_nextLevelUnlock.bWon = false;
					if(i+1 <=CWConstants.levelNames.Length)
					{
						// Writes the changed entry back into CWConstants.isLevelWon so the new
						// lock state is kept.
						CWConstants.isLevelWon[i+1] = _nextLevelUnlock;
					}
					
				}
			}
			
		}
	}
	/// <summary>
	/// The lock state comes from Menu_Objects_Manager.GetUnLock for the current idx, not from the
	/// _dIdx argument.
	/// </summary>
	void CheckChariotLockStatus(int _dIdx)
	{
		if(RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetUnLock(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS,idx))
		{
			if(GUILayout.Button("SELECT"))
			{
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("chariot",idx);
				idx = 0;
				RootObjectFor3D.GetComponent<Menu_Objects_Manager>().DisableComponent();
				NavigateMenuScreen(NAVIGATE.FORWARD);
			}
			AndroidBackButtonEvent(previousScreen);
		}
		else
		{
			// Shown for a locked chariot in place of SELECT; pressing it has no effect.
			if(GUILayout.Button("TO UNLOCK WIN RACE"))
			{
				
			}
			AndroidBackButtonEvent(previousScreen);
		}
	}
	
	/// <summary>
	/// Same as the chariot check but stores the choice under "horse" and asks about the HORSES item
	/// type.
	/// </summary>
	void CheckHorseLockStatus(int _dIdx)
	{
		if(RootObjectFor3D.GetComponent<Menu_Objects_Manager>().GetUnLock(Menu_Objects_Manager.OBJECTTYPE.HORSES,idx))
		{
			if(GUILayout.Button("SELECT"))
			{
				audio.PlayOneShot(click);
				PlayerPrefs.SetInt("horse",idx);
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
	/// Called several times per GUI pass, but only the first call after each 0.1 second gap checks
	/// the key, because the time check resets resetTime.
	/// </summary>
	void AndroidBackButtonEvent(int _val)
	{
		if (Time.time - resetTime > 0.1f) 
		{
			resetTime = Time.time;
			
			if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
			{
				// The value 1000 means quit: the application quits and ExitMenu is set to 1.
				if(_val == 1000)
				{
					Debug.Log("preesed val ="+_val);

					Application.Quit();
					PlayerPrefs.SetInt("ExitMenu",1);
				}
				else 
				{
					menuWindowIndex = _val;
				}
			}
		}
	}
	
	
	/// <summary>
	/// Saves the scene number so Start can preselect the following level on return. It then goes
	/// through LOADING_SCREEN instead of loading the target scene directly.
	/// </summary>
	public void LoadNextLevel(int _sceneIndex)
	{
		PlayerPrefs.SetInt("NEXTLOADINGLEVELNAME",_sceneIndex);
		// Setting currentLevel past MAIN_MENU makes Start take its preselect branch when this menu
		// loads again.
		CWConstants.currentLevel = (CWConstants.SCENE_ENUM)_sceneIndex;
		PhotonNetwork.LoadLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);
	}
	
	
	/// <summary>
	/// Both branches send the same message; level is turned into a scene index by adding
	/// HELVETIA_DAY, so level 2 becomes HELVETIA_DAY + 2.
	/// </summary>
	void StartChampionShip()
	{
		audio.PlayOneShot(click);
		
		if(level==0)
		{
			GameObject.FindWithTag("LevelLoader").SendMessage("ShowStoryBoardWithLevelID",level+(int)CWConstants.SCENE_ENUM.HELVETIA_DAY);//+3 for the menuOffset
		}
		else 
		{
			Debug.Log("level 0 not called");
			GameObject.FindWithTag("LevelLoader").SendMessage("ShowStoryBoardWithLevelID",level+(int)CWConstants.SCENE_ENUM.HELVETIA_DAY);//+3 for the menuOffset
		}
	}
	
	/// <summary>
	/// Indexes from Application.levelCount - 2 upward fall back to the first championship scene,
	/// HELVETIA_DAY.
	/// </summary>
	public int GetNextLevel(int _level)
	{
		if(_level < (Application.levelCount-2))
		{
			return _level;
		}
		else
		{
			return (int)CWConstants.SCENE_ENUM.HELVETIA_DAY;
		}
	}
}
