/*
 * Drives the result window shown after a championship race. UpdatePlayerResult receives the
 * player's finishing position, where 0 means a win. It records a win or loss, saves level progress
 * and a running score in PlayerPrefs, picks result music, submits scores and achievements, and
 * sets idx. OnGUI then draws a window on every GUI pass, and DoMenuWindow fills it with the screen
 * idx selects. NEXT buttons move idx from screen to screen, while other buttons leave by loading a
 * scene. State is shared through idx, isPlayerFirst, isChampion, the static CWConstants and
 * LevelInfo.instance, and the AfterRaceGUI held in baseGUI; nothing is drawn until baseGUI is
 * assigned by Start or UpdatePlayerResult.
 */
using System;
using UnityEngine;

public class AfterRaceChampionshipGUI : MonoBehaviour
{
	/// <summary>
	/// Reassigned in Start, so it refers to the instance that started most recently.
	/// </summary>
	public static AfterRaceChampionshipGUI _instance;
	
	private bool bAchievement;
	
	private bool isChampion;
	
	private string resultString = string.Empty;
	
	/// <summary>
	/// Chooses the screen in DoMenuWindow: 0 leaderboard, 1 achievements, 2 video upload, 3 chariot
	/// unlock, 4 horse unlock, 5 storyboard jump, 6 loss, 7 championship complete.
	/// </summary>
	public int idx;
	
	public int level;
	
	private AudioClip click;
	
	public bool isPlayerFirst;
	
	public AfterRaceGUI baseGUI;
	
	/// <summary>
	/// Prefixes the Facebook post text in ShowAchievements; CheckTropiesUnlock replaces it.
	/// </summary>
	private string achivementTitle = "Chariot Wars";
	
	/// <summary>
	/// "NO" marks that no trophy title applies; it is reset to this on a loss and when a trophy id
	/// has no title entry.
	/// </summary>
	private string tropiesTitleName = "NO";
	
	private string currentTrophy = string.Empty;
	
	private bool isChariotUnlock;
	
	private bool isHorseUnlock;
	
	private void Awake()
	{
		print("cont..");
		
		// Records the current scene index under "continue" on wake, before Start runs and before
		// any result is known.
		PlayerPrefs.SetInt("continue", Application.loadedLevel);
		
	}
	
	private void Start()
	{
		_instance = this;
		
		AudioSource _audio = GetComponent<AudioSource>();
		// Looping is off here; UpdatePlayerResult later turns looping on for the same AudioSource.
		_audio.loop = false;
		
		baseGUI = gameObject.transform.root.GetComponent<AfterRaceGUI>();
		click = baseGUI.click;
		
		// If isPlayerFirst is already true when Start runs, screen 3 is chosen, or screen 7 with
		// an immediate storyboard load on EGYPT_NIGHT; the next level is then unlocked and the win
		// music plays.
		if(isPlayerFirst)
		{
			if(CWConstants.currentLevel != CWConstants.SCENE_ENUM.EGYPT_NIGHT )
			{
				idx = 3; 
			}
			
			// Even after the storyboard load is requested, the unlock and music lines below still
			// run in this call.
			if( CWConstants.currentLevel == CWConstants.SCENE_ENUM.EGYPT_NIGHT)
			{
				idx = 7;
				
				Debug.Log("Start idx = 7");
			 	
				LevelInfo.instance.selectedLevelidx = 11;
				
				Application.LoadLevel((int)CWConstants.SCENE_ENUM.STORYBOARD);
			}
			
			LevelInfo.instance.UnlockNextLevel();
			_audio.clip = baseGUI.RaceResultMusic[0];
			// GetMusicPreference returns true when music is off, so the negation means "play".
			if(!GetMusicPreference()) _audio.Play();
		}
		else
		{
			_audio.clip = baseGUI.RaceResultMusic[1];
			if(!GetMusicPreference()) _audio.Play();
		}
	}
	
