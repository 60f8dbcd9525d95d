/*
 * Picks which after-race result screen runs and works out the race results for it. On Start it
 * reads the stored game mode from PlayerPrefs and, when a mode is stored, enables one of four
 * result GUI components and disables the rest; championship is the fallback for any unrecognised
 * mode. In multiplayer and turn-based modes it also leaves the Photon room. It then reads the
 * finishing order from the PositionInRace component, awards points and passes the player's
 * position to whichever result GUI is enabled. Those GUIs call back into its helpers for GUI
 * scaling, the result listing and level loading.
 */
using UnityEngine;
using System.Collections.Generic;

public class AfterRaceGUI : MonoBehaviour {

	public GUISkin customSkin;
	public int menuWindowIndex = 0;
	public Rect menuBox;

    private GUIStyle noGuiStyle;

    private GameObject[] racersInOrder;

    private List<string> racerNames, racerScore;

    /// <summary>
    /// Set only for multiplayer and turn-based modes; while true, Update keeps forcing the time
    /// scale to 1.7.
    /// </summary>
    public bool isTurnOffOnGUI;

    public AudioClip[] RaceResultMusic;
    public AudioClip click;

    public int playerScore = 0;

    /// <summary>
    /// Points indexed by finishing position: first 50, second 30, third 10, fourth 0.
    /// </summary>
    private int[] achievementPoint = { 50, 30, 10, 0 };
    /// <summary>
    /// Stays -1 when the player is not found, or when scoring is skipped in time trial, and that -1
    /// is what UpdatePlayerResult then receives.
    /// </summary>
    private int playerRacePosition = -1;


    public AfterRaceChampionshipGUI championshipGUI;
    public AfterRaceTimeTrialGUI timetrialGUI;
    public AfterRacemultiGUI multiGUI;
    public AfterRaceturnbasedGUI turnbased ;
    public MainMenu_GUI menu;
    
    /// <summary>
    /// Assigned in Start and read by the other result screens to reach the click clip, the music
    /// and the shared helpers.
    /// </summary>
    public static AfterRaceGUI _instance;
    // Use this for initialization
    void Awake()
    {
     AudioSource audio = GetComponent<AudioSource>();
     if (audio != null) audio.loop = false;
    }
	void Start () {
        _instance = this;
        racerNames = new List<string>();
        racerScore = new List<string>();
        if (PlayerPrefs.HasKey(CWConstants.gameMode))
        {
            if (PlayerPrefs.GetString(CWConstants.gameMode) == "TIMETRIAL")
            {
                championshipGUI.enabled = false;
                timetrialGUI.enabled = true;
                multiGUI.enabled = false;
                turnbased.enabled = false;
                Everyplay.StopRecording();
            }
            else if (PlayerPrefs.GetString(CWConstants.gameMode) == "MULTIPLAYER")
            {
                // Stops Photon from dispatching incoming messages while the room is being left.
                PhotonNetwork.isMessageQueueRunning = false;
                PhotonNetwork.autoCleanUpPlayerObjects = true;
                PhotonNetwork.LeaveRoom();

                championshipGUI.enabled = false;
                timetrialGUI.enabled = false;
                multiGUI.enabled = true;
                turnbased.enabled = false;
                Everyplay.StopRecording();
                isTurnOffOnGUI = true;

            }
            else if (PlayerPrefs.GetString(CWConstants.gameMode) == "TURNBASED")
            {
                Debug.Log("Turn Based");
                PhotonNetwork.isMessageQueueRunning = false;
                PhotonNetwork.autoCleanUpPlayerObjects = true;
                PhotonNetwork.LeaveRoom();
                championshipGUI.enabled = false;
                timetrialGUI.enabled = false;
                multiGUI.enabled = false;
                isTurnOffOnGUI = true;
                turnbased.enabled = true;
                Everyplay.StopRecording();
            }
            else
            {
                championshipGUI.enabled = true;
                turnbased.enabled = false;
                timetrialGUI.enabled = false;
                multiGUI.enabled = false;
                Everyplay.StopRecording();
            }
        }

        // Start needs an object tagged GameController that carries PositionInRace; otherwise the
        // chained call throws.
        PositionInRace pRace =
                GameObject.FindWithTag("GameController").GetComponent<PositionInRace>();
        racersInOrder = pRace.GetRacerPoints();
        // Must come after the enable flags above are set, because results go only to components
        // that are enabled at that point.
        GetPlayerNamesAndScore();

    }

