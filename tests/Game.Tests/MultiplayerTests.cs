using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MultiplayerTests : GameTest
    {
        /// <summary>Starts, buys multiplayer (a test's own payment) and opens the multiplayer screen.</summary>
        void OpenMultiplayer()
        {
            Start();
            BillingStore.SetPaid("multiplayer");
            Do("click Game Mode", "click Multiplayer", "click BUY MULTIPLAYER", "click BACK", "click Multiplayer");
            Assert.True(Shows("MULTIPLAYER"));
        }

        /// <summary>Alice creates the room Arena and goes into its race on the first track with the first chariot.</summary>
        void CreateRoomAndRace()
        {
            OpenMultiplayer();
            Do("type Alice", "click Real Time", "click CREATE GAME", "type #1 Arena", "click Create Game", "click SELECT", "click SELECT");
        }

        /// <summary>Joins the first room that the JOIN GAME screen lists, with the first chariot.</summary>
        void JoinListedRoom(string room)
        {
            OpenMultiplayer();
            Do("room " + room, "click Real Time", "click JOIN GAME", "click JOIN", "click SELECT");
        }

        /// <summary>
        /// What the network makes on this client of a prefab that another player instantiated: a
        /// copy whose views are not this client's.
        /// </summary>
        static GameObject OthersCopy(string prefab, Vector3 position)
        {
            var views = ((GameObject)Resources.Load(prefab)).GetComponentsInChildren<PhotonView>(true);
            foreach (var v in views) v.isMine = false;
            try { return (GameObject)Object.Instantiate(Resources.Load(prefab), position, Quaternion.identity); }
            finally { foreach (var v in views) v.isMine = true; }
        }

        static GameObject Car { get { return GameObject.FindWithTag(CWConstants.PlayerTag); } }

        [Fact]
        public void WithoutThePurchaseMultiplayerOpensTheMonetizationScreen()
        {
            Start();
            Do("click Game Mode", "click Multiplayer");
            Assert.True(Shows("UNLOCK THE GAME"));
            Do("click BUY MULTIPLAYER", "click BACK");
            Assert.True(Shows("GAME MODE"));
            Assert.False(LevelInfo.instance.multiplayer);
        }

        [Fact]
        public void CreatingARoomOpensTheLevelsAndTheCreatorLoadsTheRace()
        {
            OpenMultiplayer();
            Do("type Alice", "click Real Time", "click CREATE GAME", "type #1 Arena", "type #2 9", "click Create Game");
            Assert.Equal("Alice", PlayerPrefs.GetString("playerName"));
            Assert.Equal(4, PlayerPrefs.GetInt(CWConstants.NoOfPlayerInMultiPlayer));
            Assert.Equal("Arena", PhotonNetwork.room.name);
            Assert.True(Shows("SELECT LEVEL"));
            Do("click SELECT", "click SELECT");
            Assert.Equal(0, PlayerPrefs.GetInt(CWConstants.selectedMultiplayer_Chariot));
            Assert.Equal("HELVETIA_DAY", Scene);

            // The match maker made the racer of the chosen chariot at the first slot, turned by this
            // track's rule; it carries the player's name and keeps its camera.
            Assert.Equal("Multiplayer_Player0(Clone)", Car.name);
            var slot = GameObject.Find("Slot1").transform;
            Assert.Equal(slot.position, Car.transform.position);
            Assert.Equal(Quaternion.Euler(slot.localEulerAngles.x, slot.localEulerAngles.y - 40, slot.localEulerAngles.z), Car.transform.localRotation);
            Do("frames 1");
            Assert.Equal("Alice", Car.GetComponent<RacerDetails>().GetRacerName());
            Assert.Same(Camera.main, Car.GetComponentInChildren<Camera>());
            // The master's Options made the carrier of the track index.
            Assert.Equal((int)CWConstants.SCENE_ENUM.HELVETIA_DAY, GameObject.Find("DataSerializer(Clone)").GetComponent<DataSerializer>().index);
        }

        [Fact]
        public void JoiningAListedRoomTakesThePlayerToTheNextSlotInTheRaceItsMasterIsIn()
        {
            JoinListedRoom("Arena 1 4 GAUL_DAY");
            Assert.Equal("GAUL_DAY", Scene);
            Assert.Equal("Arena", PhotonNetwork.room.name);
            Assert.False(PhotonNetwork.isMasterClient);
            Assert.Equal(GameObject.Find("Slot2").transform.position, Car.transform.position);
        }

        [Fact]
        public void TurnBasedRacesAloneInAOnePlayerRoomAndItsQuitDialogDisconnects()
        {
            OpenMultiplayer();
            // An emptied name falls back to the device's name, which is saved.
            Do("type Bob", "type ");
            Assert.Equal(SystemInfo.deviceName, PlayerPrefs.GetString("playerName"));
            Do("click Turn Based");
            Assert.Equal(1, PhotonNetwork.room.maxPlayers);
            Do("click SELECT", "click SELECT");
            Assert.Equal("HELVETIA_DAY", Scene);
            Assert.Single(GameObject.FindGameObjectsWithTag(CWConstants.PlayerTag));
            Assert.Empty(GameObject.FindGameObjectsWithTag(CWConstants.AITag));
            Assert.Equal(SystemInfo.deviceName, Car.GetComponent<RacerDetails>().GetRacerName());

            Do("touch Menu", "release");
            Assert.True(Shows("Do You Want to Quit"));
            Do("click Yes");
            Assert.Equal("MAIN_MENU", Scene);
            Assert.Contains("Disconnect", PhotonNetwork.log);
        }

        [Fact]
        public void AWonMultiplayerRaceShowsItsPagesAndTrophyAndItsMainMenuDisconnects()
        {
            CreateRoomAndRace();
            // The 50 points of this win bring the saved score to the first trophy's.
            PlayerPrefs.SetInt(CWConstants.playerScore, 150);
            // A race of no laps: it is over as the countdown ends.
            Options._instance.noOfLap = 0;
            Host.RunUntil(() => Shows("Result"), 400);
            Assert.True(Shows("YOU WON"));
            Assert.Null(PhotonNetwork.room);

            Do("click NEXT", "click Achievementfacebook");
            Assert.True(Shows("ACHIEVEMENTS"));
            Assert.Equal(CWConstants.heyzapAchievmentId[CWConstants.heyzapTropiesId[200]] + " Level Won  Scored 50 points", Prime31.Facebook.posts.Last().message);
            Assert.Contains(CWConstants.googlePlusTropiesId[200], PlayGameServices.unlockedAchievements);
            Do("click MAIN MENU");
            Assert.Equal("MAIN_MENU", Scene);
            Assert.Equal(new[] { "LeaveRoom", "Disconnect" }, PhotonNetwork.log.Where(l => l == "LeaveRoom" || l == "Disconnect"));
        }

        [Fact]
        public void WithTheMusicOffTheOnlineResultsPlayNone()
        {
            foreach (var mode in new[] { "click Real Time", "click Turn Based" })
            {
                OpenMultiplayer();
                PlayerPrefs.SetInt(CWConstants.isMusicTurnedOff, 1);
                Do(mode);
                if (mode == "click Real Time") Do("click CREATE GAME", "click Create Game");
                Do("click SELECT", "click SELECT");
                Options._instance.noOfLap = 0;
                Host.RunUntil(() => Shows("Result"), 400);
                Do("frames 2");
                Assert.False(GameObject.FindWithTag(CWConstants.afterRaceGUITag).audio.isPlaying);
            }
        }

        [Fact]
        public void ThePlayerCountIsRaisedFromZeroAndLettersCreateNoRoom()
        {
            OpenMultiplayer();
            Do("click Real Time", "click CREATE GAME", "type #2 ab", "click Create Game");
            Assert.Null(PhotonNetwork.room);
            Assert.True(Shows("CREATE GAME"));
            Do("type #2 0", "click Create Game");
            Assert.Equal(1, PhotonNetwork.room.maxPlayers);
            Assert.Equal(1, PlayerPrefs.GetInt(CWConstants.NoOfPlayerInMultiPlayer));
        }

        [Fact]
        public void ARandomJoinThatFindsNoOpenRoomCreatesOneAndGoesOnAsItsCreator()
        {
            OpenMultiplayer();
            Do("room Full 4 4 GAUL_DAY", "click Real Time", "click JOIN GAME", "click GO", "click SELECT");
            Assert.True(PhotonNetwork.isMasterClient);
            Assert.True(Shows("SELECT LEVEL"));
            Do("click SELECT", "click SELECT");
            Assert.Equal("HELVETIA_DAY", Scene);
        }

        [Fact]
        public void OutsideMultiplayerTheMatchMakerStaysOut()
        {
            Start();
            string shown = Do("click Game Mode", "click Singleplayer", "click Start Championship", "click SELECT", "click SELECT", "click SELECT", "click SELECT");
            Assert.Equal("HELVETIA_DAY", Scene);
            Assert.DoesNotContain("RandomMatchmaker", shown);
        }

        [Fact]
        public void AnotherPlayersRacerFollowsItsOwnersStreamAndRanksAsAComputerRacer()
        {
            CreateRoomAndRace();
            var other = OthersCopy("Multiplayer_Player1", GameObject.Find("Slot2").transform.position);
            // Only the copy is moved by the stream: its body turns kinematic, its smoothing stays on, and then its camera goes off.
            Assert.True(other.rigidbody.isKinematic && other.GetComponent<CubeLerp>().enabled && other.GetComponent<CubeExtra>().enabled);
            Assert.False(Car.GetComponent<CubeLerp>().enabled || Car.GetComponent<CubeExtra>().enabled);
            Do("frames 1");
            Assert.False(other.transform.Find("Main Camera").gameObject.activeSelf);
            Assert.Equal(CWConstants.AITag, other.tag);
            Assert.False(other.GetComponent<RacerDetails>().isPlayer());
            Assert.Contains(other, GameObject.FindWithTag(CWConstants.OptionsTag).GetComponent<PositionInRace>().GetRacerPoints());

            // The own racer at the first slot writes its place; the copy takes its turn at once and glides to its place.
            var written = new PhotonStream(true);
            Car.GetComponent<CubeLerp>().OnPhotonSerializeView(written, null);
            other.GetComponent<CubeLerp>().OnPhotonSerializeView(written.ToReading(), null);
            Assert.Equal(Car.transform.rotation, other.transform.rotation);
            Do("frames 1");
            Assert.NotEqual(Car.transform.position, other.transform.position);
            Do("frames 3");
            Assert.Equal(Car.transform.position, other.transform.position);

            // Two places that reach it in one frame keep it where a place can be.
            foreach (float step in new[] { 1f, 2f })
            {
                var place = new PhotonStream(true);
                Vector3 position = Car.transform.position + Vector3.forward * step;
                Quaternion rotation = Quaternion.identity;
                place.Serialize(ref position);
                place.Serialize(ref rotation);
                other.GetComponent<CubeExtra>().OnPhotonSerializeView(place.ToReading(), null);
            }
            Do("frames 1");
            Assert.True(float.IsFinite(other.transform.position.x) && float.IsFinite(other.transform.position.z));

            // Once the race starts, its body stays with the stream.
            Host.RunUntil(() => Options._instance.Counter == "", 400);
            Do("frames 2");
            Assert.True(other.rigidbody.isKinematic);

            // Its owner's buffered spawn makes the chariot on this client too, with the owner's view.
            var chariot = new GameObject("NetworkChariot");
            chariot.AddComponent<PhotonView>();
            other.GetComponent<RacerController>().SetChariot(chariot);
            other.GetPhotonView().RPC("SpawnOnNetwork", PhotonTargets.AllBuffered, other.transform.position, other.transform.rotation, 77);
            Assert.Equal(77, other.transform.Find("NetworkChariot(Clone)").GetComponent<PhotonView>().viewID);
        }

        [Fact]
        public void TheMastersTrackIndexGoesThroughTheStreamToAJoinersOptions()
        {
            // A master races on the second track: its DataSerializer writes that track's index.
            OpenMultiplayer();
            Do("click Real Time", "click CREATE GAME", "click Create Game", "click ForwardArrow", "click SELECT", "click SELECT");
            var written = new PhotonStream(true);
            GameObject.Find("DataSerializer(Clone)").GetComponent<DataSerializer>().OnPhotonSerializeView(written, null);

            // In another run a player joins that room; its Options waits for the copy of the master's DataSerializer.
            JoinListedRoom("Arena 1 4 HELVETIA_NIGHT");
            Assert.Equal((int)CWConstants.SCENE_ENUM.HELVETIA_DAY, LevelInfo.instance.selectedLevelidx);
            OthersCopy("DataSerializer", Vector3.zero).GetComponent<DataSerializer>().OnPhotonSerializeView(written.ToReading(), null);
            Do("frames 2");
            Assert.Equal((int)CWConstants.SCENE_ENUM.HELVETIA_NIGHT, LevelInfo.instance.selectedLevelidx);
        }
    }
}