	private void OnGUI()
	{
		if(baseGUI)
		{
			baseGUI.customGUISettings();
			
			// The window id and rectangle belong to baseGUI; storing the returned rectangle back
			// keeps the window's position between GUI passes.
			baseGUI.menuBox = GUI.Window(baseGUI.menuWindowIndex,baseGUI.menuBox, DoMenuWindow,string.Empty);
			
		}
	}
	
	
	private void DoMenuWindow (int id)
	{
		GUILayout.BeginVertical();
		
		// An idx outside 0 to 7 matches no case and leaves the vertical group empty.
		switch (idx)
		{
		case 0:
			
			ShowOmPlayScreen();
			
			break;
			
		case 1:
			
			ShowAchievements();
		
			break;
			
		case 2:
			
			ShowKamcord();
			
			break;
			
		case 3:
			
			ShowUnlockContent("CONGRATULATIONS! \n YOU WON! \n YOU HAVE UNLOCKED A NEW CHARIOT. \n SELECT NEW CHARIOT TO USE IN FUTURE RACES");
			
			break;
			
		case 4:
			
			ShowUnlockContent("CONGRATULATIONS! \n YOU WON! \n YOU HAVE UNLOCKED A FASTER HORSE.\n SELECT FASTER HORSE TO USE IN FUTURE RACES");
			
			break;
			
		case 5:
			
			ShowChampionshipStoryBoard();
			
			break;
			
		case 6:
			
			LoseScreen();
			
			break;
			
		case 7:
			
			CompleteRaceChampionship();
			
			break;			
			
		}
		
		GUILayout.EndVertical();
	}
	
	
	/// <summary>
	/// Does nothing without an object tagged "MenuItem". Otherwise it stores both unlock flags for
	/// the selected level, then sets idx to 7 (and loads the storyboard) on EGYPT_NIGHT and to 3 on
	/// any other level, whatever the flags hold.
	/// </summary>
	private void CheckMenuItemsUnlocked()
	{
		if(GameObject.FindWithTag("MenuItem"))
		{
			isChariotUnlock = GameObject.FindWithTag("MenuItem").GetComponent<Menu_Objects_Manager>().CheckChariotIsUnLocked(LevelInfo.instance.selectedLevelidx.ToString());
			isHorseUnlock = GameObject.FindWithTag("MenuItem").GetComponent<Menu_Objects_Manager>().CheckHorseIsUnLocked(LevelInfo.instance.selectedLevelidx.ToString());
			
			Debug.Log("current Level = " + CWConstants.currentLevel.ToString() +" isChariotUnlock =" + isChariotUnlock );
			
			
			if(isChariotUnlock)
			{
				idx = 3; 
			}
			
			if( CWConstants.currentLevel == CWConstants.SCENE_ENUM.EGYPT_NIGHT)
			{
				idx = 7;
	 	
				LevelInfo.instance.selectedLevelidx = 11;
				
				Application.LoadLevel((int)CWConstants.SCENE_ENUM.STORYBOARD);
			}
			else
			{
				idx = 3;
			}
		}
		
	}
	
	/// <summary>
	/// Stops the race background music on the "_RaceManager" object first; playerPostion 0 is
	/// treated as a win and every other value as a loss.
	/// </summary>
	public void UpdatePlayerResult(int playerPostion)
	{
		GameObject.FindWithTag("_RaceManager").GetComponent<GamePlayAudioController>().StopBackgroundMusic();
		
		if(playerPostion == 0)
		{
			resultString = "YOU WON";
			
			baseGUI = AfterRaceGUI._instance;
			
			if(baseGUI)
			{
				baseGUI.audio.clip = baseGUI.RaceResultMusic[0];
			}
			
			isPlayerFirst = true;
			
			// Must run before CheckChampionshipComplete, because it marks the current level won in
			// CWConstants.isLevelWon, which that check scans; the race just won would not count
			// otherwise.
			UnlockNextLevel();
			
			CheckMenuItemsUnlocked();
			
			ShowGooglePlusAchievement();
			
			// When the championship is complete, the win clip chosen above is replaced by the
			// third result clip.
			if(CheckChampionshipComplete())
			{
				if(baseGUI)
				{
					baseGUI.audio.clip = baseGUI.RaceResultMusic[2];
				}
			}
		}
		else
		{
			tropiesTitleName = "NO";
			
			resultString = "YOU LOST";
			
			// Screen 6 is LoseScreen.
			idx = 6;
			
			if(baseGUI)
			{
				baseGUI.audio.clip = baseGUI.RaceResultMusic[1];
			}
			
			isPlayerFirst = false;
		}
		
		// Example: with IS_MUSIC_OFF missing or set to 1, the component's audio is stopped; any
		// other stored value plays it looping at full volume.
		if(!GetMusicPreference())
		{
			audio.Play();
			audio.loop = true;
			audio.volume =1;
		}
		else
		{
			audio.Stop();
		}
		
		// Re-read from the static instance so the score below comes from the current AfterRaceGUI
		// on the loss path too, where baseGUI is not refreshed above.
		baseGUI = AfterRaceGUI._instance;
		
		try
		{
			// The score is added before the trophy calls read the total; any exception in these
			// three calls is caught and dropped, so the play call below still runs.
			UpdatePlayerPref(baseGUI.playerScore);
			
			CheckTropiesUnlock();
			
			ShowGooglePlusTropies();
		}
		catch
		{
		}
		
		if(!GetMusicPreference()) baseGUI.audio.Play();
	}
	
