using UnityEngine;

/// <summary>
/// The monetization screen, on the menu object beside MainMenu_GUI and MainMneu_GUI2. It opens
/// when a menu hands over to it; its buy buttons ask the store through InAppPurchaseHandler, and
/// BACK returns to the menu that opened it. After a race it also offers the rewarded video, after
/// which the flow goes on.
/// </summary>
public class InAppPurchaseGUI : MonoBehaviour
{
	public static InAppPurchaseGUI _instance;

	public GUISkin customSkin;
	public AudioClip click;

	private Rect menuBox = new Rect(0, 0, CWConstants.fixedWidth, CWConstants.fixedHeight);
	private MonoBehaviour returnTo;

	void Awake()
	{
		_instance = this;
	}

	void OnEnable()
	{
		// The menu that is still drawing hands over to this screen; BACK gives control back to it.
		returnTo = null;
		MainMneu_GUI2 menu2 = GetComponent<MainMneu_GUI2>();
		MainMenu_GUI menu = GetComponent<MainMenu_GUI>();
		if (menu2 && menu2.enabled)
		{
			returnTo = menu2;
			menu2.enabled = false;
		}
		else if (menu && menu.enabled)
		{
			returnTo = menu;
		}
	}

	/// <summary>
	/// The purchase gate. CONTINUE CHAMPIONSHIP comes here whether or not single player is bought:
	/// a bought game goes straight on to the next track.
	/// </summary>
	public void EnableMontizationScreen()
	{
		if (AfterRaceChampionshipGUI._instance && !InAppPurchaseHandler.GetSinglePlayerLockStatus())
		{
			AfterRaceChampionshipGUI._instance.CountineCham();
			return;
		}
		enabled = true;
	}

	/// <summary>
	/// Goes on to SELECT CHARIOT with the track that MainMneu_GUI2 shows.
	/// </summary>
	public void ShowChariotScreen()
	{
		enabled = false;
		LevelInfo.instance.selectedLevelidx = MainMneu_GUI2._instance.idx + (int)CWConstants.SCENE_ENUM.HELVETIA_DAY;
		MainMneu_GUI2._instance.enabled = true;
		MainMneu_GUI2._instance.ShowChaariot();
	}

	/// <summary>
	/// Plays the rewarded video, then goes on: to the loading screen when the video was asked for
	/// before a load (a retry), after a race to the track that CONTINUE CHAMPIONSHIP or TRY NEXT
	/// LEVEL chose, in the menu's time trial to the chariot screen. UnityAdsHelper's completion
	/// handles the rest.
	/// </summary>
	public void ShowVideo()
	{
		UnityAdsHelper._instance.ShowVideo();
		if (UnityAds.loadlevelaftervideo)
		{
			UnityAds.loadlevelaftervideo = false;
			enabled = false;
			Application.LoadLevel(CWConstants.loading);
		}
		else if (AfterRaceGUI._instance)
		{
			enabled = false;
			AfterRaceGUI._instance.LoadNextLevel(LevelInfo.instance.selectedLevelidx);
		}
		else if (PlayerPrefs.GetString(CWConstants.gameMode) == CWConstants.timeTrail)
		{
			ShowChariotScreen();
		}
	}

	void OnGUI()
	{
		GUI.skin = customSkin;
		GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / (float)CWConstants.fixedWidth, Screen.height / (float)CWConstants.fixedHeight, 1));
		menuBox = GUI.Window(20, menuBox, DoMonetizationWindow, string.Empty);
	}

	void DoMonetizationWindow(int id)
	{
		GUILayout.Label("UNLOCK THE GAME");
		GUILayout.Label(string.Empty, "Divider");
		GUILayout.FlexibleSpace();
		if (GUILayout.Button("BUY SINGLE PLAYER"))
		{
			Buy(GameCurrentlyPurchasing.single);
		}
		if (GUILayout.Button("BUY MULTIPLAYER"))
		{
			Buy(GameCurrentlyPurchasing.multiplayer);
		}
		if (GUILayout.Button("BUY FULL GAME"))
		{
			Buy(GameCurrentlyPurchasing.fullgame);
		}
		// The video goes on only from a race's results, where the flow after it has a place.
		if (AfterRaceGUI._instance && GUILayout.Button("WATCH VIDEO"))
		{
			PlayClick();
			ShowVideo();
		}
		GUILayout.FlexibleSpace();
		GUILayout.Label(string.Empty, "Divider");
		if (GUILayout.Button("BACK"))
		{
			PlayClick();
			Back();
		}
	}

	void Buy(GameCurrentlyPurchasing item)
	{
		PlayClick();
		InAppPurchaseHandler.Purchase(item);
	}

	void Back()
	{
		enabled = false;
		if (returnTo)
		{
			returnTo.enabled = true;
		}
		else
		{
			LevelInfo.instance.type = GameType.gui;
			LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.MAIN_MENU;
			Application.LoadLevel(CWConstants.loading);
		}
	}

	void PlayClick()
	{
		if (audio)
		{
			audio.PlayOneShot(click);
		}
	}
}
