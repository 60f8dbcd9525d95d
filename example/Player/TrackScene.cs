/*
 * Builds a race track scene in code around a ring of sixteen waypoints on a circle of radius 100.
 * Track lays the waypoints and starting grid, registers the networked racer prefabs, then adds the
 * race manager, HUD camera, options, coin placement and ground, and calls Dress last. Every
 * position comes from WayPoint, through OnTrack for points along the loop and OnGrid for points
 * measured from the start. PlayerCar, MultiplayerCar and AICar each finish the body that Racer
 * builds by adding their own engine, which receives the four wheels in a fixed order.
 */
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        // The track: a loop of waypoints round a circle, on a flat ground collider.
        const int wayPointCount = 16;
        const float trackRadius = 100f;
        /// <summary>
        /// Sets the number of chariot, AI chariot, horse and charioteer prefabs, and of multiplayer
        /// racer prefabs, numbered 0 to 3.
        /// </summary>
        const int partCount = 4;

        // The eight tracks share one builder.
        static void Track(CWConstants.SCENE_ENUM level)
        {
            // The after-race choices go on through the menu screens, which wait here disabled.
            MenuObject(false);

            // Waypoint i is made at whole loop position i, so WayPoint0 is the point the starting
            // grid measures back from.
            var lapLine = Obj("LapLine", CWConstants.PlayerLapLine);
            for (int i = 0; i < wayPointCount; i++)
                Add<AICar_TargetCheck>(OnTrack("WayPoint" + i, i, 0, lapLine), c => c.SetSpeed = 40);
            Add<AITargets>(lapLine, a => { a.Targets = new Transform[0]; a.LineColor = "red"; });

            // The start line stands 4 behind waypoint 0 on the centre of the way, with no parent;
            // the spawn points follow at 8, 14 and 20 back: 4 left, 4 right and centred.
            OnGrid("StartLine", 4, 0, null).tag = CWConstants.StartLine;
            var spawn = Obj("SpawnPoint");
            OnGrid("Spawn1", 8, -4, spawn);
            OnGrid("Spawn2", 14, 4, spawn);
            OnGrid("Spawn3", 20, 0, spawn);

            // Multiplayer: the match maker puts this player's racer at its slot's point, made over
            // the network from Resources, as Options makes the carrier of the track index.
            var slots = Obj("MultiplayerSpawnPoints");
            // The slots form two rows of two, 8 and 14 back and 4 to either side; Slot1 takes the
            // same spot as Spawn1.
            Add<SpawnPoints>(slots, s => s.spawnPoints = new[] { OnGrid("Slot1", 8, -4, slots), OnGrid("Slot2", 8, 4, slots), OnGrid("Slot3", 14, -4, slots), OnGrid("Slot4", 14, 4, slots) });
            // Reads the SpawnPoints component added on the line above, so this line has to come
            // after it.
            Add<RandomMatchmaker>(Obj("RandomMatchmaker"), m => m.c_SpawnPoint = slots.GetComponent<SpawnPoints>());
            // Each key, Multiplayer_Player0 to 3, equals the name that MultiplayerCar gives its
            // prefab, and prefab i holds chariot MultiplayerChariot(i + 1).
            for (int i = 0; i < partCount; i++) Engine.RegisterResource("Multiplayer_Player" + i, MultiplayerCar(i));
            // The PhotonView's observed component is the DataSerializer added in the same
            // expression.
            Engine.RegisterResource("DataSerializer", Engine.Prefab("DataSerializer", g => Add<PhotonView>(g).observed = Add<DataSerializer>(g)));

            var raceManager = Obj("RaceManager", CWConstants.raceManager);
            Add<AudioSource>(raceManager, a => a.playOnAwake = false);
            Add<RaceManager>(raceManager, r =>
            {
                // Each list holds four prefabs named with 1 to 4, such as Chariot1 to Chariot4;
                // only the horses get the animation components.
                r.playerChariots = Parts("Chariot", null);
                r.AIChariots = Parts("AIChariot", null);
                r.Horses = Parts("Horse", g => { Add<Animation>(g); Add<HorseAnimation>(g); });
                r.Charioteers = Parts("Charioteer", null);
                r.PlayerPrefab = PlayerCar();
                r.AIPrefab = AICar();
                r.SpawnPoint = spawn;
            });
            Add<GamePlayAudioController>(raceManager, g =>
            {
                g.backgroundMusic = new[] { Clip("RaceMusic1", 60), Clip("RaceMusic2", 60) };
                g.BackgroundMusicVol = 0.5f;
            });

            // Depth 1 draws this camera after any depth 0 camera; 500 units up keeps the HUD
            // objects well away from the track at height 0.
            var hud = Add<Camera>(Obj("HUDCamera"), c => c.depth = 1).gameObject;
            hud.transform.position = new Vector3(0, 500, 0);
            Add<HUDCameraController>(hud);
            var lapPosition = Obj("LapPosition", "Untagged", hud);
            // The lap position anchor sits 5 above the camera and the turbo bar 5 below, both 10
            // ahead on z, where an unrotated camera looks.
            lapPosition.transform.position = new Vector3(0, 505, 10);
            var turboBar = Obj("TurboBar", "Untagged", hud);
            turboBar.transform.position = new Vector3(0, 495, 10);
            Add<Renderer>(turboBar);
            Add<TurboBar>(turboBar);
            var hudCamera = hud.GetComponent<Camera>();
            // The buttons go to the four corners, 6 across and 4 up or down: Menu top left, Reset
            // top right, Turbo bottom right, Brake bottom left.
            Add<hudButtonBehaviour>(Button("Menu", -6, 4, hud), b => Touch(b, hudCamera, "OnMenu", ""));
            Add<hudButtonBehaviour>(Button("Reset", 6, 4, hud), b => Touch(b, hudCamera, "OnReset", ""));
            Add<hudButtonBehaviour>(Button("Turbo", 6, -4, hud), b => Touch(b, hudCamera, "OnTurbo", ""));
            // Only the brake has a release handler, and only it repeats while held.
            Add<breakButtonBehaviour>(Button("Brake", -6, -4, hud), b => { Touch(b, hudCamera, "OnBreak", "OnBreakRelease"); b.bRepeatButton = true; });

            var gameController = Obj("GameController", CWConstants.OptionsTag);
            Add<AudioSource>(gameController, a => a.playOnAwake = false);
            Add<Options>(gameController, o =>
            {
                o.countDownSkinArray = new GUISkin[5];
                for (int i = 0; i < 5; i++) o.countDownSkinArray[i] = Skin("CountDown" + i);
                // The rect's centre, 412 + 100 by 284 + 100, is 512 by 384, the middle of the 1024
                // by 768 box that AfterRace's menu uses; HUD's 400 square menu box below is
                // centred on the same point.
                o.LapCounterposition = new Rect(412, 284, 200, 200);
                o.CountDownTexture = Texs("CountDown", 5);
            });
            Add<PositionInRace>(gameController);
            Add<HUD>(gameController, h =>
            {
                h.customSkin = Skin("HUDSkin");
                h.menuBox = new Rect(312, 184, 400, 400);
                h.click = Clip("click", 0.2f);
                h.lapPositionReference = lapPosition;
                h.customLabel = Engine.Prefab("LapLabel", g =>
                {
                    var background = Obj("LabelBackground", "Untagged", g);
                    Add<MeshFilter>(background);
                    Add<Renderer>(background);
                    var text = Add<TextMesh>(g);
                    Add<Renderer>(g);
                    // The text mesh is on the prefab root and the background is its child; the
                    // controller gets both and a new mesh.
                    Add<CustomLabelController>(g, l => { l._TextMesh = text; l.labelBGTextureObj = background; l._bgMesh = new Mesh(); });
                });
            });

            Add<LapAndSky>(Obj("LapAndSky"), l => { l.lap = 3; l.sky = ""; });

            // Three coin points a waypoint: the placement spaces the coins by a share of their number
            // that is smallest on the Egypt tracks (a twentieth).
            var coins = Obj("TurboCoinPlacement");
            // Point i sits at loop position i/3, 3 units up: i = 4 gives 1.33, a third of the way
            // from waypoint 1 to 2; i = 47 gives 15.67, between waypoint 15 and waypoint 16, which
            // is waypoint 0 again.
            for (int i = 0; i < 3 * wayPointCount; i++) OnTrack("CoinPoint" + i, i / 3f, 3, coins);
            Add<TurboCoinPlacementManager>(coins, m => m.coinPrefab = Coin());

            Add<NVIDIAShieldController>(Obj("JoystickController", CWConstants.joyStickCtrlTag));

            var ground = Obj(CWConstants.trackColliderName);
            // The box is 1 high and centred at -0.5, so its top face lies at y 0, the waypoints'
            // height; at 300 wide it reaches 50 past the loop's radius of 100 on every side.
            Add<BoxCollider>(ground, b => { b.center = new Vector3(0, -0.5f, 0); b.size = new Vector3(3 * trackRadius, 1, 3 * trackRadius); });

            // Dress runs after every object above exists; if no part of the class implements the
            // partial method, C# removes this call.
            Dress(level);
        }

        /// <summary>The track's dressing: effects, sound and scenery components (TrackDressing.cs).</summary>
        static partial void Dress(CWConstants.SCENE_ENUM level);

        /// <summary>
        /// Angle 2πi/16 maps i = 0 to (0, 0, 100) and i = 4 to (100, 0, 0); sine and cosine repeat
        /// every turn, so i = 16 and i = -1 land on waypoints 0 and 15, and callers may step past
        /// either end.
        /// </summary>
        static Vector3 WayPoint(int i)
        {
            float a = 2 * Mathf.PI * i / wayPointCount;
            return new Vector3(trackRadius * Mathf.Sin(a), 0, trackRadius * Mathf.Cos(a));
        }

        /// <summary>An object at waypoint i (or on the way between two; at height y), facing along the way.</summary>
        static GameObject OnTrack(string name, float i, float y, GameObject parent)
        {
            var g = Obj(name, "Untagged", parent);
            // The whole part picks the segment and the fraction is the lerp amount: i = 2.5 gives
            // the midpoint of waypoints 2 and 3, facing from 2 toward 3.
            int k = Mathf.FloorToInt(i);
            g.transform.position = Vector3.Lerp(WayPoint(k), WayPoint(k + 1), i - k) + Vector3.up * y;
            g.transform.rotation = Quaternion.LookRotation(WayPoint(k + 1) - WayPoint(k));
            return g;
        }

        /// <summary>An object on the starting grid: back from the first waypoint and across to the right of the way.</summary>
        static GameObject OnGrid(string name, float back, float across, GameObject parent)
        {
            var g = Obj(name, "Untagged", parent);
            // The direction of travel into waypoint 0 from waypoint 15, about (0.98, 0, 0.20) once
            // normalised.
            Vector3 way = (WayPoint(0) - WayPoint(-1)).normalized;
            // In Unity's left-handed axes Cross(up, way) points to the right of the way, about
            // (0.20, 0, -0.98) here, so a negative across moves left and a positive back moves
            // against the way.
            g.transform.position = WayPoint(0) - way * back + Vector3.Cross(Vector3.up, way) * across;
            g.transform.rotation = Quaternion.LookRotation(way);
            return g;
        }

        /// <summary>A button object of the HUD, in front of its camera.</summary>
        static GameObject Button(string name, float x, float y, GameObject hud)
        {
            var g = Obj(name, "Untagged", hud);
            // The offset is taken from the HUD camera's world position; z 10 puts the button in
            // front of it.
            g.transform.position = hud.transform.position + new Vector3(x, y, 10);
            Add<Renderer>(g);
            Add<BoxCollider>(g, b => b.size = new Vector3(2, 2, 0.5f));
            return g;
        }

        static void Touch(touchButton b, Camera camera, string down, string release)
        {
            b.GUICamera = camera;
            b.OnTouchDown = down;
            b.OnTouchRelease = release;
            // Textures are found by the button object's name, such as Brake and BrakePressed, so
            // renaming a button also needs textures with the new names.
            b.defaultTexture = Tex(b.name);
            b.pressedTexture = Tex(b.name + "Pressed");
        }

        static GameObject[] Parts(string name, System.Action<GameObject> build)
        {
            var parts = new GameObject[partCount];
            for (int i = 0; i < partCount; i++)
                parts[i] = Engine.Prefab(name + (i + 1), g => { Add<Renderer>(g); build?.Invoke(g); });
            return parts;
        }

        /// <summary>A racer's body: its collider, body, wheels, waypoint follower and part mounts.</summary>
        static GameObject Racer(GameObject g, System.Action<WheelCollider[]> wheels)
        {
            // The body box is 2 wide, 1 high and 4 long, and spans heights 0.5 to 1.5 above the
            // racer's origin.
            Add<BoxCollider>(g, b => { b.center = new Vector3(0, 1, 0); b.size = new Vector3(2, 1, 4); });
            var w = new WheelCollider[4];
            string[] names = { "BackLeftWheel", "BackRightWheel", "FrontLeftWheel", "FrontRightWheel" };
            for (int i = 0; i < 4; i++)
            {
                var wheel = Obj(names[i], "Untagged", g);
                // Even i go left (x -1.2) and i below 2 go back (z -1.5), giving back left, back
                // right, front left, front right: the order of names and of the BLW, BRW, FLW, FRW
                // assignments the engines make from w.
                wheel.transform.localPosition = new Vector3(i % 2 == 0 ? -1.2f : 1.2f, 0.5f, i < 2 ? -1.5f : 1.5f);
                w[i] = Add<WheelCollider>(wheel, c => c.radius = 0.5f);
            }
            Add<WayPointsManager>(Obj("WayPointsManager", "Untagged", g));
            Add<RacerController>(g, r =>
            {
                r.chariotPos = Mount("ChariotPos", 0, -1, g);
                r.horse1Pos = Mount("Horse1Pos", -0.8f, 3, g);
                r.horse2Pos = Mount("Horse2Pos", 0.8f, 3, g);
                // Chariot and charioteer share the point 1 behind the origin; the two horses stand
                // 3 ahead, 0.8 to either side.
                r.charioteerPos = Mount("CharioteerPos", 0, -1, g);
            });
            Add<RacerDetails>(g);
            // The engine is added last, after the wheels, the waypoint manager and
            // RacerController.
            wheels(w);
            return g;
        }

        static Transform Mount(string name, float x, float z, GameObject racer)
        {
            var g = Obj(name, "Untagged", racer);
            g.transform.localPosition = new Vector3(x, 0, z);
            return g.transform;
        }

        // The player's racer, with the race camera that follows it.
        static GameObject PlayerCar(string name = "PlayerRacer", System.Action<GameObject> more = null)
        {
            return Engine.Prefab(name, g =>
            {
                g.tag = CWConstants.PlayerTag;
                Add<Rigidbody>(g, r => r.mass = 500);
                var camera = Obj("Main Camera", "MainCamera", g);
                // The follow camera starts as the racer's child, 3 up and 7 behind its origin.
                camera.transform.localPosition = new Vector3(0, 3, -7);
                Add<Camera>(camera);
                Add<Skybox>(camera);
                Add<MotionBlur>(camera, m => m.enabled = false);
                Add<PlayerCar_Camera>(camera, c =>
                {
                    c.target = g.transform;
                    c.skyBoxMaterials = new[] { new Material { name = "DaySky" }, new Material { name = "NightSky" }, new Material { name = "GreeceDaySky" } };
                });
                var dust = Obj("Dust", "Untagged", g);
                Racer(g, w => Add<PlayerCar_Engine>(g, e =>
                {
                    e.BLW = w[0]; e.BRW = w[1]; e.FLW = w[2]; e.FRW = w[3];
                    e.afterRaceGUIPrefab = AfterRace();
                }));
                Add<TurboColliderDetector>(g, t =>
                {
                    t.dustObject = dust;
                    t.effects = Engine.Prefab("StarEffect", s => { Add<ParticleSystem>(s); Add<DestroyEffect>(s, d => d.time = 1); }).transform;
                });
                // Multiplayer additions go on last, after the engine and the turbo detector.
                more?.Invoke(g);
            });
        }

        // A multiplayer racer with multiplayer chariot i built in: the player's racer with the view
        // that sends its place to the other players' copies, and the scripts that move a copy.
        static GameObject MultiplayerCar(int i)
        {
            return PlayerCar("Multiplayer_Player" + i, g =>
            {
                Add<Renderer>(Obj("MultiplayerChariot" + (i + 1), "Untagged", g));
                Add<PhotonView>(g).observed = Add<CubeLerp>(g);
                Add<CubeExtra>(g);
                Add<OnAwakePhysicsSettings>(g);
            });
        }

        // A computer racer, with its three sensors ahead.
        static GameObject AICar()
        {
            return Engine.Prefab("AIRacer", g =>
            {
                g.tag = CWConstants.AITag;
                // Kinematic, so physics forces and collisions do not move the AI body.
                Add<Rigidbody>(g, r => { r.mass = 500; r.isKinematic = true; });
                var detect = Obj("AIDetect", "Untagged", g);
                Add<AIDetect>(detect, d =>
                {
                    // The out arguments write each sensor's start and target mounts straight into
                    // AIDetect's fields: the front sensor at x 0, the side sensors at -2 and 2.
                    d.FrontColliderLocalization = Sensor("FrontSensor", 0, detect, out d.FrontStartPoint, out d.FrontTargetPoint);
                    d.FrontLeftColliderLocalization = Sensor("FrontLeftSensor", -2, detect, out d.FrontLeftStartPoint, out d.FrontLeftTargetPoint);
                    d.FrontRightColliderLocalization = Sensor("FrontRightSensor", 2, detect, out d.FrontRightStartPoint, out d.FrontRightTargetPoint);
                });
                Racer(g, w => Add<AICar_Engine>(g, e =>
                {
                    e.BLW = w[0]; e.BRW = w[1]; e.FLW = w[2]; e.FRW = w[3];
                    e.SetPower = 16; e.SpeedLevel = 8; e.ResistanceLevel = 5;
                    e.AIDetectOBJ = detect;
                }));
            });
        }

        static GameObject Sensor(string name, float x, GameObject detect, out Transform start, out Transform target)
        {
            var g = Obj(name, "Untagged", detect);
            // The front sensor reaches further, z 4 against 3.5 for the side sensors, all 1 up.
            g.transform.localPosition = new Vector3(x, 1, x == 0 ? 4 : 3.5f);
            Add<BoxCollider>(g, b => { b.isTrigger = true; b.size = new Vector3(1.5f, 1, 3); });
            Add<ColliderDetect>(g, c => c.Information = "clear");
            // The mounts hang under detect rather than the sensor, at the sensor's x and at z 2
            // and 5.5, so each start-to-target line spans 3.5 forward.
            start = Mount(name + "Start", x, 2, detect);
            target = Mount(name + "Target", x, 5.5f, detect);
            return g;
        }

        // A turbo coin: it drops onto the track and slides into its lane; the triggers below and
        // beside it stop it there. Coins are on the layer that the computer racers' sensors ignore.
        static GameObject Coin()
        {
            return Engine.Prefab("TurboCoin", g =>
            {
                g.tag = CWConstants.TurboCoinTag;
                // Layer 2 is Unity's built-in Ignore Raycast layer, which is also set on each
                // trigger below.
                g.layer = 2;
                Add<Rigidbody>(g, r => r.isKinematic = true);
                Add<BoxCollider>(g, b => { b.isTrigger = true; b.center = new Vector3(0, 1, 0); b.size = new Vector3(2, 2, 2); });
                Add<Renderer>(g);
                Add<PointScanner>(g);
                Add<TurboCoinRotationManager>(g, r => r.enabled = false);
                foreach (var side in new[] { "BottomTrigger", "LeftTrigger", "RightTrigger" })
                {
                    var t = Obj(side, "Untagged", g);
                    t.layer = 2;
                    // The bottom trigger sits at the coin's origin and the side triggers 1.5 left
                    // and right, 1 up, level with the middle of the coin's box.
                    t.transform.localPosition = side == "BottomTrigger" ? Vector3.zero : new Vector3(side == "LeftTrigger" ? -1.5f : 1.5f, 1, 0);
                    Add<BoxCollider>(t, b => { b.isTrigger = true; b.size = Vector3.one * 0.5f; });
                    Add<RaycastManager>(t);
                }
            });
        }

        // The after-race object that the player's car makes at the finish: AfterRaceGUI with the
        // four mode panels, of which its Start enables the one for the saved game mode.
        static GameObject AfterRace()
        {
            return Engine.Prefab("AfterRaceGUI", g =>
            {
                g.tag = CWConstants.afterRaceGUITag;
                Add<AudioSource>(g, a => a.playOnAwake = false);
                // Each panel is added disabled, and its reference is kept for AfterRaceGUI below.
                var championship = Add<AfterRaceChampionshipGUI>(g, p => p.enabled = false);
                var timeTrial = Add<AfterRaceTimeTrialGUI>(g, p => p.enabled = false);
                var multi = Add<AfterRacemultiGUI>(g, p => p.enabled = false);
                var turnBased = Add<AfterRaceturnbasedGUI>(g, p => p.enabled = false);
                Add<AfterRaceGUI>(g, a =>
                {
                    a.customSkin = Skin("MenuSkin");
                    a.menuBox = new Rect(0, 0, 1024, 768);
                    a.RaceResultMusic = new[] { Clip("RaceWon", 5), Clip("RaceLost", 5), Clip("ChampionshipWon", 5) };
                    a.click = Clip("click", 0.2f);
                    a.championshipGUI = championship;
                    a.timetrialGUI = timeTrial;
                    a.multiGUI = multi;
                    a.turnbased = turnBased;
                });
            });
        }
    }
}
