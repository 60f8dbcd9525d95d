/*
 * Draws the results window shown after a multiplayer race and moves the player through its
 * screens. UpdatePlayerResult is the main entry point. It takes the finishing position, chooses
 * the first screen through idx, marks the level as won, adds the race score to the saved total,
 * and submits scores and achievements. Each frame OnGUI opens a window whose content DoMenuWindow
 * picks by idx, and buttons on each screen either change idx or leave the scene. Music clips, the
 * click sound and the window rectangle come from the AfterRaceGUI on the root object, which Start
 * looks up, and the saved IS_MUSIC_OFF flag decides whether music plays.
 */
using UnityEngine;
using System;
using System.Text;
 
 
 
 
 
 
 
 
 
 
 
 
public class AfterRacemultiGUI : MonoBehaviour {	
	
	/// <summary>
	/// Assigned in Start, so it refers to whichever instance started last.
	/// </summary>
	public static AfterRacemultiGUI _instance;
	string resultString = string.Empty;
	/// <summary>
	/// Prefix for the Facebook post text. CheckTropiesUnlock replaces it with either a trophy title
	/// or a title built from the current level.
	/// </summary>
	string achivementTitle = "Chariot Wars Multiplayer ";
	
	/// <summary>
	/// "NO" is the value meaning that no trophy title applies.
	/// </summary>
	string tropiesTitleName = "NO";
	
	string currentTrophy = string.Empty;
	
	bool bAchievement;
	bool isChampion;
	/// <summary>
	/// Screen selector read by DoMenuWindow: 0 win, 1 achievements, 2 video upload, 3 and 4 unlock
	/// messages, 5 championship storyboard, 6 lose. Any other value draws an empty window.
	/// </summary>
	public int idx;
	
	public int level;
	
	AudioClip click;
	
	public bool isPlayerFirst=false;

		
	
