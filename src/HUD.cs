/*
 * Draws the in-race pause menu with the legacy immediate-mode GUI and keeps the lap labels under
 * lapPositionReference up to date. Awake publishes the instance, and CustomStart must run before
 * FixedUpdate does any label work. Each physics tick, FixedUpdate fetches lap-time strings from
 * the player's RacerDetails in time-trial or turn-based mode, creates the labels once every lap
 * has a time, and then calls UpdateLabel to rewrite their text. SetIsMenu raises the isMenuOn and
 * isPause flags that OnGUI reads, and the menu buttons clear them again. OnApplicationPause
 * reopens the menu when the app returns from the background.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HUD : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so if several HUDs exist, the one whose Awake ran last is the instance.
	/// </summary>
	public static HUD _instance;
	public GUISkin customSkin;
	private int menuWindowIndex = 0;
	/// <summary>
	/// GUI.Window returns the rect every OnGUI call, so the window keeps any move. It is in the
	/// fixedWidth by fixedHeight reference space because of the scale matrix set just before.
	/// </summary>
	public Rect menuBox;
	public AudioClip click;
	private GUIStyle noGuiStyle;
	public bool isPause;
	public PlayerCar_Engine _playerCarEngine;
	public GameObject lapPositionReference;
	public GameObject customLabel;
	/// <summary>
	/// Stays null until CustomStart runs; UpdateLabel indexes it directly.
	/// </summary>
	private List<CustomLabelController> listOfLabel;
	
	/// <summary>
	/// Lap-time strings from RacerDetails.GetLapTime. Start sets this to an empty list, so it is
	/// never null in turn-based mode, where it is not refetched.
	/// </summary>
	private List<string> lapListInTimeTrail;
	/// <summary>
	/// Not initialised in Start; it stays null until FixedUpdate fetches it in turn-based mode.
	/// </summary>
	private List<string> lapListInTurnBased;
	
	private bool isMenuOn;
	/// <summary>
	/// Set when the per-lap labels are instantiated, so FixedUpdate calls CreateLapLabels for the
	/// lap list only once.
	/// </summary>
	private bool isLabelCreated;
	private bool bCustomStart = false;

	private void Awake()
	{
		bCustomStart = false;
		_instance = this;
	}

	// Use this for initialization
	void Start ()
	{	
		lapListInTimeTrail = new List<string> ();
		isMenuOn = false;
		 
	}
	
	/// <summary>
	/// Must be called to enable FixedUpdate work; it creates listOfLabel, which CreateLapLabels
	/// and UpdateLabel index into.
	/// </summary>
	public void CustomStart ()
	{
		bCustomStart = true;
		listOfLabel = new List<CustomLabelController>();
		StartCoroutine (GetPlayer ());
		CreateLapLabels ();
	}
	
	/// <summary>
	/// Polls once per frame until a Player-tagged object is found. If that object has no
	/// PlayerCar_Engine, the field stays null and the loop keeps running.
	/// </summary>
	IEnumerator  GetPlayer ()
	{
		while (_playerCarEngine == null) {
			if (GameObject.FindWithTag ("Player") != null)
				_playerCarEngine = GameObject.FindWithTag ("Player").GetComponent<PlayerCar_Engine> ();
			yield return null;
		}
	}

	/// <summary>
	/// All four mode branches set the same flags. isPause is set to true whatever _val is.
	/// Championship and time trial pass 0, which freezes time; multiplayer and turn-based pass 1.7.
	/// A mode string matching none of them leaves every flag unchanged.
	/// </summary>
	public void SetIsMenu (bool _val)
	{
		if (PlayerPrefs.GetString(CWConstants.gameMode) == CWConstants.startChampionship) {
			isMenuOn = _val;
			isPause = true;
			PauseGame (0.0f);
		} if (PlayerPrefs.GetString(CWConstants.gameMode) == CWConstants.timeTrail) {
			isMenuOn = _val;
			isPause = true;
			PauseGame (0.0f);
		}
		
		if (PlayerPrefs.GetString(CWConstants.gameMode) == CWConstants.multiplayer) {
			isMenuOn = _val;
			isPause = true;
			PauseGame (1.7f);
		}
		
			if (PlayerPrefs.GetString(CWConstants.gameMode) == CWConstants.turnbased) {
			isMenuOn = _val;
			isPause = true;
			PauseGame (1.7f);
		}
		
		
	}

	void OnGUI ()
	{
		if (!isMenuOn) {
			return;
		}
		
		// No window is drawn until the player car is found; the search is retried on every OnGUI
		// call.
		if (!_playerCarEngine) { 
			if (GameObject.FindWithTag ("Player") != null) {
				_playerCarEngine = GameObject.FindWithTag ("Player").GetComponent<PlayerCar_Engine> ();
			}
			return;
		}
		
		GUI.skin = customSkin; 
		// Stretches layout written for fixedWidth by fixedHeight to the real screen. For example,
		// a screen twice fixedWidth wide doubles every horizontal coordinate and width.
		GUI.matrix = Matrix4x4.Scale (new Vector3 ((float)Screen.width / CWConstants.fixedWidth, (float)Screen.height / CWConstants.fixedHeight, 1));
			

		if (isPause) {
			
			menuBox = GUI.Window(menuWindowIndex, menuBox, DoMenuWindow, string.Empty );
		} 	
		
	}
	
	/// <summary>
	/// Modes other than time trial and turn-based get one label, the lap counter at index 0. Time
	/// trial takes the else branch and builds one label per lap time. Turn-based passes the first
	/// test, fails the inner one, and is handled by the block below.
	/// </summary>
	void CreateLapLabels ()
	{
			
		if(PlayerPrefs.HasKey(CWConstants.gameMode))
		{	
		if( PlayerPrefs.GetString(CWConstants.gameMode) != CWConstants.timeTrail )
		{
			if( PlayerPrefs.GetString(CWConstants.gameMode) != CWConstants.turnbased )
			{
				GameObject newLabel = (GameObject)Instantiate (customLabel);
				newLabel.gameObject.transform.parent = lapPositionReference.transform;
				listOfLabel.Add (newLabel.GetComponent<CustomLabelController> ());
			}
		}
		else{
		int noOfLap = 1;
		
		if (lapListInTimeTrail == null) {
			return;
		}
		if (lapListInTimeTrail.Count > 0) {
			
				foreach (string str in lapListInTimeTrail) {
				// Caps the label count at Options noOfLap. With noOfLap 3 and five strings, three
				// labels are placed at 0.7, 1.4 and 2.1 units below the reference.
				if (noOfLap - 1 < Options._instance.noOfLap) {
					isLabelCreated = true;
					GameObject newLabel = (GameObject)Instantiate (customLabel);
					newLabel.gameObject.transform.parent = lapPositionReference.transform;
					newLabel.gameObject.transform.position = new Vector3 (newLabel.transform.position.x, lapPositionReference.transform.position.y - noOfLap * 0.7f, newLabel.transform.position.z);
					listOfLabel.Add (newLabel.GetComponent<CustomLabelController> ());
					noOfLap++;
				}
			}
		}
				
		}
		
			if(PlayerPrefs.GetString(CWConstants.gameMode) == CWConstants.turnbased)
			{	int noOfLap2 = 1;
				
				if (lapListInTurnBased == null) {
					return;
				}
				if (lapListInTurnBased.Count > 0) {
					
					foreach (string str in lapListInTurnBased) {
						if (noOfLap2 - 1 < Options._instance.noOfLap) {
							isLabelCreated = true;
							GameObject newLabel = (GameObject)Instantiate (customLabel);
							newLabel.gameObject.transform.parent = lapPositionReference.transform;
							newLabel.gameObject.transform.position = new Vector3 (newLabel.transform.position.x, lapPositionReference.transform.position.y - noOfLap2 * 0.7f, newLabel.transform.position.z);
							listOfLabel.Add (newLabel.GetComponent<CustomLabelController> ());
							noOfLap2++;
						}
					}
				}
				
			}
			
		}
	}

	
	/// <summary>
	/// Does nothing until CustomStart has set bCustomStart.
	/// </summary>
	void FixedUpdate ()
	{
		if (!bCustomStart) {
			return;
		}
		if (!_playerCarEngine) {
			// FindWithTag returns null while no player exists, so GetComponent throws, and the
			// catch ends the tick. Both paths return, so lap work begins on the next tick after
			// the car is found.
			try {
				_playerCarEngine = GameObject.FindWithTag ("Player").GetComponent<PlayerCar_Engine> ();
				return;
			} catch(Exception e) {
				return;
			}
		}
		
		if (PlayerPrefs.GetString(CWConstants.gameMode) == CWConstants.timeTrail) {
			lapListInTimeTrail = _playerCarEngine.GetComponent<RacerDetails> ().GetLapTime ();
			if (lapListInTimeTrail != null) {
				if (lapListInTimeTrail.Count != Options._instance.noOfLap) {
					lapListInTimeTrail = _playerCarEngine.GetComponent<RacerDetails> ().GetLapTime ();
				} else if (!isLabelCreated) {
					CreateLapLabels ();
				}
			}
			
				
		}
		
			if (PlayerPrefs.GetString(CWConstants.gameMode) == CWConstants.turnbased) {
			lapListInTurnBased = _playerCarEngine.GetComponent<RacerDetails> ().GetLapTime ();
			if (lapListInTurnBased != null) {
				if (lapListInTurnBased.Count != Options._instance.noOfLap) {
					lapListInTurnBased = _playerCarEngine.GetComponent<RacerDetails> ().GetLapTime ();
				} else if (!isLabelCreated) {
					CreateLapLabels ();
				}
			}
			
				
		}
		
		UpdateLabel ();
	}

	/// <summary>
	/// Rewrites every label on each tick. Labels must already exist for the indices it uses.
	/// </summary>
	void UpdateLabel ()
	{
			
		try{
			if (!_playerCarEngine) {
				_playerCarEngine = GameObject.FindWithTag ("Player").GetComponent<PlayerCar_Engine> ();
				return;
			}	
		}
		catch(Exception e) { return; }
		
		if(PlayerPrefs.HasKey(CWConstants.gameMode))
		{
			if( PlayerPrefs.GetString(CWConstants.gameMode) != CWConstants.timeTrail && PlayerPrefs.GetString(CWConstants.gameMode) != CWConstants.turnbased )
			{
			// The lap counter label, which CreateLapLabels adds outside time trial and turn-based.
			listOfLabel [0].SetLabelText ("Lap - " + _playerCarEngine.GetPlayerCurrentLap () + " / " + Options._instance.noOfLap);

			}
			else {
			
			// In turn-based mode this branch also runs, but lapListInTimeTrail is still the empty
			// list from Start, so the loop writes nothing and the turn-based block below fills the
			// labels.
			int noOfLap = 1;
			if (lapListInTimeTrail == null) {
				return;
			}
			
			foreach (string str in lapListInTimeTrail) {
				if (noOfLap - 1 < Options._instance.noOfLap) {
					// The second entry "1:05" becomes "Lap 2 - 1:05".
					listOfLabel [noOfLap - 1].SetLabelText ("Lap " + noOfLap + " - " + str);
					noOfLap++;
				}
			}
			}	
			
			if(PlayerPrefs.GetString(CWConstants.gameMode) == CWConstants.turnbased)
			{
				int noOfLap2 = 1;
				if (lapListInTurnBased == null) {
					return;
				}
				
				foreach (string str in lapListInTurnBased) {
					if (noOfLap2 - 1 < Options._instance.noOfLap) {
						listOfLabel [noOfLap2 - 1].SetLabelText ("Lap " + noOfLap2 + " - " + str);
						noOfLap2++;
					}
				}
			}
		}
		
		
		
	}

	/// <summary>
	/// When the level type is multiplayer, the time scale is left untouched, so pause and resume
	/// only change the menu flags.
	/// </summary>
	void PauseGame (float _val)
	{ 
		if (LevelInfo.instance.type != GameType.multiplayer) {
			Time.timeScale = _val;
		}
	}

	void DoResetWindow (int id)
	{
		if (GUILayout.Button ("Reset ")) {
			_playerCarEngine.ResetPlayerCar ();
		}
		
		GUI.skin = customSkin; 
		
	}

	/// <summary>
	/// Championship and time trial get the full pause menu; multiplayer and turn-based get only the
	/// quit confirmation.
	/// </summary>
	void DoMenuWindow (int id)
	{
		
		GUILayout.BeginVertical ();
		
		if (PlayerPrefs.GetString(CWConstants.gameMode) == CWConstants.startChampionship) {
			GUILayout.FlexibleSpace ();
			ShowMenu ();
			GUILayout.FlexibleSpace ();
		}
		
		if (PlayerPrefs.GetString(CWConstants.gameMode) == CWConstants.timeTrail) {
			GUILayout.FlexibleSpace ();
			ShowMenu ();
			GUILayout.FlexibleSpace ();
		}
		
		if (PlayerPrefs.GetString(CWConstants.gameMode) == CWConstants.multiplayer) {
			GUILayout.FlexibleSpace ();
			multiplayerShowMenu ();
			GUILayout.FlexibleSpace ();
		}
		
		if (PlayerPrefs.GetString(CWConstants.gameMode) == CWConstants.turnbased) {
			GUILayout.FlexibleSpace ();
			multiplayerShowMenu ();
			GUILayout.FlexibleSpace ();
		}
		
		GUILayout.EndVertical ();

	}
	
	/// <summary>
	/// "Yes" stops recording, stops the Photon message queue, disconnects and loads MAIN_MENU. "No"
	/// hides the menu and sets the time scale to 1.7 where PauseGame applies.
	/// </summary>
	void multiplayerShowMenu ()
	{
		GUILayout.FlexibleSpace ();
		GUILayout.Label ("Do You Want to Quit");
		GUILayout.FlexibleSpace ();
		
		GUILayout.FlexibleSpace ();
		
		if (GUILayout.Button ("Yes")) {
			audio.PlayOneShot (click);
			Debug.Log ("Yes");
			Everyplay.StopRecording ();
			PhotonNetwork.isMessageQueueRunning = false;
			PhotonNetwork.autoCleanUpPlayerObjects = true;
			PhotonNetwork.Disconnect ();
			
			Application.LoadLevel ("MAIN_MENU");
		}
		
		GUILayout.FlexibleSpace ();
		
		GUILayout.FlexibleSpace ();
		
		if (GUILayout.Button ("No")) {
			isPause = isMenuOn = false;
			audio.PlayOneShot (click);
			
			PauseGame (1.7f);
			Debug.Log ("No");
		}
		
		GUILayout.FlexibleSpace ();
	}
	
	void ShowMenu ()
	{
		GUILayout.Label ("Pause Menu");
		GUILayout.FlexibleSpace ();
		
		GUILayout.Label (string.Empty, "Divider");
		
		if (GUILayout.Button ("Resume")) {
			isPause = isMenuOn = false;
			audio.PlayOneShot (click);
			Debug.Log (" Resume Pressed");
			
			// Whichever branch runs, the PauseGame(1.0f) below is the last call, so resuming
			// leaves the time scale at 1.0 wherever PauseGame applies.
			if (LevelInfo.instance.type != GameType.timetrial)
				PauseGame (1.7f);
			else
				Debug.Log ("else Resume Pressed");
			
				
			PauseGame (1.0f);
			Debug.Log ("No");
				
				
			if (PlayerPrefs.GetString(CWConstants.gameMode) == CWConstants.multiplayer) {
				multiplayerShowMenu ();
			}
		}
		
		GUILayout.FlexibleSpace ();
		
		
		
		if (GUILayout.Button ("Restart")) {
			PauseGame (1.7f);
			Everyplay.StopRecording ();
			isPause = isMenuOn = false;
			audio.PlayOneShot (click);
			// Sends the level index stored under NEXTLOADINGLEVELNAME to the LevelLoader-tagged
			// object's LoadNextLevel.
			GameObject.FindWithTag ("LevelLoader").SendMessage ("LoadNextLevel",  PlayerPrefs.GetInt ("NEXTLOADINGLEVELNAME") );
		}
		
		GUILayout.FlexibleSpace ();
		
		if (GUILayout.Button ("Main Menu")) {
			if (PlayerPrefs.GetString(CWConstants.gameMode) == CWConstants.multiplayer) {
				
				PhotonNetwork.isMessageQueueRunning = false;
				PhotonNetwork.autoCleanUpPlayerObjects = true;
				PhotonNetwork.Disconnect ();
				Everyplay.StopRecording ();
			}
			// Setting the type to gui first means the following PauseGame always applies, so the
			// time scale returns to 1.0 even after a multiplayer race.
			LevelInfo.instance.type = GameType.gui;
			PauseGame (1.0f);	
			Everyplay.StopRecording ();
			isPause = isMenuOn = false;
			audio.PlayOneShot (click);
			LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.MAIN_MENU;
			Application.LoadLevel ((int)CWConstants.SCENE_ENUM.LOADING_SCREEN);
		}
		
		GUILayout.Label (string.Empty, "Divider");
	}
	
	
	/// <summary>
	/// Records that the app really was paused, so the resume branch runs only after a real
	/// background pause.
	/// </summary>
	private bool prePauseStatus = false;
	
	void OnApplicationPause (bool pauseStatus)
	{
	    if(pauseStatus)
		{
			prePauseStatus = true;
			Time.timeScale = 1;
		}
		else if(prePauseStatus && (!pauseStatus))
		{
			// On pause the time scale was set to 1, so this check fails only if something set it
			// to 0 since then. The menu is not opened over the after-race screen.
			if(Time.timeScale != 0 && (!GameObject.FindGameObjectWithTag("AfterRaceGUI")))
			{
				SetIsMenu(true);
			}
			prePauseStatus = false;
		}
	}
}
