using System.Collections.Generic;

/// <summary>
/// Tags, PlayerPrefs keys and service IDs shared across the game. Tag strings must match the tags
/// set in the Unity editor.
/// </summary>
public static class CWConstants
{
    public const string heyzapLeaderBoard = "fB2";

    //This is for Canvas fixed width to retain at any resolution
    public const int fixedWidth = 1024;      //To retain width
    public const int fixedHeight = 768;      //To retain height

    //    Tag for player LapLine
    public const string PlayerLapLine = "LapLine";

    //    Tag for startline
    public const string StartLine = "StartLine";

    //    PlayerLap and AI progress check
    public const string AILapLine = "LapLine";

    //    Player tag
    public const string PlayerTag = "Player";

    //    AI tag
    public const string AITag = "AI";

    //    Options game controller
    public const string OptionsTag = "GameController";

    //    AndroidInAppPurchase
    public const string AndroidInAppTag = "AndroidInAppPurchase";

    //    Collider tag for collision detection normal data
    public const string AIColliderTag = "Structure";

    //    Collider tag for collision detection player data
    public const string PlayerColliderTag = "Player";

    //    AfterRaceGUI tag
    public const string afterRaceGUITag = "AfterRaceGUI";

     //        Exit menu with no settings

    public const string exitMenu = "ExitMenu";
    //    Selected Chariot
    public const string selectedChariot = "chariot";

    //    Selected charioteer
    public const string selectedCharioteer = "charioteer";

    public const string selectedMultiplayer_Chariot = "multiplayerChariot";

    //    Selected Horse
    public const string selectedHorse = "horse";

    //    Race Manager tag to play etc functionality
    public const string raceManager = "_RaceManager";

    //    Main menu window
    public const string mainMenuTag = "MainMenu";

//    string
    public const string timeTrail = "TIMETRIAL";
    public const string startChampionship = "STARTCHAMPIONSHIP";
    public const string continueChampionship = "CONTINUECHAMPIONSHIP";
    public const string multiplayer = "MULTIPLAYER";
    public const string turnbased = "TURNBASED"; 

    public const string trackColliderName = "TRACK_COLLIDER";


    //    ********************************

    public const string isDustParticleTurnedOn = "IS_DUST_PARTICLES_ON";
    public const string isSmokeTurnedOn = "IS_SMOKE_ON";
    public const string isHDRTurnedOn = "IS_HDR_ON";
    public const string isMaxViewDistanceOn = "IS_MAX_VIEW_DISTANCE";
    /// <summary>
    /// The same key is read as a string literal in AfterRaceturnbasedGUI.GetMusicPreference;
    /// renaming it here would not change that read.
    /// </summary>
    public const string isMusicTurnedOff = "IS_MUSIC_OFF";
    
    public const string isAntialiasingOn = "IS_ANTIALIASING_ON";

    public const string isGodRaysOn = "IS_GODRAYS_ON";

	public const string videoRecord = "IS_VIDEORECORD_ON";

    public const string KamcordRecord = "KamcordRecord";
    public const string EveryplayRecordOn = "EveryplayRecordON";

	public const string nextLoadingLevelName = "NEXTLOADINGLEVELNAME";

    public const string previousLevel = "PREVIOUSLEVEL";

    public const string levelLoadingManagerTag = "LevelLoader";

	public const string isLoadingLevel = "IS_LOADING_LEVEL";

    public const int appStoreId = 123456789;

    public enum HEYZAP_ID
    {
        SPLASH,
        MOVIEINTRO,
        MAINMENU,
        RMf,
        RVS,
        RM3,
        RVg,
        RMR,
        RVd,
        RMt,
        RV8,
        LOADING,
        STORYBOARD
    }

    //PlayerPref Singleplayer 
    //***************************************
    public const string playerScore = "PLAYERSCORE";

    //Socialmanager 
    public const string socialManager = "SocialManager";


    //Menu item tag
    public const string menuItem = "MenuItem";


    //loadlevel
    public const string loading = "LOADING_SCREEN";

    //Coming soon message for multiplayer
    public const string multiplayerComingSoonText = "COMING SOON IN A FUTURE UPDATE. STAY TUNED! \n REAL-TIME MULTIPLAYER RACING \n TURN BASED MULTIPLAYER RACING \n MULTIPLAYER LEADERBOARDS";

    /// <summary>
    /// Order matters: values are cast to int and used as scene build indexes, and level names must
    /// match levelNames.
    /// </summary>
    public enum SCENE_ENUM 
    { 
        SPLASH,
        MOVIE_INTRO,
        MAIN_MENU, 
        HELVETIA_DAY, 
        HELVETIA_NIGHT, 
        GAUL_DAY, 
        GAUL_NIGHT,
        GREECE_DAY, 
        GREECE_NIGHT,
        EGYPT_DAY, 
        EGYPT_NIGHT,
        LOADING_SCREEN,
        STORYBOARD

    }