	public AfterRaceGUI baseGUI;
	
	
	/// <summary>
	/// Sets the time scale back to normal so time-based behaviour in this scene runs at full speed,
	/// whatever scale the race left behind.
	/// </summary>
	void Awake(){		
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Needs an AudioSource on this object and an AfterRaceGUI on the root. RaceResultMusic is
	/// indexed 0 for a win and 1 for a loss, and UpdatePlayerResult also uses 2 for a completed
	/// championship.
	/// </summary>
	void Start() {
		
		_instance= this;
		
		AudioSource audio = GetComponent<AudioSource>();
		
		audio.loop = false;
		
		
		baseGUI = gameObject.transform.root.GetComponent<AfterRaceGUI>();
		click = baseGUI.click;
		if(isPlayerFirst)
		{
			idx=0;
			// Unlock the next level
			LevelInfo.instance.UnlockNextLevel();
			audio.clip =  baseGUI.RaceResultMusic[0];
			// GetMusicPreference returns true when music must stay silent, so the negation plays
			// only when music is on.
			if(!GetMusicPreference()) audio.Play();
		}
		
		else
		{
		   audio.clip =  baseGUI.RaceResultMusic[1];
		    if(!GetMusicPreference()) audio.Play();
		}
		
	}
	
	
	void OnGUI()
	{	
		// Nothing is drawn until Start has found baseGUI.
		if (baseGUI){
			baseGUI.customGUISettings();
			// GUI.Window returns the rectangle, which may have been dragged, and it is stored back
			// so the window keeps its place from frame to frame.
			baseGUI.menuBox = GUI.Window(baseGUI.menuWindowIndex,baseGUI.menuBox,DoMenuWindow,string.Empty);
		}
	}
	
	// Make the contents of the menu window
	void DoMenuWindow(int id) {
		GUILayout.BeginVertical();
	
		switch (idx) {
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
			ShowUnlockContent("CONGRATULATIONS! \n YOU WON! ");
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
			
		}
		
		GUILayout.EndVertical();
	}
	
	
	bool isChariotUnlock;
	bool isHorseUnlock;
	/// <summary>
	/// Queries the object tagged MenuItem for the current level and moves to screen 3 only when the
	/// chariot is unlocked. The horse result is only stored in isHorseUnlock. If no such object
	/// exists, nothing changes.
	/// </summary>
	void CheckMenuItemsUnlocked()
	{
		if(GameObject.FindWithTag("MenuItem"))
		{	
			isChariotUnlock = GameObject.FindWithTag("MenuItem").GetComponent<Menu_Objects_Manager>().CheckChariotIsUnLocked(CWConstants.currentLevel.ToString());
			isHorseUnlock = GameObject.FindWithTag("MenuItem").GetComponent<Menu_Objects_Manager>().CheckHorseIsUnLocked(CWConstants.currentLevel.ToString());
			Debug.Log("current Level = "+CWConstants.currentLevel.ToString()+" isChariotUnlock ="+isChariotUnlock);
			if(isChariotUnlock)
			{
				idx=3;
			}
			
		}
	}
	
	
	
	/// <summary>
	/// A playerPostion of 0 counts as a win, and any other value, such as 1 or 3, goes to the lose
	/// screen at idx 6.
	/// </summary>
	public void UpdatePlayerResult(int playerPostion)
	{
		// Needs an object tagged _RaceManager that carries a GamePlayAudioController.
		GameObject.FindWithTag("_RaceManager").GetComponent<GamePlayAudioController>().StopBackgroundMusic();
		if(playerPostion == 0){
			resultString = "YOU WON";
			baseGUI = AfterRaceGUI._instance;
			if(baseGUI)
			{
				baseGUI.audio.clip = baseGUI.RaceResultMusic[0];
			}
			
			isPlayerFirst =true;
			
			idx=0;
			UnlockNextLevel();
			// Runs before UpdatePlayerPref further down, so the total submitted here does not yet
			// include this race's score. ShowGooglePlusTropies later submits the updated total.
			ShowGooglePlusAchievement();
			
			
			// A completed championship replaces the win clip with clip 2.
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
			tropiesTitleName ="NO";
			resultString = "YOU LOST";
			idx=6;
			
			if(baseGUI)
			{
				baseGUI.audio.clip = baseGUI.RaceResultMusic[1];
			}
			
			isPlayerFirst = false;
		}
		
		// Plays this component's own AudioSource looped at full volume when music is on, and
		// otherwise stops it.
		if(GetMusicPreference()==false)
		{
			audio.Play();
			audio.loop = true;
			audio.volume = 1;
		}else{
			audio.Stop();
		}
					
		baseGUI = AfterRaceGUI._instance;
		// Errors from the score update, trophy lookup or submission are swallowed so that the
		// music call after the block still runs.
		try
		{
		  	// The score is added before the trophy steps read it, so they see the new total. For
		  	// example, a saved 80 plus a playerScore of 40 gives a lookup keyed by 120.
		  	UpdatePlayerPref(baseGUI.playerScore);
			
			CheckTropiesUnlock();
			
			ShowGooglePlusTropies();
		}
		catch
		{}
		
		if(!GetMusicPreference()) baseGUI.audio.Play();
	}
	
	/// <summary>
	/// Returns true, meaning silent, when the key is missing or holds 1. Any other stored value
	/// returns false.
	/// </summary>
	bool GetMusicPreference()
	{
		if(PlayerPrefs.HasKey("IS_MUSIC_OFF"))
		{
			if(PlayerPrefs.GetInt("IS_MUSIC_OFF")==1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return true;
		}
	}
 
	/// <summary>
	/// Shared by screens 3 and 4, which differ only in msg.
	/// </summary>
	void ShowUnlockContent(string msg)
	{

		GUILayout.Label("Result");
		GUILayout.Label(string.Empty, "Divider");
		GUILayout.FlexibleSpace();
		
		GUILayout.Label(msg,"AfterRaceRewardText");	


		GUILayout.FlexibleSpace();
		if (GUILayout.Button("NEXT","next")) {
			audio.PlayOneShot(click);
			// NEXT steps from 3 to 4, and from 4 to 0, so the sequence is 3, 4, then the win
			// screen.
			idx = (idx == 3) ? idx + 1 : 0;
		}
		
		
		GUILayout.FlexibleSpace();
		GUILayout.Label(string.Empty, "Divider");
		
	}
	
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
		
		if (GUILayout.Button("MAIN MENU","TryLevelAgain")) {
				MonoBehaviour.print("after race multi");
			LevelInfo.instance.type = GameType.gui;
			Time.timeScale = 1;
			
			// Before disconnecting, incoming network messages are paused and the player's
			// networked objects are set to be cleaned up when they leave.
			PhotonNetwork.isMessageQueueRunning = false;
			PhotonNetwork.autoCleanUpPlayerObjects = true;
			
			PhotonNetwork.Disconnect();
			audio.PlayOneShot(click);
			// The loading scene is loaded by index, and the destination, the main menu, is left in
			// LevelInfo.instance.selectedLevelidx.
			LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.MAIN_MENU;
			Application.LoadLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);
		}
		GUILayout.FlexibleSpace();
		GUILayout.Label(string.Empty, "Divider");
	}
	
