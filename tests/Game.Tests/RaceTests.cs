/*
 * Runs championship races on HELVETIA_DAY through the loading screen and checks the rules of a
 * race: the grid and countdown, laps and finishing order, turbo coins and speed, resets, computer
 * racers' sensors, spawners, an older touch button and the pause menu. Race writes the picks and
 * mode into PlayerPrefs, CWConstants and LevelInfo, then asks the loading manager to load the
 * track. Go runs frames until the countdown text is empty. Car and Computers look the racers up
 * again on every use, so they stay valid after a restart loads the scene anew. Ahead gives a car's
 * distance along its own heading from a point.
 */
using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RaceTests : GameTest
    {
        /// <summary>Starts the game and goes to the first track's championship race with the first picks, through the loading screen.</summary>
        void Race()
        {
            Start();
            // All three picks are 0, so the player gets the first parts. The lineup test checks
            // that no computer racer gets these same parts.
            foreach (var pick in new[] { "chariot", "horse", "charioteer" }) PlayerPrefs.SetInt(pick, 0);
            CWConstants.gameMode = CWConstants.startChampionship;
            // The mode is set both in CWConstants and in PlayerPrefs. A later test leaves the
            // saved key out on purpose.
            PlayerPrefs.SetString(CWConstants.gameMode, CWConstants.startChampionship);
            LevelInfo.instance.type = GameType.championship;
            LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.HELVETIA_DAY;
            // SendMessage reaches LoadNextLevel by name on the loading manager's object, and the
            // track's enum value is the level to load.
            GameObject.FindWithTag(CWConstants.levelLoadingManagerTag).SendMessage("LoadNextLevel", (int)CWConstants.SCENE_ENUM.HELVETIA_DAY);
            Host.Settle();
        }

        /// <summary>
        /// Counter becomes empty after the countdown has shown "Go!". The frame limit is 400.
        /// </summary>
        static void Go() { Host.RunUntil(() => Options._instance.Counter == "", 400); }

        static PlayerCar_Engine Car { get { return GameObject.FindWithTag(CWConstants.PlayerTag).GetComponent<PlayerCar_Engine>(); } }

        /// <summary>
        /// The racers come in the order RaceManager.GetAI returns them, which the lineup test
        /// matches to spawn points 0 and 1.
        /// </summary>
        static AICar_Engine[] Computers { get { return GameObject.FindWithTag(CWConstants.raceManager).GetComponent<RaceManager>().GetAI().Select(g => g.GetComponent<AICar_Engine>()).ToArray(); } }

        /// <summary>
        /// This is the dot product of the car's move from the point with the car's forward. For
        /// example, moving 12 units straight ahead gives 12, and backing 3 units gives -3.
        /// </summary>
        static float Ahead(Transform car, Vector3 from) { return Vector3.Dot(car.position - from, car.forward); }

        [Fact]
        public void TheRacersLineUpAndTheCountdownHoldsThemUntilItClears()
        {
            Race();
            // The SpawnPoint children are taken in hierarchy order: the player stands on the
            // third, and the computer racers on the first two.
            var spawns = GameObject.Find("SpawnPoint").transform.Cast<Transform>().ToArray();
            Assert.Equal(spawns[2].position, Car.transform.position);
            Assert.Equal(new[] { spawns[0].position, spawns[1].position }, Computers.Select(c => c.transform.position));
            Assert.Equal("Charioteer1", Car.GetComponent<RacerDetails>().GetRacerName());
            Assert.DoesNotContain(Computers, c => c.GetComponent<RacerDetails>().GetRacerName() == "Charioteer1" || c.transform.Find("Horse1(Clone)") || c.transform.Find("AIChariot1(Clone)"));

            // Each frame adds the Counter text only when it differs from the last one recorded, so
            // the list is the sequence of distinct texts.
            var counts = new List<string> { Options._instance.Counter };
            Host.RunUntil(() =>
            {
                if (counts.Last() != Options._instance.Counter) counts.Add(Options._instance.Counter);
                return Options._instance.Counter == "";
            }, 400);
            Assert.Equal(new[] { "4", "3", "2", "1", "0", "Go!", "" }, counts);
            // The countdown held the player still on its spawn point.
            Assert.Equal(spawns[2].position, Car.transform.position);
            // Each computer racer steers toward the side its waypoint lies on.
            Assert.All(Computers, c => Assert.Equal(System.Math.Sign(c.transform.InverseTransformPoint(c.Targets[c.TargetNumber].position).x), System.Math.Sign(c.SteerValue)));

            Do("drive 90");
            Assert.True(Ahead(Car.transform, spawns[2].position) > 10);
            // After 90 frames of driving, every racer is more than 10 units ahead of its own spawn
            // point; Zip pairs computer racer i with spawns[i].
            Assert.All(Computers.Zip(spawns), p => Assert.True(Ahead(p.First.transform, p.Second.position) > 10));
        }

        [Fact]
        public void ADrivenRaceFinishesOnceAfterTheLapTotalWithTheRacersInOrder()
        {
            Race();
            int finishes = 0;
            // The handler is attached before the race starts, so it counts every
            // RaceFinishedEvent.
            PlayerCar_Engine.RaceFinishedEvent += () => finishes++;
            var lapLabel = GameObject.Find("LapLabel(Clone)").GetComponent<TextMesh>();
            Go();
            // Drives in 10-frame steps until the first finish, for at most 4000 frames.
            for (int i = 0; i < 400 && finishes == 0; i++) Do("drive 10");

            Assert.Equal(3, Car.GetPlayerCurrentLap());
            // With three laps, the finished car's lap count and label both read 3.
            Assert.Equal("Lap - 3 / 3", lapLabel.text);
            // A lap time other than 00:00 shows that the lap timer ran.
            Assert.DoesNotContain("00:00", Car.GetComponent<RacerDetails>().GetLapTime());
            var order = GameObject.FindWithTag(CWConstants.OptionsTag).GetComponent<PositionInRace>().GetRacerPoints();
            Assert.Equal(Car.gameObject, order[0]);
            // The computer racer on the inner lane has come further.
            Assert.Equal(new[] { Car.gameObject, Computers[1].gameObject, Computers[0].gameObject }, order);
            Assert.True(Shows("Result"));

            // The computer racers drive on; the race stays finished and the order stays.
            Do("drive 300");
            // Later frames fire no second finish, add no second after-race GUI and leave the order
            // unchanged.
            Assert.Equal(1, finishes);
            Assert.Single(GameObject.FindGameObjectsWithTag(CWConstants.afterRaceGUITag));
            Assert.Equal(order, GameObject.FindWithTag(CWConstants.OptionsTag).GetComponent<PositionInRace>().GetRacerPoints());
        }

        [Fact]
        public void TheFirstToFinishRanksFirstAndALappedPlayerByTheDistanceItCovered()
        {
            Race();
            // Two laps make the lapped situation arrive sooner.
            Options._instance.noOfLap = 2;
            Go();
            // Backing off, the player falls a lap behind: it has just begun its last lap when the first computer racer finishes.
            Do("touch Brake", "drive 488", "release");
            // Driving stops as soon as one computer racer reaches lap 2, that is, finishes.
            for (int i = 0; i < 300 && Computers.All(c => c.currentLap < 2); i++) Do("drive 10");
            var finisher = Computers.Single(c => c.currentLap == 2);
            Assert.Equal(1, Car.GetPlayerCurrentLap());
            // The finisher ranks first and the other computer racer second. The player, still on
            // lap 1, ranks last by distance.
            Assert.Equal(new[] { finisher.gameObject, Computers.Single(c => c != finisher).gameObject, Car.gameObject }, GameObject.FindWithTag(CWConstants.OptionsTag).GetComponent<PositionInRace>().GetRacerPoints());
        }

        [Fact]
        public void ACoinPickedUpInItsLaneCountsAndTheTurboSpendsItForAWhile()
        {
            Race();
            // The bar's _Cutoff starts at 1 and drops as coins are collected.
            var bar = GameObject.Find("TurboBar").GetComponent<Renderer>().material;
            Go();
            // Steer into the left lane, where the coins slide to.
            Do("tilt -0.5", "drive 40", "tilt 0");
            // Drives in 5-frame steps until the cutoff changes, for at most 80 steps.
            for (int i = 0; i < 80 && bar.GetFloat("_Cutoff") == 1; i++) Do("drive 5");
            // One coin brings the cutoff to 0.8, compared to three decimal places.
            Assert.Equal(0.8f, bar.GetFloat("_Cutoff"), 3);

            Do("touch Turbo", "release");
            Assert.Equal(13, Car.SpeedLevel);
            Assert.Equal(1f, bar.GetFloat("_Cutoff"));
            Do("drive 100");
            Assert.Equal(13, Car.SpeedLevel);
            Do("drive 20");
            // The turbo spends the coin, so the cutoff returns to 1. SpeedLevel holds 13 for at
            // least 100 frames and is back to 8 by 120.
            Assert.Equal(8, Car.SpeedLevel);
        }

        /// <summary>Puts a turbo coin where the player's car is, for it to pick up, and fires the turbo.</summary>
        void Turbo()
        {
            // Moving the coin onto the car makes sure it is picked up in the next frame.
            GameObject.FindWithTag(CWConstants.TurboCoinTag).transform.position = Car.transform.position;
            Do("frames 1", "touch Turbo", "release");
        }

        [Fact]
        public void ATurboSpeedsTheCarUpAndAfterItTheCarRacesAtThePowerItHadBefore()
        {
            Race();
            Go();
            Do("drive 240");
            float speed = Car.CurrentSpeed;
            Turbo();
            Do("drive 60");
            Assert.True(Car.CurrentSpeed > 1.5f * speed);
            Do("drive 360");
            // During the turbo the speed must be more than 1.5 times the earlier speed. 360 frames
            // later it must be within 0.5 of that earlier speed.
            Assert.Equal(speed, Car.CurrentSpeed, 0.5f);
        }

        [Fact]
        public void ALapBegunDuringATurboHasItsCoinsOnTheTrackOnceTheTurboEnds()
        {
            Race();
            Go();
            // Drives until the car's target waypoint is 14 or more, so that the turbo is still
            // running when the next lap starts.
            for (int i = 0; i < 200 && Car.TargetNumber < 14; i++) Do("drive 10");
            Turbo();
            for (int i = 0; i < 100 && Car.GetPlayerCurrentLap() == 0; i++) Do("drive 5");
            // The lap has just begun and the turbo is still on.
            Assert.Equal(13, Car.SpeedLevel);
            for (int i = 0; i < 100 && Car.SpeedLevel == 13; i++) Do("drive 5");
            Do("drive 60");
            // After the turbo ends and 60 more frames pass, the new lap's coins must lie at
            // heights between 0 and 1.
            var coins = GameObject.Find("TurboCoinRoot").transform.Cast<Transform>().ToArray();
            Assert.NotEmpty(coins);
            Assert.All(coins, c => Assert.InRange(c.position.y, 0f, 1f));
        }

        [Fact]
        public void ALapCountsOnlyAfterItsTriggerWaypoints()
        {
            Race();
            Go();
            // Backing over the last waypoint and driving over it again is no lap.
            Do("touch Brake", "drive 60", "release");
            // Backing off at the start makes the last waypoint (count - 1) the target.
            Assert.Equal(Car.GetWaypointCount() - 1, Car.TargetNumber);
            for (int i = 0; i < 100 && Car.TargetNumber != 1; i++) Do("drive 5");
            Assert.Equal(1, Car.TargetNumber);
            // Crossing that waypoint again, up to target 1, does not count a lap.
            Assert.Equal(0, Car.GetPlayerCurrentLap());

            // Round the track past the triggers it is one.
            var heading = new List<int>();
            for (int i = 0; i < 400 && Car.GetPlayerCurrentLap() == 0; i++) { Do("drive 5"); heading.Add(Car.TargetNumber); }
            Assert.Equal(1, Car.GetPlayerCurrentLap());
            // The targets passed on the way must include the trigger waypoints 4, 8 and 12 before
            // the lap counts.
            Assert.Superset(new HashSet<int> { 4, 8, 12 }, new HashSet<int>(heading));
        }

        [Fact]
        public void AResetPutsTheCarOnItsWaypointAtMostEveryThreeSeconds()
        {
            Race();
            Go();
            Do("drive 40", "touch Reset");
            // A reset after 40 frames puts the car on its current target waypoint.
            Assert.Equal(Car.Targets[Car.TargetNumber].position, Car.transform.position);
            Do("release", "drive 20", "touch Reset");
            // A second reset 20 frames later moves nothing. After 40 more frames, a third reset
            // works again.
            Assert.NotEqual(Car.Targets[Car.TargetNumber].position, Car.transform.position);
            Do("release", "drive 40", "touch Reset");
            Assert.Equal(Car.Targets[Car.TargetNumber].position, Car.transform.position);
        }

        [Fact]
        public void TheComputerRacersBackOffTurnAndIgnoreIconsOnTheirSensors()
        {
            Race();
            var blocked = Computers[0];
            var start = blocked.transform.position;
            var rock = new GameObject("Rock");
            rock.AddComponent<BoxCollider>();
            // A rock 4 units ahead of Computers[0], and 1 up, blocks it from the start.
            rock.transform.position = blocked.transform.TransformPoint(new Vector3(0, 1, 4));
            // Layer 2 is Unity's Ignore Raycast layer. The icon sits the same distance ahead of
            // Computers[1].
            var icon = new GameObject("Icon") { layer = 2 };
            icon.AddComponent<BoxCollider>();
            icon.transform.position = Computers[1].transform.TransformPoint(new Vector3(0, 1, 4));

            // Of two things in a sensor, one leaves: the sensor still sees the other.
            var stones = new[] { new GameObject("StoneA"), new GameObject("StoneB") };
            foreach (var s in stones) { s.AddComponent<BoxCollider>(); s.transform.position = icon.transform.position; }
            Engine.Frames(2);
            // Lifting the first stone 50 units leaves the second one in the sensor, so the sensor
            // still reports "object detected".
            stones[0].transform.position += Vector3.up * 50;
            Engine.Frames(2);
            Assert.Equal("object detected", Computers[1].AIDetectOBJ.GetComponent<AIDetect>().FSInfo);
            // The second stone goes too, leaving only the icon in front.
            stones[1].transform.position += Vector3.up * 50;

            // Blocked at the start, it backs off; the icon stops no one.
            Go();
            Engine.Frames(5);
            // The blocked racer reverses and ends up behind its start.
            Assert.Equal("help_backward", blocked.AIinfo);
            Assert.True(Ahead(blocked.transform, start) < 0);
            Assert.Equal("clear", Computers[1].AIDetectOBJ.GetComponent<AIDetect>().FSInfo);
            // The icon leaves the sensor clear, and this racer drives forward.
            Assert.True(Computers[1].FLW.motorTorque > 0);

            // Something ahead on its left turns it right; ahead and on its left, it brakes and turns left.
            var driving = Computers[1];
            Engine.Frames(20);
            // The rock is set again on each of three frames so the sensors see it: 2 to the left
            // and 4.5 ahead gives a steer angle of 20.
            for (int i = 0; i < 3; i++) { rock.transform.position = driving.transform.TransformPoint(new Vector3(-2, 1, 4.5f)); Engine.Frame(); }
            Assert.Equal(20, driving.FLW.steerAngle);
            // Widened to 4 units at 1 to the left, the rock covers both the front and the left,
            // which gives a steer angle of -20 and a brake torque of 80.
            rock.GetComponent<BoxCollider>().size = new Vector3(4, 1, 1);
            for (int i = 0; i < 3; i++) { rock.transform.position = driving.transform.TransformPoint(new Vector3(-1, 1, 4.5f)); Engine.Frame(); }
            Assert.Equal(-20, driving.FLW.steerAngle);
            Assert.Equal(80, driving.BLW.brakeTorque);
        }

        [Fact]
        public void AComputerRacerThatBacksOverTheLineGainsNoLap()
        {
            Race();
            var blocked = Computers[0];
            var rock = new GameObject("Rock");
            rock.AddComponent<BoxCollider>();
            Go();
            // Kept blocked, it backs off over the line, behind the last waypoint.
            for (int i = 0; i < 80; i++)
            {
                // The rock is moved every frame, so it stays in front while the racer backs.
                rock.transform.position = blocked.transform.TransformPoint(new Vector3(0, 1, 4));
                Engine.Frame();
            }
            Assert.True(Ahead(blocked.transform, blocked.Targets[blocked.Targets.Length - 1].position) < 0);
            // Backed behind the last waypoint, and so across the line, the racer still has lap 0.
            Assert.Equal(0, blocked.currentLap);
        }

        [Fact]
        public void TheRacersAreMadeWithNoSavedModeAndFromAsManyPartsAsRacers()
        {
            Start();
            CWConstants.gameMode = CWConstants.startChampionship;
            LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.HELVETIA_DAY;
            GameObject.FindWithTag(CWConstants.levelLoadingManagerTag).SendMessage("LoadNextLevel", (int)CWConstants.SCENE_ENUM.HELVETIA_DAY);
            Host.Settle();
            // Without Race's saved mode, the race writes no key, and the player still gets a racer
            // name.
            Assert.False(PlayerPrefs.HasKey(CWConstants.gameMode));
            Assert.NotNull(GameObject.FindWithTag(CWConstants.PlayerTag).GetComponent<RacerDetails>().GetRacerName());

            // A race manager with three of each part for its three racers.
            Race();
            // A copy of the race manager gets exactly three of each part. One frame lets it build
            // its racers, and each of them needs a name.
            var manager = ((GameObject)Object.Instantiate(GameObject.FindWithTag(CWConstants.raceManager))).GetComponent<RaceManager>();
            manager.AIChariots = manager.AIChariots.Take(3).ToArray();
            manager.Horses = manager.Horses.Take(3).ToArray();
            manager.Charioteers = manager.Charioteers.Take(3).ToArray();
            Engine.Frame();
            Assert.All(manager.GetAI(), ai => Assert.NotNull(ai.GetComponent<RacerDetails>().GetRacerName()));
        }

        [Fact]
        public void TheCarSpawnerPutsEachCarOnADifferentSpawnPoint()
        {
            Start();
            var points = Enumerable.Range(0, 3).Select(i => new GameObject("SpawnPosition" + i).transform).ToArray();
            // The three points sit at x = 0, 10 and 20.
            for (int i = 0; i < points.Length; i++) points[i].position = new Vector3(10 * i, 0, 0);
            for (int run = 0; run < 10; run++)
            {
                // There are four cars and a count of 3, run ten times since a placement can come
                // out differently each run. Sorted by x, the first three cars must cover the three
                // points once each.
                var cars = Enumerable.Range(0, 4).Select(i => new GameObject("Car" + i)).ToArray();
                var spawner = new GameObject("CarSpawner").AddComponent<CarSpawner>();
                spawner.cars = cars;
                spawner.SpawnPositions = points;
                spawner.carsCount = 3;
                // Each run starts with a new empty list of generated cars.
                spawner.carsGenerated = new List<int>();
                Engine.Frame();
                Assert.Equal(points.Select(p => p.position), cars.Take(3).Select(c => c.transform.position).OrderBy(p => p.x));
            }
        }

        [Fact]
        public void AnOlderTouchButtonTakesNoTouchWhileHiddenAndDropsItsTooltipOffIt()
        {
            Race();
            var hud = GameObject.Find("HUDCamera");
            var g = new GameObject("OldButton");
            // The button sits 10 units in front of the HUD camera, with a collider for the touch
            // test.
            g.transform.position = hud.transform.position + new Vector3(0, 0, 10);
            g.AddComponent<Renderer>();
            g.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.5f);
            var button = g.AddComponent<buttonBehaviour>();
            button.GUICamera = hud.GetComponent<Camera>();
            button.bTouchButton = true;
            // Every event name except OnTouchDown is empty, so only a touch-down could change the
            // button.
            button.OnClick = button.OnHover = button.OnLostFocus = button.OnTouchRelease = "";
            // A touch-down would show it.
            button.OnTouchDown = "Show";
            Engine.Frame();
            Vector3 p = button.GUICamera.WorldToScreenPoint(g.transform.position);
            Input.touchList.Add(new Touch { position = new Vector2(p.x, p.y) });
            Engine.Frames(3);
            // A touch on the hidden button leaves it hidden.
            Assert.False(button.bVisible);

            // Shown and under the mouse it draws its tooltip, which goes once the mouse is over nothing.
            Input.touchList.Clear();
            // Touch mode is turned off so that the mouse position drives hover.
            button.bTouchButton = false;
            button.toolTipTexture = new Texture2D(32, 32) { name = "Tooltip" };
            button.Show();
            Input.mousePosition = p;
            Engine.Frames(2);
            Assert.Contains(GUI.screen, d => d.image == "Tooltip");
            // Three units above the button the mouse is over nothing, so the tooltip is gone after
            // two frames.
            Input.mousePosition = button.GUICamera.WorldToScreenPoint(g.transform.position + Vector3.up * 3);
            Engine.Frames(2);
            Assert.DoesNotContain(GUI.screen, d => d.image == "Tooltip");
        }

        [Fact]
        public void ThePauseMenuResumesRestartsTheTrackAndOpensFromTheGamepad()
        {
            Race();
            Go();
            Do("touch Menu", "release");
            Assert.True(Shows("Pause Menu"));
            var at = Car.transform.position;
            Do("frames 30");
            // While paused for 30 frames the car does not move; after Resume it does.
            Assert.Equal(at, Car.transform.position);
            Do("click Resume", "drive 5");
            Assert.False(Shows("Pause Menu"));
            Assert.NotEqual(at, Car.transform.position);

            Do("key Escape");
            Assert.True(Shows("Pause Menu"));
            // A gamepad is listed before the restart, and afterwards the countdown starts again at
            // "4".
            Input.joysticks = new[] { "NVIDIA Corporation NVIDIA Controller v01" };
            Do("click Restart");
            Assert.Equal("HELVETIA_DAY", Scene);
            Assert.Equal("4", Options._instance.Counter);
            // Gamepad button 1 opens the pause menu in the restarted race.
            Input.buttons.Add("joystick button 1");
            Do("frames 2");
            Assert.True(Shows("Pause Menu"));
            Input.buttons.Clear();
            Do("click Main Menu");
            Assert.Equal("MAIN_MENU", Scene);
        }
    }
}