	/// <summary>
	/// A missing key counts as music off; only a stored value other than 1 turns music on.
	/// </summary>
	private bool GetMusicPreference()
	{
		if(PlayerPrefs.HasKey("IS_MUSIC_OFF"))
		{
			if(PlayerPrefs.GetInt("IS_MUSIC_OFF") == 1)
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
	/// Shared by screens 3 and 4, which differ only in the message.
	/// </summary>
	private void ShowUnlockContent(string msg)
	{
		GUILayout.Label("Result");
		
		GUILayout.Label(string.Empty,"Divider");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label(msg,"AfterRaceRewardText");
		
		GUILayout.FlexibleSpace();	
		
		// Every MAIN MENU button sets the GUI game type and resets the global time scale, which
		// persists across scene loads. It then stores MAIN_MENU as the selected level and loads
		// LOADING_SCREEN rather than the menu itself.
		if(GUILayout.Button("MAIN MENU","TryLevelAgain"))
		{
			LevelInfo.instance.type = GameType.gui;
			
			Time.timeScale = 1;
			
			audio.PlayOneShot(click);
			
			LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.MAIN_MENU;
			
			Application.LoadLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);
		}
		
		GUILayout.FlexibleSpace();
		
		if(GUILayout.Button("NEXT","next"))
		{
			audio.PlayOneShot(click);
			
			// Walks from 3 to 4, and from 4 (or any other idx) to 0.
			idx = idx == 3? idx+1:0;
		}
		
		GUILayout.Label(string.Empty,"Divider");
	}
	
	private void LoseScreen()
	{
		Debug.Log("Lock Screen");
		
		GUILayout.Label("Result");
		
		GUILayout.Label(string.Empty,"Divider");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("YOU LOST");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("Practice in Time Trial");
		
		// Goes through TryAgain, which may show the monetization screen instead of reloading.
		if(GUILayout.Button("PLAY LEVEL AGAIN","TryLevelAgain"))
		{
			TryAgain();
		}
		
		GUILayout.FlexibleSpace();
		
		GUILayout.FlexibleSpace();
		
		if(GUILayout.Button("MAIN MENU","TryLevelAgain"))
		{
			LevelInfo.instance.type = GameType.gui;
			
			Time.timeScale = 1;
			
			audio.PlayOneShot(click);
			
			LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.MAIN_MENU;
			
			Application.LoadLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);
		}
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label(string.Empty,"Divider");
	}
	
	private void CompleteRaceChampionship()
	{
		GUILayout.Label("Result");
		
		GUILayout.Label(string.Empty,"Divider");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("CONGRATULATIONS!");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("YOU HAVE WON THE CHARIOT WARS CHAMPIONSHIP");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("PLAY GAME ONLINE AGAINST FRIENDS");
		
		GUILayout.FlexibleSpace();
		
		if(GUILayout.Button("NEXT","next"))
		{
			Debug.Log("NEXT CompleteRaceChampionship ");
			
			audio.PlayOneShot(click);
			
			// Same level index and storyboard load as the automatic jumps in Start and
			// CheckMenuItemsUnlocked.
			LevelInfo.instance.selectedLevelidx = 11;
				
			Application.LoadLevel((int)CWConstants.SCENE_ENUM.STORYBOARD);
		}
		
		GUILayout.FlexibleSpace();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label(string.Empty,"Divider");
	}
	