	/// <summary>
	/// Win screen for idx 0. NEXT moves to the achievements screen.
	/// </summary>
	void ShowOmPlayScreen()
	{
		GUILayout.Label("Result");
		GUILayout.FlexibleSpace();
		GUILayout.Label(string.Empty, "Divider");
		
		GUILayout.FlexibleSpace();
		GUILayout.FlexibleSpace();
		
		
			GUILayout.Label("YOU WON");
			 
		GUILayout.FlexibleSpace();
		GUILayout.FlexibleSpace();
		GUILayout.FlexibleSpace();
		GUILayout.Label(string.Empty, "Divider");
		
		if(GUILayout.Button("NEXT","next")){
			audio.PlayOneShot(click);

			idx = 1;
		}
		
		GUILayout.Label(string.Empty, "Divider");
		GUILayout.FlexibleSpace();
	}
	public void ShowMenuItemSelection()
	{
		
		Logmanager.AddToLog("ShowMenuItemSelection");
		MainMneu_GUI2._instance.gameObject.GetComponent<InAppPurchaseGUI>().enabled = false;
		
		Time.timeScale = 1;
		audio.PlayOneShot(click);
	}
	
	/// <summary>
	/// Reads the stored level index, asks baseGUI for the level after it and loads that. For
	/// example, a stored 4 calls GetNextLevel(5), and a missing key reads as 0 and calls
	/// GetNextLevel(1).
	/// </summary>
	public void CountineCham()
	{
		
		Logmanager.AddToLog("CountineCham");
		int result = PlayerPrefs.GetInt("NEXTLOADINGLEVELNAME");
		result = baseGUI.GetNextLevel(result+1);
		
		CWConstants.nextLevel = (CWConstants.SCENE_ENUM)result;
		baseGUI.LoadNextLevel(result);
		
		
	}
	
	
	

	/// <summary>
	/// Buttons depend on two flags. A winner who is not champion gets CONTINUE, anyone who is not
	/// champion gets PLAY AGAIN and MAIN MENU, and a champion gets only NEXT, which leads to screen
	/// 5.
	/// </summary>
	void ShowKamcord()
	{
		GUILayout.Label("Result");
		GUILayout.Label(string.Empty, "Divider");
		GUILayout.FlexibleSpace();

		
		GUILayout.Label("UPLOAD RACE VIDEO");
		GUILayout.FlexibleSpace();
		
		
	 	if(socialManager.omPlay){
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
			Debug.Log("Every play Show");
			Logmanager.AddToLog("Every play Everyplay");
			

		}
		
		GUILayout.FlexibleSpace();
		
		if(!isChampion && isPlayerFirst)
		{
			if(GUILayout.Button("CONTINUE CHAMPIONSHIP","TryLevelAgain")) {
				
				MonoBehaviour.print("continue championship button clicked");
				
				// Increments the level index, then disables this component so OnGUI stops drawing
				// while the monetization screen takes over.
				LevelInfo.instance.selectedLevelidx++;
				Time.timeScale = 1;
				audio.PlayOneShot(click);
				
				this.enabled = false;
				InAppPurchaseGUI._instance.EnableMontizationScreen();
				
			}
			GUILayout.FlexibleSpace();
		}
		
		if(!isChampion)
		{
			if(GUILayout.Button("PLAY LEVEL AGAIN","TryLevelAgain")){
		   
				TryAgainAfterWin();
			
			}
			
			GUILayout.FlexibleSpace();
			if(GUILayout.Button("MAIN MENU","TryLevelAgain")){
		  
				LevelInfo.instance.type = GameType.gui;
				Time.timeScale = 1;
				audio.PlayOneShot(click);
			
				LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.MAIN_MENU;
				Application.LoadLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);
			
			}
			GUILayout.FlexibleSpace();
		}
		
