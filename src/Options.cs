/*
 * Runs the race-start countdown as a singleton and sets the lap count from LapAndSky. TimeCounter
 * steps down once per NumberWaitSeconds, and Counter shows each step. When Counter becomes empty,
 * AI cars start driving, Everyplay recording is started or stopped, and the countdown GUI is
 * turned off. In multiplayer, clients share the selected level through a DataSerializer object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Options : MonoBehaviour {
	public static Options _instance;

	float SecondsCounter;
	public string ChoseLevel = "Hard";
	string MenuProcess = "ChoseLevel(Hard)";
	
	

	public string Counter = "  ";
	public int TimeCounter = 4;
	float NumberWaitSeconds = 1.0f;

	public int RaceLaps = 3;
	public int noOfLap;


	public GUISkin customSkin;
	public Rect LapCounterposition;
	public Texture2D[] CountDownTexture;
	public GUISkin[] countDownSkinArray;
	public MainMenu_GUI menu;
	public bool isTurnOffOnGUI;
	public LevelInfo levelinfo;
	
	public GUIStyle GUICounterStyle;
	bool bUpdate;

	void Awake()
	{
		// This is set in Awake, so it is available before any Start runs.
		_instance = this;
		gameObject.AddComponent<PhotonView>().observed = this;
		isTurnOffOnGUI = true;
		customSkin = countDownSkinArray[countDownSkinArray.Length - 1];
		noOfLap = RaceLaps;

		levelinfo = LevelInfo.instance;

	}
	
	void Start () {
		// Only the master client spawns the DataSerializer over Photon. Other clients wait for it
		// in GetLevelIndex before reading the level index and lap count.
		if(levelinfo.type == GameType.multiplayer) {
			if(PhotonNetwork.isMasterClient) {
				PhotonNetwork.Instantiate("DataSerializer", Vector3.zero, Quaternion.identity, 0);
				noOfLap = LapAndSky._instance.lap;
			} else {
				StartCoroutine(GetLevelIndex());
			}
		}else{
			noOfLap = LapAndSky._instance.lap;
		}
		
		SecondsCounter = NumberWaitSeconds;
		// The countdown starts with the race.
		SetisTurnOffOnGUI(false);
	}

	IEnumerator GetLevelIndex() {
		while(GameObject.Find("DataSerializer(Clone)") == null) {
		    yield return new WaitForEndOfFrame();
		}

		GameObject dataSerializer = GameObject.Find("DataSerializer(Clone)");
		levelinfo.selectedLevelidx = dataSerializer.GetComponent<DataSerializer>().index;

		SecondsCounter = NumberWaitSeconds;
		noOfLap = LapAndSky._instance.lap;
	}

	public void SetisTurnOffOnGUI(bool _val)
	{
		isTurnOffOnGUI = _val;
		bUpdate = _val;
	}

	void Update () {

		if (isTurnOffOnGUI == false) 
		{
			if(TimeCounter >= 0){
				// Counter shows TimeCounter as a number down to 0 and "Go!" at -1. At -2 it
				// becomes empty and the GUI is turned off.
				Counter = "" + TimeCounter; 
			}
			else if(TimeCounter == -1)
			{
				Counter = "Go!";
			}
			else if (TimeCounter == -2) 
			{
				Counter = "";

				if (MainMenu_GUI._instance.isEveryplayvideoOn) 
				{
                    
					Everyplay.StartRecording ();
				}else 
				{
					
					Everyplay.StopRecording ();
				}
				isTurnOffOnGUI = true;
			}

			if (TimeCounter > -2) 
			{
				// Each step waits until SecondsCounter drops below zero, so going from 4 to -2
				// takes about six seconds.
				if(SecondsCounter > 0 )
				{
					SecondsCounter -= Time.deltaTime;
				}else if(SecondsCounter < 0)
				{
					TimeCounter--;
					SecondsCounter = NumberWaitSeconds;
				}
			}
		} else 
		{

			if (!HUD._instance.isPause && levelinfo.type != GameType.timetrial && levelinfo.type != GameType.multiplayer) {

                // After the countdown, unpaused races other than time trial and multiplayer run at
                // 1.7 times speed.
                Time.timeScale = 1.7f;

			}
			
			return;
		}
	}

	void OnGUI () 
	{
		if (isTurnOffOnGUI) 
		{
			return;
		}

		GUI.skin = customSkin;


		// Scales GUI laid out at the CWConstants fixed size to the screen.
		GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / (float)CWConstants.fixedWidth, Screen.height / (float)CWConstants.fixedHeight, 1));
		LapCounterposition = GUI.Window (100, LapCounterposition, LapCounterPositionWindow, "");
	}

	void LapCounterPositionWindow(int id) 
	{
		GUILayout.BeginVertical ();
		if (TimeCounter >= 0) {
			// countDownSkinArray needs at least TimeCounter + 1 entries, which is five for the
			// starting value of 4.
			customSkin = countDownSkinArray[TimeCounter];
			GUILayout.Label("");
		}
		GUILayout.EndVertical ();
	}
}