	private void ShowOmPlayScreen()
	{
		GUILayout.Label("Result");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label(string.Empty,"Divider");
		
		GUILayout.FlexibleSpace();
		
		if(GUILayout.Button(string.Empty,"Achievementfacebook"))
		{
			audio.PlayOneShot(click);
		}
		
		GUILayout.FlexibleSpace();
		GUILayout.FlexibleSpace();
		
		// Pressing this resubmits the running score through ShowGooglePlusAchievement.
		if(GUILayout.Button(string.Empty,"Achievementgoogle"))
		{
			audio.PlayOneShot(click);
			
			ShowGooglePlusAchievement();
		}
		
		GUILayout.FlexibleSpace();
		
		if(GUILayout.Button("GLOBAL LEADERBOARD","TryLevelAgain"))
		{
			Debug.Log("achivementTitle =" + achivementTitle);
			
			audio.PlayOneShot(click);
		}
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("Upload your score \n Compare your performance against other players from \n around the world","PlainTextForWarning");
		
		GUILayout.FlexibleSpace();
		
		if(GUILayout.Button("MAIN MENU","TryLevelAgain"))
		{
			LevelInfo.instance.type = GameType.gui;
			
			Time.timeScale = 1;
			
			audio.PlayOneShot(click);
			
			LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.MAIN_MENU;
			
			Application.LoadLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);
		}
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label(string.Empty,"Divider");
		
		if(GUILayout.Button("NEXT","next"))
		{
			audio.PlayOneShot(click);
			
			idx = 1;
		}
		
		GUILayout.Label(string.Empty,"Divider");
		