		if (isChampion && GUILayout.Button("NEXT","next")) {
			
			audio.PlayOneShot(click);
			
			idx=5;
		}
		
		GUILayout.Label(string.Empty, "Divider");
	
	}
	
	/// <summary>
	/// Single-player or full-game sessions reload at once. Otherwise the monetization screen is
	/// shown and UnityAds.loadlevelaftervideo is set.
	/// </summary>
	public void TryAgain()
	{
		if(LevelInfo.instance.singlePlayer || LevelInfo.instance.fullgame)
		{
			TryAgainAfterWin();
		}
		else
		{
			this.enabled =false;
			audio.PlayOneShot(click);
			Time.timeScale = 1;
			InAppPurchaseGUI._instance.EnableMontizationScreen();
			UnityAds.loadlevelaftervideo = true;
		}
	}
	public void TryAgainAfterWin()
	{
		this.enabled =false;
		audio.PlayOneShot(click);
		Time.timeScale = 1;
		// Loads the loading scene by name, while the other buttons load it by index.
		Application.LoadLevel("LOADING_SCREEN");
	}
	
	
	
	void ShowAchievements()
	{
		
		GUILayout.Label("ACHIEVEMENTS");
		GUILayout.FlexibleSpace();
		GUILayout.Label(string.Empty, "Divider");
		
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("UPLOAD ACHIEVEMENTS & TROPHIES");
		
		GUILayout.FlexibleSpace();
		GUILayout.Label("Brag about your achievements to your friends","PlainTextForWarning");
		
		GUILayout.FlexibleSpace();
		
		if(GUILayout.Button(string.Empty,"Achievementfacebook")){
			Debug.Log("achivementTitle ="+achivementTitle);
			audio.PlayOneShot(click);
			// Builds the post from the title and the score. For example, a playerScore of 120
			// gives the title followed by " Level Won  Scored 120 points".
			GameObject.FindWithTag("SocialManager").GetComponent<socialManager>().FacebookwallpostMultiplayer(achivementTitle+" Level Won  Scored "+baseGUI.playerScore+" points");
		}
		GUILayout.FlexibleSpace();
		GUILayout.FlexibleSpace();
		
	    
		if(socialManager.googlePlus){
			
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(string.Empty,"Achievementgoogle")){
				audio.PlayOneShot(click);
				// Submits the score and achievements again before opening the achievements list.
				ShowGooglePlusAchievement();
				
				PlayGameServicesManager.GPShowAchievements();
			}
		}
		
		
		
		if(GUILayout.Button("MAIN MENU","TryLevelAgain")) {
			MonoBehaviour.print("after race multi");
			LevelInfo.instance.type = GameType.gui;
			Time.timeScale = 1;
			
			PhotonNetwork.isMessageQueueRunning = false;
			PhotonNetwork.autoCleanUpPlayerObjects = true;
			
			PhotonNetwork.Disconnect();
			audio.PlayOneShot(click);
			LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.MAIN_MENU;
			Application.LoadLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);
		}
		GUILayout.FlexibleSpace();
		GUILayout.FlexibleSpace();
		
	
	
		
	}
	
	
	
	/// <summary>
	/// Matches only an exact total score against heyzapTropiesId, then maps the resulting id to a
	/// title. A score with no key gives a level-based title and leaves tropiesTitleName unchanged.
	/// </summary>
	void CheckTropiesUnlock()
	{
		int score = GetUpdatedScore();
		if(CWConstants.heyzapTropiesId.ContainsKey(score))
		{
			 string achievmentId = CWConstants.heyzapTropiesId[score] ;
					
			if(CWConstants.heyzapAchievmentId.ContainsKey(achievmentId))
			{
				achivementTitle = CWConstants.heyzapAchievmentId[achievmentId];
		      	tropiesTitleName = CWConstants.heyzapAchievmentId[achievmentId];
				
			}
			else
			{
				 tropiesTitleName ="NO";
			}
		}
		else
		{
			achivementTitle = "CHARIOT WARS MULTIPLAYER "+CWConstants.currentLevel.ToString() ;
		}
	}
	
	void ShowHeyzapAchievement()
	{
		
	}
	/// <summary>
	/// Does nothing unless socialManager.googlePlus is set. The per-level multiplayer achievement
	/// is attempted only on a win.
	/// </summary>
	void ShowGooglePlusAchievement()
	{
		if(socialManager.googlePlus){	
			PlayGameServicesManager.GPSubmitScore(CWConstants.googlePlusLeaderBoard,GetUpdatedScore());
			
			if(isPlayerFirst)
			{
				UploadMultiplayerGooglePlusAchievements();
			}
			
			PlayGameServicesManager.GPShowAchievements();
		}
	}
	void ShowPlayPhoneAchievement()
	{
		
	}
	
	void ShowHeyzapTropies()
	{
		
	}
	void ShowGooglePlusTropies()
	{
		if(socialManager.googlePlus){	
			PlayGameServicesManager.GPSubmitScore(CWConstants.googlePlusLeaderBoard,GetUpdatedScore());
			UploadGooglePlusTropies();
			PlayGameServicesManager.GPShowAchievements();
		}
	}
	void ShowPlayPhoneTropies()
	{
		
	}
	
	
	void UploadHeyzapAchievements()
	{
		
	}
	
	/// <summary>
	/// Finds the current level's position in levelNames, where -100 means not found, and uses that
	/// same position in googlePlusAchievementId, so the two arrays must line up.
	/// </summary>
	void UploadGooglePlusAchievements()
	{
		if(socialManager.googlePlus){
		
			Debug.Log("UploadGooglePlusAchievements");
			int currentLevelIndex=-100;
		    for(int i=0;i<CWConstants.levelNames.Length;i++)
			{
				if(CWConstants.levelNames[i] == CWConstants.currentLevel.ToString())
				{
					currentLevelIndex = i;
					break;
				}
			}
			if(currentLevelIndex >=0)
			{
				Debug.Log("currentLevelIndex = "+currentLevelIndex);
				PlayGameServicesManager.GPUnlockAchievements(CWConstants.googlePlusAchievementId[currentLevelIndex]);
			}
		}
	}
	
	/// <summary>
	/// Same lookup as UploadGooglePlusAchievements, but only when the saved game mode is
	/// "MULTIPLAYER", and it uses the multiplayer id array.
	/// </summary>
	void UploadMultiplayerGooglePlusAchievements()
	{
		if(socialManager.googlePlus)
		{
			Debug.Log("UploadGooglePlusAchievements");
			int currentLevelIndex=-100;
			
			if(PlayerPrefs.GetString(CWConstants.gameMode)=="MULTIPLAYER")
			{
				
				Debug.Log("Multiplayer Google Plus");
				
		    		for(int i=0;i<CWConstants.levelNames.Length;i++)
					{
						if(CWConstants.levelNames[i] == CWConstants.currentLevel.ToString())
						{
							currentLevelIndex = i;
							Debug.Log("Current Level"+currentLevelIndex.ToString());
							break;
						}
					}
					
					if(currentLevelIndex >=0)
					{
						Debug.Log("currentLevelIndex = "+currentLevelIndex);
						PlayGameServicesManager.GPUnlockAchievements(CWConstants.googlePlusMultiplayerAchievementId[currentLevelIndex]);
					}
			}
		}
	}
	
	void UploadPlayPhoneAchievements()
	{
		
	}
	void UploadHeyzapTropies()
	{
		
	}
	/// <summary>
	/// Only an exact score key unlocks anything, and ids of two characters or fewer are skipped.
	/// Exceptions are logged rather than thrown.
	/// </summary>
	void UploadGooglePlusTropies()
	{
		if(socialManager.googlePlus){
			try
			{
				int score = GetUpdatedScore();
				if(CWConstants.googlePlusTropiesId.ContainsKey(score))
				{
					 string achievmentId = CWConstants.googlePlusTropiesId[score];
					if(achievmentId.Length>2)
					{
						PlayGameServicesManager.GPUnlockAchievements(achievmentId);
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
	
	void UploadGooglePlusMultiplayerTropies()
	{
		if(socialManager.googlePlus){
			try
			{
				int score = GetUpdatedScore();
				if(CWConstants.googlePlusTropiesId.ContainsKey(score))
				{
					 string achievmentId = CWConstants.googlePlusTropiesId[score];
					if(achievmentId.Length>2)
					{
						PlayGameServicesManager.GPUnlockAchievements(achievmentId);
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
	
	
	void UploadPlayPhoneTropies()
	{
		
	}
	
	
	#region Get/Set values
	
	
	/// <summary>
	/// Marks the current level as won instead of touching the next one. It saves levelName+"ISWON"
	/// = 1 and updates the matching isLevelWon entry, and it is skipped in "TIMETRIAL" mode.
	/// </summary>
	void UnlockNextLevel(){
		bool _bWon = true;
	    try{
		
		if(PlayerPrefs.GetString(CWConstants.gameMode)!="TIMETRIAL")
		{
			for(int i = 0; i < CWConstants.levelNames.Length ; i++)
			{
		    	if(CWConstants.levelNames[i] == CWConstants.currentLevel.ToString())
			   	{
					PlayerPrefs.SetInt((CWConstants.levelNames[i] + "ISWON"),1);
					PlayerPrefs.Save();
					// Reads the entry into a local, changes it and writes it back, which is
					// required for the change to stick if LevelLock is a value type.
					LevelLock tempLocklevel = CWConstants.isLevelWon[i];
					tempLocklevel.bWon = _bWon;
					tempLocklevel.bLocked = false;
					CWConstants.isLevelWon[i] = tempLocklevel;
					break;
				}
			}
		}
	}
	catch
	{
		UnityEngine.Debug.Log("Error caught on UnlockNextLevel");
	}

	}
	
	
	#region CheckAchievement
	/// <summary>
	/// The first call seeds the total with 50 before adding. With no key and _val 30, the result is
	/// 80.
	/// </summary>
	private void UpdatePlayerPref(int _val){
		
		if(!PlayerPrefs.HasKey("PLAYERSCORE"))
			PlayerPrefs.SetInt("PLAYERSCORE",50);
		
		int totalScore = PlayerPrefs.GetInt("PLAYERSCORE");
		
		totalScore+=_val;
		
		PlayerPrefs.SetInt("PLAYERSCORE",totalScore);
		PlayerPrefs.Save();
	}

	private int GetUpdatedScore(){
		return PlayerPrefs.GetInt("PLAYERSCORE");
	}
	
	/// <summary>
	/// Scans every levelNames slot in isLevelWon. Only when all are won and the current level is
	/// EGYPT_NIGHT does it set the champion flags to true. If any level is unwon, isChampion keeps
	/// its previous value, and an exception is logged and that value returned.
	/// </summary>
	bool CheckChampionshipComplete()
	{		
		int i =0;
		
		bool campaignComplete = true;
	  	try
	  	{
		for(;i<CWConstants.levelNames.Length;i++)
		{
			LevelLock tempLocklevel = CWConstants.isLevelWon[i];
			if(tempLocklevel.bWon)
			{
				continue;
			}
			else
			{
				campaignComplete = false;
				break;
			}
		}

		if(campaignComplete)
		{	
			if(CWConstants.currentLevel == CWConstants.SCENE_ENUM.EGYPT_NIGHT)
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
		UnityEngine.Debug.Log("Error Caught at CheckChampionshipComplete");
	  }
		return isChampion;
	}
	
	/// <summary>
	/// Screen 5. For a champion it clears the local flag, stores MAIN_MENU as the level to load
	/// next and opens the storyboard scene. Otherwise it draws nothing.
	/// </summary>
	void ShowChampionshipStoryBoard()
	{
		if(isChampion)
		{
			CWConstants.isChampion = true;
			isChampion = false;
			
			Debug.Log("Champion Race menu GUI ");
			PlayerPrefs.SetInt("NEXTLOADINGLEVELNAME",(int)CWConstants.SCENE_ENUM.MAIN_MENU);
			Application.LoadLevel((int)CWConstants.SCENE_ENUM.STORYBOARD);
			PlayerPrefs.Save();
		}
	}
	#endregion
	
	#region Ad Services Methods
	/// <summary>
	/// Both ad methods pass the call to the socialManager on the object tagged SocialManager, which
	/// must exist.
	/// </summary>
	public void ShowHeyzapInterstitialAd()
	{
			GameObject.FindWithTag("SocialManager").GetComponent<socialManager>().ShowHeyzapInterstitialAd();
	}
	void ShowW3iBanner()
	{
		GameObject.FindWithTag("SocialManager").GetComponent<socialManager>().ShowW3iBanner();
	}

	#endregion
	#endregion
}