    void GetPlayerNamesAndScore()
    {
        // Time trial skips scoring entirely, so names and scores stay empty and the position stays
        // -1.
        if(PlayerPrefs.HasKey(CWConstants.gameMode) &&
           PlayerPrefs.GetString(CWConstants.gameMode) != "TIMETRIAL")
        {
            for(int i=0; i<racersInOrder.Length; i++) {
                // Unity treats destroyed or missing racers as false; i still advances, so each
                // remaining racer keeps the points for its original position.
                if (racersInOrder[i])
                {
                    RacerDetails rDetails = racersInOrder[i].GetComponentInChildren<RacerDetails>();
                // The award is added to the racer's running total. For example, a racer at index 1
                // with 40 points ends up reporting 70.
                rDetails.AddScore(achievementPoint[i]);
                    racerNames.Add(StringTool.Truncate(rDetails.GetRacerName(), 17));
                    racerScore.Add(rDetails.getScore().ToString());

                    if (rDetails.isPlayer())
                    {
                        playerScore = rDetails.getScore();
                        playerRacePosition = i;
                    }
                }
            }
       }

        // Each enabled screen gets the same position; when no mode was stored, the enable flags
        // are whatever the scene had.
        if (championshipGUI.enabled)
            championshipGUI.UpdatePlayerResult(playerRacePosition);

        if (timetrialGUI.enabled)
            timetrialGUI.UpdatePlayerResult(playerRacePosition);

        if (multiGUI.enabled)
            multiGUI.UpdatePlayerResult(playerRacePosition);

        if (turnbased.enabled)
            turnbased.UpdatePlayerResult(playerRacePosition);
    }

    public void customGUISettings()
    {
         // Call this inside OnGUI before drawing. The matrix stretches layouts written for the
         // fixed width and height to the real screen; a screen twice the fixed width doubles every
         // x coordinate.
         GUI.skin = customSkin;
         // multiply all scaled elements by this matrix.
         GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width / (float)CWConstants.fixedWidth, Screen.height / (float)CWConstants.fixedHeight, 1));
    }
    
    /// <summary>
    /// Draws into the caller's current GUILayout area. Modes other than time trial show the score
    /// line, time trial lists lap times, and turn-based shows the score and then the laps.
    /// </summary>
    public void RacerPosition()
    {
        if(PlayerPrefs.HasKey(CWConstants.gameMode)) {
            if(PlayerPrefs.GetString(CWConstants.gameMode) != "TIMETRIAL") {
               GUILayout.Label(" YOU SCORED " + playerScore + " ACHIEVEMENT POINTS", "playerNameLabel");
            } 
            else
            {
                int i = 1;
                List<string> lapTime = GameObject.FindWithTag("Player").GetComponentInChildren<RacerDetails>().GetLapTime();
                foreach (string l in lapTime) {
                    // i advances only when a label is drawn, so recorded laps beyond
                    // Options.noOfLap are skipped. For example, with noOfLap 3 and five times
                    // recorded, only Lap 1 to Lap 3 appear.
                    if (i - 1 < Options._instance.noOfLap) {
                        GUILayout.Label("Lap "+i+" - "+ l);
                        i++;
                    }
                }
            }

            if (PlayerPrefs.GetString(CWConstants.gameMode) == "TURNBASED")
            {
                int i = 1;
                // Any exception is swallowed so the rest of the window still draws, including the
                // one thrown when no Player-tagged object exists.
                try
                {
                    List<string> lapTime = GameObject.FindWithTag("Player").GetComponentInChildren<RacerDetails>().GetLapTime();
                    foreach (string l in lapTime)
                    {
                        if (i - 1 < Options._instance.noOfLap)
                        {
                            GUILayout.Label("Lap " + i + " - " + l);
                            i++;
                        }
                    }
                }
                catch
                { }
            }

        }
    }

    void Update()
    {
        if (isTurnOffOnGUI)
        {
            // Runs every frame, so it reasserts 1.7 after anything else changes the time scale,
            // unless the HUD is paused or the level type is multiplayer.
            if (!HUD._instance.isPause && LevelInfo.instance.type != GameType.multiplayer)
            {
                Time.timeScale = 1.7f;
            }
        }
    }

    public void LoadNextLevel(int _sceneIndex)
    {
        // The object tagged LevelLoader must have a component with ShowStoryBoardWithLevelID,
        // which receives the scene index.
        GameObject.FindWithTag("LevelLoader").SendMessage("ShowStoryBoardWithLevelID", _sceneIndex);
    }

    public int GetNextLevel(int _level)
    {
        // Returns the index unchanged while it is below levelCount - 2, and otherwise wraps to
        // HELVETIA_DAY. For example, with 20 scenes, 17 returns 17 and 18 returns HELVETIA_DAY.
        if (_level < Application.levelCount - 2)
            return _level;
        return (int)CWConstants.SCENE_ENUM.HELVETIA_DAY;
    }
}