		GUILayout.FlexibleSpace();
	}
	
	/// <summary>
	/// Disables InAppPurchaseGUI on the main-menu instance and resets the time scale.
	/// </summary>
	public void ShowMenuItemSelection()
	{
		
		Logmanager.AddToLog("ShowMenuItemSelection");
		
		MainMneu_GUI2._instance.gameObject.GetComponent<InAppPurchaseGUI>().enabled = false;
		
		Time.timeScale = 1;
		
		audio.PlayOneShot(click);
		
	}
	
	/// <summary>
	/// Adds 1 to the stored level index and lets baseGUI map that to the next level. The result is
	/// published to CWConstants.nextLevel before baseGUI loads it.
	/// </summary>
	public void CountineCham()
	{
		Logmanager.AddToLog("CountineCham");
		
		int continueLevel = PlayerPrefs.GetInt("NEXTLOADINGLEVELNAME");
		
		continueLevel = baseGUI.GetNextLevel(continueLevel + 1);
		
		Everyplay.StopRecording();
		
		CWConstants.nextLevel = (CWConstants.SCENE_ENUM)continueLevel;
		
		baseGUI.LoadNextLevel(continueLevel);
	}
	
	private void ShowKamcord()
	{
		GUILayout.Label("Result");
		
		GUILayout.Label(string.Empty,"Divider");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("UPLOAD RACE VIDEO");
		
		GUILayout.FlexibleSpace();

		// The logo button is shown only when socialManager.omPlay is set.
		if(socialManager.omPlay)
		{
			if(GUILayout.Button(string.Empty,"KamcordLogo"))
			{
				audio.PlayOneShot(click);
			}
		}	
		
		GUILayout.FlexibleSpace();
		
		GUILayout.FlexibleSpace();
		
		if(GUILayout.Button(string.Empty,"applifierlogo"))
		{
			Everyplay.ShowSharingModal();
			
			audio.PlayOneShot(click);
		}
		
		GUILayout.FlexibleSpace();
		
		// Only winners who are not yet champions get this button.
		if(!isChampion)
		{
			if(isPlayerFirst)
			{
				if(GUILayout.Button("CONTINUE CHAMPIONSHIP","TryLevelAgain"))
				{
					// On any level but EGYPT_NIGHT this advances the selected level by one and
					// disables this component so OnGUI stops drawing. It then hands over to the
					// monetization screen instead of loading a scene.
					if(CWConstants.currentLevel != CWConstants.SCENE_ENUM.EGYPT_NIGHT)
					{
						LevelInfo.instance.selectedLevelidx++;
						
						Time.timeScale = 1;
						
						audio.PlayOneShot(click);
						
						enabled = false;
						
						InAppPurchaseGUI._instance.EnableMontizationScreen();
					}

					if( CWConstants.currentLevel == CWConstants.SCENE_ENUM.EGYPT_NIGHT)
					{
						LevelInfo.instance.selectedLevelidx = 11;
				
						Application.LoadLevel((int)CWConstants.SCENE_ENUM.STORYBOARD);
					}
				}
				
				GUILayout.FlexibleSpace();
			}
		}
		
		if(!isChampion)
		{	
			if(GUILayout.Button("PLAY LEVEL AGAIN","TryLevelAgain"))
			{
				TryAgainAfterWin();
			}
			
			GUILayout.FlexibleSpace();
			
			if(GUILayout.Button("MAIN MENU","TryLevelAgain"))
			{
				LevelInfo.instance.type = GameType.gui;
				
				Time.timeScale = 1;
				
				audio.PlayOneShot(click);
				
				LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.MAIN_MENU;
				
				Application.LoadLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);
			}
			
			GUILayout.FlexibleSpace();
		}
		
		
		// Champions see only NEXT, which moves to screen 5 and from there to the storyboard.
		if(isChampion)
		{
			if(GUILayout.Button("NEXT","next"))
			{
				audio.PlayOneShot(click);
					
				idx = 5;
			}
		}
		
		GUILayout.Label(string.Empty,"Divider");
	}
	
	public void loadmainmenu()
	{
		// Sets the selected level index only; no scene is loaded here.
		LevelInfo.instance.selectedLevelidx = 12;
	}
	
	public void TryAgain()
	{
		// When neither singlePlayer nor fullgame is set, the retry goes through the monetization
		// screen with the ad flag set. Otherwise the level is reloaded directly.
		if(!LevelInfo.instance.singlePlayer && !LevelInfo.instance.fullgame)
		{
			enabled = false;
			
			audio.PlayOneShot(click);
			
			Time.timeScale = 1;
			
			InAppPurchaseGUI._instance.EnableMontizationScreen();
			
			UnityAds.loadlevelaftervideo = true;
		}
		else
		{
			TryAgainAfterWin();
		}
	}
	
	public void TryAgainAfterWin()
	{
		// Disabling the component stops OnGUI; the loading scene is loaded by name here, unlike
		// the index-based loads elsewhere.
		enabled = false;
			
		audio.PlayOneShot(click);
		
		Time.timeScale = 1;
		
		Application.LoadLevel("LOADING_SCREEN");
	}
	
	private void ShowAchievements()
	{
		GUILayout.Label("ACHIEVEMENTS");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label(string.Empty,"Divider");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("UPLOAD ACHIEVEMENTS & TROPHIES");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("Brag about your achievements to your friends","PlainTextForWarning");
		
		GUILayout.FlexibleSpace();
		
		if(GUILayout.Button(string.Empty,"Achievementfacebook"))
		{
			Debug.Log("achivementTitle =" + achivementTitle);
			
			audio.PlayOneShot(click);
			
			// Posts achivementTitle, " Scored ", the race score from baseGUI and " points" as one
			// string.
			GameObject.FindWithTag("SocialManager").GetComponent<socialManager>().Facebookwallpost(achivementTitle + " Scored " + baseGUI.playerScore + " points");
		}
		
		GUILayout.FlexibleSpace();
		GUILayout.FlexibleSpace();
		
		// The button is drawn only when socialManager.googlePlus is set.
		if(socialManager.googlePlus)
		{
			GUILayout.FlexibleSpace();
		
			if(GUILayout.Button(string.Empty,"Achievementgoogle"))
			{
				audio.PlayOneShot(click);
				
				ShowGooglePlusAchievement();
				
				PlayGameServicesManager.GPShowAchievements();
			}
		}
		
		if(GUILayout.Button("MAIN MENU","TryLevelAgain"))
		{
			LevelInfo.instance.type = GameType.gui;
			
			Time.timeScale = 1;
			
			audio.PlayOneShot(click);
			
			LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.MAIN_MENU;
			
			Application.LoadLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);
		}
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label(string.Empty,"Divider");
		
		if(GUILayout.Button("NEXT","next"))
		{
			audio.PlayOneShot(click);
			
			idx = 2;
		}
		
		GUILayout.Label(string.Empty,"Divider");
		
		GUILayout.FlexibleSpace();
	}
	
	/// <summary>
	/// Looks up the running total exactly as a key. Example: if the total is a key whose id has a
	/// title, both titles take it. If the id has no title, tropiesTitleName becomes "NO" and
	/// achivementTitle keeps its old value. A total that is not a key sets the title to "CHARIOT
	/// WARS  " plus the level name and leaves tropiesTitleName unchanged.
	/// </summary>
	private void CheckTropiesUnlock()
	{
		int Score = GetUpdatedScore();
		
		if(CWConstants.heyzapTropiesId.ContainsKey(Score))
		{
			string heyzapId = CWConstants.heyzapTropiesId[Score];
			
			if(CWConstants.heyzapAchievmentId.ContainsKey(heyzapId))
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
			achivementTitle = "CHARIOT WARS  " + CWConstants.currentLevel.ToString();
		}
	}
	
	private void ShowHeyzapAchievement()
	{

	}
	
	/// <summary>
	/// Submits the running total to the leaderboard, unlocks the level achievement only for a
	/// winner, then opens the achievements view. Every call resubmits, so each button press sends
	/// the score again.
	/// </summary>
	private void ShowGooglePlusAchievement()
	{
		if(socialManager.googlePlus)
		{
			Debug.Log("Show Googleplys");
			
			PlayGameServicesManager.GPSubmitScore(CWConstants.googlePlusLeaderBoard,GetUpdatedScore());
		
			if(isPlayerFirst)
			{
				UploadGooglePlusAchievements();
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
	/// Reached only after UpdatePlayerPref has added the race score, so the submitted total
	/// includes this race.
	/// </summary>
	private void ShowGooglePlusTropies()
	{
		if(socialManager.googlePlus)
		{
			PlayGameServicesManager.GPSubmitScore(CWConstants.googlePlusLeaderBoard,GetUpdatedScore());
		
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
	
	private void UploadGooglePlusAchievements()
	{
		if(socialManager.googlePlus)
		{
			Debug.Log("UploadGooglePlusAchievements");
			
			// -100 stays in place when no level name matches, and then nothing is unlocked.
			int index = -100;
			
			for(int i=0;i<CWConstants.levelNames.Length;i++)
			{
				if(CWConstants.levelNames[i] == CWConstants.currentLevel.ToString())
				{
					index = i;	
					
					break;
				}
			}
			
			if(index >= 0)
			{
				// levelNames and googlePlusAchievementId are matched by position.
				PlayGameServicesManager.GPUnlockAchievements(CWConstants.googlePlusAchievementId[index]);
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
	/// Unlocks only when the exact total is a key and its id is longer than two characters;
	/// exceptions are logged, not rethrown.
	/// </summary>
	private void UploadGooglePlusTropies()
	{
		if(socialManager.googlePlus)
		{
			
			try
			{
				int Score = GetUpdatedScore();
				
				if(CWConstants.googlePlusTropiesId.ContainsKey(Score))
				{
					string googlePlusId = CWConstants.googlePlusTropiesId[Score];
					
					if(googlePlusId.Length > 2)
					{
						PlayGameServicesManager.GPUnlockAchievements(googlePlusId);
					}
				}
				else
				{
					Debug.Log(" no match found in dictionary");
				}
			}
			catch(Exception e)
			{
				Debug.Log(e);
			}
		}
	}
	
	private void UploadPlayPhoneTropies()
	{

	}
	
	private void UnlockNextLevel()
	{
		try
		{
			// Skipped when the stored game mode is "TIMETRIAL". Otherwise only the first level
			// whose name matches the current level is handled.
			if(PlayerPrefs.GetString(CWConstants.gameMode) != "TIMETRIAL")
			{ 
				for(int i=0;i<CWConstants.levelNames.Length;i++)
				{
					if(CWConstants.levelNames[i] == CWConstants.currentLevel.ToString())
					{
						// Saves the win flag for the level under its name plus "ISWON".
						PlayerPrefs.SetInt(CWConstants.levelNames[i] + "ISWON",1);
					
						PlayerPrefs.Save();
					
						// The entry is copied out, updated and assigned back to its slot, so the
						// change reaches the array whether LevelLock is a class or a struct.
						LevelLock level = CWConstants.isLevelWon[i];
					
						level.bWon = true;
					
						level.bLocked = false;
					
						CWConstants.isLevelWon[i] = level;
					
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
	/// Example: a stored 1200 plus _val 300 saves 1500; a missing key starts from 0.
	/// </summary>
	private void UpdatePlayerPref(int _val)
	{
		if(!PlayerPrefs.HasKey("PLAYERSCORE"))
		{
			PlayerPrefs.SetInt("PLAYERSCORE", 0);
		}
		
		int playerPoints = PlayerPrefs.GetInt("PLAYERSCORE");
		
		playerPoints += _val;
		
		PlayerPrefs.SetInt("PLAYERSCORE",playerPoints);
		
		PlayerPrefs.Save();
	}
	
	private int GetUpdatedScore()
	{
		// Returns 0 when nothing has been saved yet.
		return PlayerPrefs.GetInt("PLAYERSCORE");
	}
	
	/// <summary>
	/// Scans levels in order and stops with isWon false at the first entry not won. On EGYPT_NIGHT
	/// each won entry seen sets idx to 7, even when a later level is unwon.
	/// </summary>
	private bool CheckChampionshipComplete()
	{
		bool isWon = true;
		
		try
		{
			for(int i=0;i<CWConstants.levelNames.Length;i++)
			{
				LevelLock lock_status = CWConstants.isLevelWon[i];
				
				if(lock_status.bWon)
				{
					Debug.Log("level won true = " + CWConstants.currentLevel.ToString());
					
					if( CWConstants.currentLevel == CWConstants.SCENE_ENUM.EGYPT_NIGHT)
					{
						idx = 7;
						
						Debug.Log("bool CheckChampionshipComplete ");
					}
				}
				else
				{
					isWon = false;
					break;
				}
			}
		
			// A full set of wins makes the player champion only on EGYPT_NIGHT.
			if(isWon)
			{
				if( CWConstants.currentLevel == CWConstants.SCENE_ENUM.EGYPT_NIGHT)
				{
					resultString = "CONGRATULATIONS! \n YOU HAVE WON THE CHARIOT WARS CHAMPIONSHIP \n PLAY GAME ONLINE AGAINST FRIENDS ";
				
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
		
		// Returns the field, so when not all levels are won, or after a caught exception, the
		// earlier value is returned.
		return isChampion;
	}
	
	private void ShowChampionshipStoryBoard()
	{
		// Screen 5 acts only for a champion; it clears the local flag, so the jump happens once.
		if(isChampion)
		{
			CWConstants.isChampion = true;
			isChampion = false;
					
			// Stores MAIN_MENU under the key CountineCham reads.
			PlayerPrefs.SetInt("NEXTLOADINGLEVELNAME",(int)CWConstants.SCENE_ENUM.MAIN_MENU);
			Application.LoadLevel((int)CWConstants.SCENE_ENUM.STORYBOARD);
			PlayerPrefs.Save();
		}
	}

	public void ShowHeyzapInterstitialAd()
	{
		// Forwards to the socialManager on the object tagged "SocialManager".
		GameObject.FindWithTag("SocialManager").GetComponent<socialManager>().ShowHeyzapInterstitialAd();
	}

	private void ShowW3iBanner()
	{
		GameObject.FindWithTag("SocialManager").GetComponent<socialManager>().ShowW3iBanner();
	}
}