    #region Free full Game
    public const int indexForFullGame = 0;
    #endregion

    //    Google play store key
    public const string googleAppID = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    //Constants for championships not complete
    public const string championshipWarning = "CHAMPIONSHIP_WARNING";
    public const string boostCoinWarning = "BOOST_COIN_WARNING";

    //level name
    public static readonly string[] levelNames = { "HELVETIA_DAY", "HELVETIA_NIGHT", "GAUL_DAY", "GAUL_NIGHT", "GREECE_DAY", "GREECE_NIGHT", "EGYPT_DAY", "EGYPT_NIGHT" };
    public static bool[] isLockedLevel;
    /// <summary>
    /// Starts empty, so it has to be filled to levelNames.Length before anything indexes it.
    /// </summary>
    public static List<LevelLock> isLevelWon = new List<LevelLock>();


    public static Dictionary<string, string> heyzapAchievmentId = new Dictionary<string, string>() {
        {"RMf", "Chariot Wars Egypt Day Winner"},
        {"RVS", "Chariot Wars Egypt Night Winner"},
        {"RM3", "Chariot Wars Gaul Day Winner"},
        {"RVg", "Chariot Wars Gaul Night Winner"},
        {"RMR", "Chariot Wars Helvetia Day Winner"},
        {"RVd", "Chariot Wars Helvetia Night Winner"},
        {"RMt", "Chariot Wars Greece Day Winner" },
        {"RV8", "Chariot Wars Greece Night Winner"},
        {"RVU", "Chariot Wars First Among Rookies"},
        {"RV9", "Chariot Wars First Among Pro's" },
        {"RHC", "Chariot Wars First Among Champions"},
        {"RHD", "Chariot Wars First Among Warriors"},
        {"RVQ", "Chariot Wars First Among Romans"},
        {"RVp", "Chariot Wars Legend of Rome"}

    };

    /// <summary>
    /// Keys are exact score totals, not ranges; a score between two keys matches no trophy.
    /// </summary>
    public static Dictionary<int, string> heyzapTropiesId = new Dictionary<int, string>() {
        {200, "RVU"},
        {500, "RV9"},
        {1000, "RHC"},
        {2000, "RHD"},
        {3000, "RVQ"},
        {5000, "RVp"}
    };


    public static string[] googlePlusAchievementId = {

                    "YOUR_ACHIEVEMENT_ID_01",//Chariot Wars Helvetia Day Winner
                    "YOUR_ACHIEVEMENT_ID_02",//Chariot Wars Helvetia Night Winner
                    "YOUR_ACHIEVEMENT_ID_03",//Chariot Wars Gaul Day Winner
                    "YOUR_ACHIEVEMENT_ID_04",//Chariot Wars Gaul Night Winner
                    "YOUR_ACHIEVEMENT_ID_05",//Chariot Wars Greece Day Winner
                    "YOUR_ACHIEVEMENT_ID_06",//Chariot Wars Greece Night Winner
                    "YOUR_ACHIEVEMENT_ID_07",//Chariot Wars Egypt Day Winner
                    "YOUR_ACHIEVEMENT_ID_08",//Chariot Wars Egypt Night Winner
                    
                    "YOUR_ACHIEVEMENT_ID_09",//Chariot Wars First Among Rookies
                    "YOUR_ACHIEVEMENT_ID_10",//Chariot Wars First Among Pro's
                    "YOUR_ACHIEVEMENT_ID_11",//Chariot Wars First Among Champions
                    "YOUR_ACHIEVEMENT_ID_12",//Chariot Wars First Among Warriors
                    "YOUR_ACHIEVEMENT_ID_13",//Chariot Wars First Among Romans  
                    "YOUR_ACHIEVEMENT_ID_14",//Chariot Wars Legend of Rome

                    "YOUR_ACHIEVEMENT_ID_15",//Chariot Wars Multiplayer winner

                    "YOUR_ACHIEVEMENT_ID_16",//Chariot Wars game winner

                    };

    /// <summary>
    /// This order differs from googlePlusAchievementId; it is indexed by level position when a
    /// player wins a multiplayer race.
    /// </summary>
    public static string[] googlePlusMultiplayerAchievementId = {

                    "YOUR_ACHIEVEMENT_ID_09",//Chariot Wars First Among Rookies
                    "YOUR_ACHIEVEMENT_ID_10",//Chariot Wars First Among Pro's
                    "YOUR_ACHIEVEMENT_ID_11",//Chariot Wars First Among Champions
                    "YOUR_ACHIEVEMENT_ID_12",//Chariot Wars First Among Warriors
                    "YOUR_ACHIEVEMENT_ID_13",//Chariot Wars First Among Romans  
                    "YOUR_ACHIEVEMENT_ID_14",//Chariot Wars Legend of Rome
                    "YOUR_ACHIEVEMENT_ID_16",//Chariot Wars game winner
                     "YOUR_ACHIEVEMENT_ID_15",//Chariot Wars Multiplayer winner

                    };

