using System.IO;
using System.Linq;
using Player;
using Prime31;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ResultsTests : GameTest
    {
        /// <summary>Loads a track's race in this mode through the level loader, as the menus do, with this many laps, and waits out the countdown.</summary>
        static void Race(CWConstants.SCENE_ENUM level, string mode, int laps)
        {
            // These three keys are set to 0 so that every race starts from the same picks,
            // whatever an earlier race chose.
            foreach (var pick in new[] { "chariot", "horse", "charioteer" }) PlayerPrefs.SetInt(pick, 0);
            CWConstants.gameMode = mode;
            // CWConstants.gameMode was just set to mode, so the key and the value stored under it
            // are the same string.
            PlayerPrefs.SetString(CWConstants.gameMode, mode);
            LevelInfo.instance.selectedLevelidx = (int)level;
            // The track is loaded through the tagged loader object by SendMessage. Host.Settle
            // runs before Go, so the lap count lands on the Options instance that exists after the
            // load.
            GameObject.FindWithTag(CWConstants.levelLoadingManagerTag).SendMessage("LoadNextLevel", (int)level);
            Host.Settle();
            Go(laps);
        }

        static void Go(int laps)
        {
            // The lap count is set while the countdown is still running.
            Options._instance.noOfLap = laps;
            // An empty Counter marks the end of the countdown. Right after a reload, the tests
            // read "4" from it instead.
            Host.RunUntil(() => Options._instance.Counter == "", 400);
        }

        /// <summary>
        /// Crossing the line and FinishHere both create the object with this tag, so its presence
        /// means the race is over.
        /// </summary>
        static bool Finished { get { return GameObject.FindWithTag(CWConstants.afterRaceGUITag) != null; } }

        /// <summary>
        /// There are at most 250 drive steps, and the loop stops as soon as Finished holds. Two
        /// more frames run before any assertion reads the screen.
        /// </summary>
        void DriveToTheFinish() { for (int i = 0; i < 250 && !Finished; i++) Do("drive 10"); Do("frames 2"); }

        /// <summary>Held still while the computer racers pull away, the player finishes behind them.</summary>
        void LoseTheRace() { Do("frames 240"); DriveToTheFinish(); }

        /// <summary>Ends the race with the racers where they stand, as the player's car does when it crosses the line.</summary>
        static void FinishHere()
        {
            // Taking the prefab from the player car's engine gives the same results screen the car
            // opens itself.
            Object.Instantiate(GameObject.FindWithTag(CWConstants.PlayerTag).GetComponent<PlayerCar_Engine>().afterRaceGUIPrefab);
            Engine.Frames(2);
        }

        /// <summary>
        /// Matches any drawn text that contains part, which lets a test find one line of a message
        /// with embedded newlines.
        /// </summary>
        static bool Showing(string part) { return GUI.screen.Any(d => d.text.Contains(part)); }

        /// <summary>
        /// A key that was never set reads as 0, which is PlayerPrefs.GetInt's default.
        /// </summary>
        static int Prefs(string key) { return PlayerPrefs.GetInt(key); }

        [Fact]
        public void AWonChampionshipRaceSavesThePointsAndOpensTheNextTrack()
        {
            Start();
            PlayerPrefs.SetInt(CWConstants.playerScore, 100);
            Race(CWConstants.SCENE_ENUM.HELVETIA_DAY, CWConstants.startChampionship, 1);
            DriveToTheFinish();
            Assert.True(Showing("YOU WON! \n YOU HAVE UNLOCKED A NEW CHARIOT."));
            // The score goes from 100 to 150 because first place adds 50, the top value in the
            // points test below.
            Assert.Equal(150, Prefs(CWConstants.playerScore));
            Assert.Equal(1, Prefs("HELVETIA_DAYISWON"));
            // A win clears this slot, while a loss leaves it set, as the lost-race test checks.
            Assert.False(LevelInfo.instance.championship[1]);
            var items = Menu_Objects_Manager._instance;
            // The win opens item 1 of both chariots and horses, but chariot 2 stays locked.
            Assert.True(items.GetUnLock(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS, 1));
            Assert.True(items.GetUnLock(Menu_Objects_Manager.OBJECTTYPE.HORSES, 1));
            Assert.False(items.GetUnLock(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS, 2));

            Do("click MAIN MENU");
            Assert.Equal("MAIN_MENU", Scene);
            Do("click Game Mode", "click Singleplayer", "click Start Championship");
            // Back in the championship menu, the next track's picture is offered for selection.
            Assert.Contains(GUI.screen, d => d.image == "Level2");
            Assert.True(Shows("SELECT"));
        }

        [Fact]
        public void NextLeadsThroughTheWinsPagesAndContinueGoesThroughThePurchaseGateToTheNextTrack()
        {
            Start();
            Race(CWConstants.SCENE_ENUM.HELVETIA_DAY, CWConstants.startChampionship, 1);
            DriveToTheFinish();
            // The first championship win unlocks exactly this one achievement, and the
            // achievements view is shown.
            Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_01" }, PlayGameServices.unlockedAchievements);
            Assert.Contains("achievements", PlayGameServices.shown);

            Do("click NEXT");
            Assert.True(Showing("YOU HAVE UNLOCKED A FASTER HORSE."));
            Do("click NEXT", "click NEXT");
            Assert.True(Shows("UPLOAD ACHIEVEMENTS & TROPHIES"));
            Do("click Achievementfacebook");
            // The single Facebook post ends with the track name and the 50 points just won.
            Assert.EndsWith(" HELVETIA_DAY Scored 50 points", Assert.Single(Facebook.posts).message);
            Do("click NEXT", "click applifierlogo");
            Assert.Equal(1, Everyplay.sharingShown);

            // Single player not bought: the monetization screen, where a video lets the championship go on.
            Do("click CONTINUE CHAMPIONSHIP");
            Assert.True(Shows("UNLOCK THE GAME"));
            Do("click WATCH VIDEO");
            Assert.Equal(1, UnityAds.videosShown);
            // After the video, play goes on to the following track.
            Assert.Equal("HELVETIA_NIGHT", Scene);

            // Bought: straight on to the next track.
            LevelInfo.instance.singlePlayer = true;
            // The scene was already loaded by the continue button, so only Go is needed here, not
            // Race.
            Go(1);
            DriveToTheFinish();
            Do("click NEXT", "click NEXT", "click NEXT", "click NEXT", "click CONTINUE CHAMPIONSHIP");
            Assert.Equal("GAUL_DAY", Scene);
            // The count is still 1, so the bought path showed no further video.
            Assert.Equal(1, UnityAds.videosShown);
            Assert.Equal(1, Prefs("HELVETIA_NIGHTISWON"));
            // Two wins at 50 each give 100, because this test set no starting score.
            Assert.Equal(100, Prefs(CWConstants.playerScore));
        }

        [Fact]
        public void ALostChampionshipRaceOffersTheRetryThroughAVideoUnlessBought()
        {
            Start();
            Race(CWConstants.SCENE_ENUM.HELVETIA_DAY, CWConstants.startChampionship, 1);
            LoseTheRace();
            Assert.True(Shows("YOU LOST"));
            // A loss writes no won flag for the track.
            Assert.Equal(0, Prefs("HELVETIA_DAYISWON"));
            Assert.True(LevelInfo.instance.championship[1]);

            Do("click PLAY LEVEL AGAIN");
            Assert.True(Shows("UNLOCK THE GAME"));
            Do("click WATCH VIDEO");
            Assert.Equal(1, UnityAds.videosShown);
            Assert.Equal("HELVETIA_DAY", Scene);
            // The retry reloads the same track, and "4" shows that a fresh countdown has begun.
            Assert.Equal("4", Options._instance.Counter);

            LevelInfo.instance.singlePlayer = true;
            Go(1);
            LoseTheRace();
            Do("click PLAY LEVEL AGAIN");
            Assert.Equal("HELVETIA_DAY", Scene);
            Assert.Equal("4", Options._instance.Counter);
            // Once the game is bought, the retry reloads without another video.
            Assert.Equal(1, UnityAds.videosShown);
        }

        [Fact]
        public void TheTimeTrialListsItsLapsAndGoesAgainOnOrBackToTheMenu()
        {
            Start();
            Race(CWConstants.SCENE_ENUM.HELVETIA_DAY, CWConstants.timeTrail, 2);
            DriveToTheFinish();
            // The screen lists one "Lap n - .. : .." line per lap, each time given as two
            // two-digit fields.
            var laps = GUI.screen.Where(d => d.text.StartsWith("Lap ")).Select(d => d.text).ToArray();
            Assert.Equal(2, laps.Length);
            Assert.Matches(@"^Lap 1 - \d\d : \d\d$", laps[0]);
            Assert.Matches(@"^Lap 2 - \d\d : \d\d$", laps[1]);
            Do("click TRY AGAIN");
            Assert.Equal("HELVETIA_DAY", Scene);
            Assert.Equal("4", Options._instance.Counter);

            Go(1);
            DriveToTheFinish();
            Do("click TRY NEXT LEVEL");
            // In time trial, moving on to the next track goes through a video.
            Assert.Equal(1, UnityAds.videosShown);
            Assert.Equal("HELVETIA_NIGHT", Scene);

            Go(1);
            DriveToTheFinish();
            var save = Path.Combine(folder, "LevelInfo.dat");
            // Finishing a race alone writes no save file; it appears only once MAIN MENU is
            // clicked.
            Assert.False(File.Exists(save));
            Do("click MAIN MENU");
            Assert.Equal("MAIN_MENU", Scene);
            Assert.True(File.Exists(save));
        }

        [Fact]
        public void TheChampionsEndingPagesThroughItsPicturesBackToTheMenu()
        {
            Start();
            // Every track except the last is marked won, both in PlayerPrefs and in
            // CWConstants.isLevelWon.
            for (int i = 0; i < CWConstants.levelNames.Length - 1; i++)
            {
                PlayerPrefs.SetInt(CWConstants.levelNames[i] + "ISWON", 1);
                CWConstants.isLevelWon[i].bWon = true;
            }
            Race(CWConstants.SCENE_ENUM.EGYPT_NIGHT, CWConstants.startChampionship, 1);
            DriveToTheFinish();
            Assert.True(CWConstants.isChampion);
            // Settle lets the switch to the STORYBOARD scene run before the check.
            Host.Settle();
            Assert.Equal("STORYBOARD", Scene);
            foreach (var picture in new[] { "Ending1", "Ending2", "Ending3" })
            {
                Assert.Contains(GUI.screen, d => d.image == picture);
                // Each of the three pictures is paged by NEXT, and the final NEXT returns to the
                // main menu.
                Do("click NEXT");
            }
            Assert.Equal("MAIN_MENU", Scene);
        }

        [Fact]
        public void ThePointsGoByPlaceAndAddUpInTheSavedScore()
        {
            Start();
            // Third place adds 10, so 40 becomes the 50 checked below.
            PlayerPrefs.SetInt(CWConstants.playerScore, 40);
            Race(CWConstants.SCENE_ENUM.HELVETIA_DAY, CWConstants.startChampionship, 1);
            // On the grid the player stands third.
            FinishHere();
            var order = GameObject.FindWithTag(CWConstants.OptionsTag).GetComponent<PositionInRace>().GetRacerPoints();
            // GetRacerPoints lists the racers by place, scoring 50, 30 and 10.
            Assert.Equal(new[] { 50, 30, 10 }, order.Select(r => r.GetComponent<RacerDetails>().getScore()));
            Assert.True(order[2].GetComponent<RacerDetails>().isPlayer());
            Assert.Equal(50, Prefs(CWConstants.playerScore));
            Assert.True(Shows("YOU LOST"));
        }

        [Fact]
        public void TheResultMusicPlaysOnlyWithTheMusicOn()
        {
            Start();
            Race(CWConstants.SCENE_ENUM.HELVETIA_DAY, CWConstants.startChampionship, 1);
            FinishHere();
            // With no music preference set, the results screen plays its music.
            Assert.True(GameObject.FindWithTag(CWConstants.afterRaceGUITag).audio.isPlaying);

            // With music turned off, the results screen in both modes stays silent.
            PlayerPrefs.SetInt(CWConstants.isMusicTurnedOff, 1);
            foreach (var mode in new[] { CWConstants.startChampionship, CWConstants.timeTrail })
            {
                Race(CWConstants.SCENE_ENUM.HELVETIA_DAY, mode, 1);
                FinishHere();
                Assert.False(GameObject.FindWithTag(CWConstants.afterRaceGUITag).audio.isPlaying);
            }
        }

        [Fact]
        public void TheNextTrackAfterTheLastWrapsToTheFirstAndTheLastWinOpensNoneBeyond()
        {
            Start();
            // This is a bare component, created outside any race, that only computes track
            // indices.
            var results = new GameObject("AfterRaceGUI").AddComponent<AfterRaceGUI>();
            // The last track returns itself, and the loading screen gives the first track.
            Assert.Equal((int)CWConstants.SCENE_ENUM.EGYPT_NIGHT, results.GetNextLevel((int)CWConstants.SCENE_ENUM.EGYPT_NIGHT));
            Assert.Equal((int)CWConstants.SCENE_ENUM.HELVETIA_DAY, results.GetNextLevel((int)CWConstants.SCENE_ENUM.LOADING_SCREEN));

            var info = LevelInfo.instance;
            info.selectedLevelidx = (int)CWConstants.SCENE_ENUM.EGYPT_DAY;
            info.UnlockNextLevel();
            info.selectedLevelidx = (int)CWConstants.SCENE_ENUM.EGYPT_NIGHT;
            info.UnlockNextLevel();
            // Unlocking after both Egypt tracks leaves slots 1 to 6 set, while 0 and 7 stay clear.
            Assert.Equal(new[] { false, true, true, true, true, true, true, false }, info.championship);
        }

        [Fact]
        public void ATrophyGoesOnlyToTheExactScoreItIsListedFor()
        {
            Start();
            // Third place adds 10, which gives 200, the exact score this trophy is listed for.
            PlayerPrefs.SetInt(CWConstants.playerScore, 190);
            Race(CWConstants.SCENE_ENUM.HELVETIA_DAY, CWConstants.startChampionship, 1);
            FinishHere();
            Assert.Equal(new[] { "YOUR_TROPHY_ID_01" }, PlayGameServices.unlockedAchievements);
            Assert.Equal(200, PlayGameServices.submittedScores.Last().Value);

            // Here 195 plus 10 gives 205, which has no trophy, so the single earlier unlock is all
            // there is.
            PlayerPrefs.SetInt(CWConstants.playerScore, 195);
            Race(CWConstants.SCENE_ENUM.HELVETIA_DAY, CWConstants.startChampionship, 1);
            FinishHere();
            Assert.Equal(205, PlayGameServices.submittedScores.Last().Value);
            Assert.Single(PlayGameServices.unlockedAchievements);
        }
    }
}