    public static Dictionary<int, string> googlePlusTropiesId = new Dictionary<int, string>() {

        {200, "YOUR_TROPHY_ID_01"},
        {500, "YOUR_TROPHY_ID_02"},
        {1000, "YOUR_TROPHY_ID_03"},
        {2000, "YOUR_TROPHY_ID_04"},
        {3000, "YOUR_TROPHY_ID_05"},
        {5000, "YOUR_TROPHY_ID_06"}

    };

    public static Dictionary<int, string> googlePlusMultiplayerTropiesId = new Dictionary<int, string>() {

        {200, "YOUR_TROPHY_ID_01"},
        {500, "YOUR_TROPHY_ID_02"},
        {1000, "YOUR_TROPHY_ID_03"},
        {2000, "YOUR_TROPHY_ID_04"},
        {3000, "YOUR_TROPHY_ID_05"},
        {5000, "YOUR_TROPHY_ID_06"}

    };
    //google leaderboard
    public static string googlePlusLeaderBoard = "YOUR_LEADERBOARD_ID";
    ////Google+ support
    public  static string googlePlusTag = "GooglePlay";

    //PlayPhoneConstants
    public static Dictionary<string, string> playPhoneAchievementId = new Dictionary<string, string>() {
        {"1370", "Chariot Wars Egypt Day Winner"},
        {"1371", "Chariot Wars Egypt Night Winner"},
        {"1372", "Chariot Wars Gaul Day Winner"},
        {"1373", "Chariot Wars Gaul Night Winner"},
        {"1364", "Chariot Wars Helvetia Day Winner"},
        {"1369", "Chariot Wars Helvetia Night Winner"},
        {"1374", "Chariot Wars Greece Day Winner"},
        {"1375", "Chariot Wars Greece Night Winner"},
        {"1407", "Chariot Wars First Among Rookies"},
        {"1408", "Chariot Wars First Among Pro's"},
        {"1409", "Chariot Wars First Among Champions"},
        {"1410", "Chariot Wars First Among Warriors"},
        {"1411", "Chariot Wars First Among Romans"},
        {"1412", "Chariot Wars Legend of Rome"}

    };

    public static Dictionary<int, string> playPhoneTropiesId = new Dictionary<int, string>() {
        {200, "1407"},
        {500, "1408"},
        {1000, "1409"},
        {2000, "1410"},
        {3000, "1411"},
        {5000, "1412"}
    };

    public static string playPhoneLeaderBoard = "454";
    public static string playPhoneManagerTag = "PlayPhone";



    /// <summary>
    /// Holds a value, not a PlayerPrefs key, yet it is passed to PlayerPrefs.GetString as a key, so
    /// an empty value reads an empty key.
    /// </summary>
    public static string gameMode = string.Empty;

    public static SCENE_ENUM currentLevel = SCENE_ENUM.HELVETIA_DAY;

    public static SCENE_ENUM nextLevel = SCENE_ENUM.HELVETIA_DAY;
    #region JoyStick constants
    public const string joyStickCtrlTag = "JoystickController";
    #endregion

    #region Multiplayer
    public const int MaxPlayerInMultiPlayer = 4;
    public const string NoOfPlayerInMultiPlayer = "NoOfPlayerInMultiPlayer";

    #endregion


    #region TURBO COIN
    public const string TurboCoinTag = "TurboCoin";
    public const string TurboCoinRootTag = "TurboCoinRoot";

    #endregion

    public readonly static string[] graphicsQualityWarning = {
        "TURNING ON ALL OF THESE GRAPHICS EFFECTS MIGHT IMPACT GAME PERFORMANCE. HIGH-END HARDWARE LIKE GOOGLE NEXUS 4 OR GOOGLE NEXUS 7 RECOMMENDED",
        "TURNING ON ALL OF THESE GRAPHICS EFFECTS MIGHT IMPACT GAME PERFORMANCE. HIGH-END HARDWARE LIKE iPhone 5s 0r iPad4 RECOMMENDED",
        "TURNING ON ALL OF THESE GRAPHICS EFFECTS MIGHT IMPACT GAME PERFORMANCE. HIGH-END HARDWARE LIKE GALAXY S4 0r GALAXY NOTE 3 RECOMMENDED",
        "TURNING ON ALL OF THESE GRAPHICS EFFECTS MIGHT IMPACT GAME PERFORMANCE. HIGH-END HARDWARE LIKE KINDLE FIRE HDX RECOMMENDED"
    };



    #region Mutliplayer Modes
    public const string multiplayerUnLock = "MULTIPLAYER_UNLOCK";
    #endregion

    public static bool isChampion = false;
}
