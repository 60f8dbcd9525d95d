using System.Linq;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// A track's dressing: the scene's fog and sky, the sun, the scenery's effects and
        /// animations, the crowd, the water, the culling and the garbage collection, and the effects
        /// and sounds that sit on the race's camera and cars (found by tag in the race's objects).
        /// </summary>
        static partial void Dress(CWConstants.SCENE_ENUM level)
        {
            string family = level.ToString().Split('_')[0];

            // The scene's lighting settings: linear fog and the default sky.
            RenderSettings.fog = true;
            RenderSettings.fogMode = FogMode.Linear;
            RenderSettings.fogStartDistance = 125;
            RenderSettings.fogEndDistance = 340;
            RenderSettings.skybox = new Material { name = "DefaultSky" };

            var sun = Obj("Sun");
            sun.transform.eulerAngles = new Vector3(50, -30, 0);
            Add<Light>(sun, l => l.type = LightType.Directional);
            Add<DirectionalLightController>(sun, d => d.sunFlares = new[] { new Flare { name = "SunFlare1" }, new Flare { name = "SunFlare2" } });

            // The arena: the stand with its crowd, a banner facing the camera, the trophy.
            var arena = Obj("Arena");
            arena.transform.position = new Vector3(0, 0, 130);
            var crowd = Obj("Crowd", "Untagged", arena);
            var woman = Obj("CrowdWoman", "Untagged", crowd);
            Add<Animation>(woman, a => a.clip = new AnimationClip { name = "HeavyShake" });
            Add<FemaleAnimation>(woman);
            Add<CrowdController>(Obj("CrowdController"), c =>
            {
                c.crowd = crowd;
                c.targetPos = arena.transform.position;
                c.crowdOffDistance = 150;
            });
            var banner = Obj("Banner");
            banner.transform.position = new Vector3(0, 6, 125);
            Add<MeshRenderer>(banner);
            Add<CameraRenderTest>(banner);
            Add<FindCamera>(banner);
            var trophy = Obj("Trophy");
            trophy.transform.position = new Vector3(-5, 2, 115);
            Add<MeshRenderer>(trophy);
            Add<RotateObject>(trophy);
            var lifeBar = Obj("LifeBar");
            Add<MeshRenderer>(lifeBar);
            Add<LifeBar>(lifeBar);

            // A camera that drifts around the arena, looking at it.
            Add<MoveCam>(Obj("ArenaCamera"), m =>
            {
                m.GetComponent<Camera>().enabled = false;
                m.transform.position = new Vector3(0, 20, 160);
                m.lookAt = arena.transform;
            });

            // Torches round the track: their flames show only while a camera sees the torch.
            for (int i = 0; i < 4; i++)
            {
                var torch = Obj("Torch" + (i + 1));
                torch.transform.position = AroundTrack(110, 45 + 90 * i, 3);
                Add<MeshRenderer>(torch);
                Add<FlameCulling>(torch, f =>
                {
                    f.innerCore = Flame("InnerCore", torch);
                    f.outerCore = Flame("OuterCore", torch);
                    f.smoke = Flame("Smoke", torch);
                });
            }

            // Scenery culled by distance from the main camera: the objects tagged CullableObject.
            for (int i = 0; i < 6; i++)
            {
                var tree = Obj("Tree" + (i + 1), "CullableObject");
                tree.transform.position = AroundTrack(125, 60 * i, 0);
                Add<MeshRenderer>(tree);
            }
            Add<talsaRoCullingSystem>(Obj("CullingSystem"), c => { c.tagMode = true; c.distance = 100; });
            Add<talsaRoCameraMover>(Add<Camera>(Obj("CullingCamera"), c => c.enabled = false).gameObject);

            // The water, its second look (ChangeWater switches between them) and a fire sheet.
            var water = Obj("Water");
            water.transform.position = new Vector3(0, -1, 0);
            Add<MeshRenderer>(water);
            Add<WaterMovement>(water);
            var calmWater = Obj("CalmWater");
            calmWater.transform.position = water.transform.position;
            Add<MeshRenderer>(calmWater);
            Add<WaterMovement>(calmWater, w => { w.speed = 0.2f; w.waveScale = 1; });
            calmWater.SetActive(false);
            Add<ChangeWater>(Obj("Waters"), c => c.waters = new[] { water, calmWater });
            var fire = Obj("FireSheet");
            Add<MeshRenderer>(fire);
            Add<AnimatedTexture>(fire);

            // A bird flying round the track's path (iTweenPathFollower picks the path by scene name).
            Add<iTweenPath>(Obj("BirdPath"), p =>
            {
                p.pathName = family == "GAUL" ? "Greek2Path" : "EgyptPath";
                for (int i = 0; i <= 8; i++) p.nodes.Add(AroundTrack(130, 45 * i, 40));
            });
            var bird = Obj("Bird");
            bird.transform.position = AroundTrack(130, 0, 40);
            Add<iTweenPathFollower>(bird);

            Add<GarbageCollectManager>(Obj("GarbageCollectManager"), g => g.frameFreq = 30);

            // The sky that the HUD camera sets (LapAndSky's sky, a material in the resources).
            foreach (var lapAndSky in Object.FindObjectsOfType<LapAndSky>())
            {
                lapAndSky.sky = "Sky_" + level;
                Engine.RegisterResource(lapAndSky.sky, new Material { name = lapAndSky.sky });
            }

            // On the race's prefabs: the race camera's effects in the player's racers (the single
            // player one and the multiplayer ones in the resources), the racers' wheels, hits and
            // sounds, the chariots' dust and the charioteers' capes.
            var race = GameObject.FindWithTag(CWConstants.raceManager).GetComponent<RaceManager>();
            var players = new[] { race.PlayerPrefab }.Concat(Enumerable.Range(0, partCount).Select(i => (GameObject)Resources.Load("Multiplayer_Player" + i)));
            foreach (var player in players)
            {
                var camera = player.GetComponentInChildren<Camera>().gameObject;
                Add<AntialiasingAsPostEffect>(camera);
                Add<SunShafts>(camera, s => s.enabled = false);
                Add<ComponentController>(camera);
                DressRacer(player, true);
            }
            DressRacer(race.AIPrefab, false);
            foreach (var chariot in race.playerChariots.Concat(race.AIChariots))
            {
                var dust = Obj("WheelDust", "Untagged", chariot);
                Add<ParticleSystem>(dust);
                Add<DustParticleController>(dust);
            }
            foreach (var charioteer in race.Charioteers)
            {
                var cape = Obj("Cape", "Untagged", charioteer);
                Add<Animation>(cape, a => a.clip = new AnimationClip { name = "Twist1" });
                Add<CapeAnimation>(cape);
            }
        }

        /// <summary>
        /// A racer's chariot wheels following its back wheel colliders (leaving a slip effect), its
        /// hits, and for the player the sounds of the chariot and the hooves.
        /// </summary>
        static void DressRacer(GameObject racer, bool player)
        {
            var slip = Engine.Prefab("WheelSlip", g => { Add<ParticleSystem>(g); Add<DestroyEffect>(g, d => d.time = 1); });
            foreach (var side in new[] { "Left", "Right" })
            {
                var wheel = Obj(side + "ChariotWheel", "Untagged", racer);
                Add<MeshRenderer>(wheel);
                Add<WheelAlignment>(wheel, w => { w.CorrespondingCollider = WheelOf(racer, "Back" + side + "Wheel"); w.SlipPrefab = slip; });
            }
            Add<ChariotHittingSound>(racer);
            if (!player) return;
            Add<ChariotSound>(SoundOn("ChariotSound", racer), c => c.chariotSounds = new[] { Clip("ChariotOnTrack", 2), Clip("ChariotOffTrack", 2) });
            Add<HorseHoovesSound>(SoundOn("HorseHoovesSound", racer), h =>
            {
                h.FWL = WheelOf(racer, "FrontLeftWheel");
                h.FWR = WheelOf(racer, "FrontRightWheel");
                h.horseSounds = new[] { Clip("HoovesOnTrack", 2), Clip("HoovesOffTrack", 2) };
            });
        }

        static WheelCollider WheelOf(GameObject racer, string name)
        {
            return racer.transform.FindChild(name).GetComponent<WheelCollider>();
        }

        static GameObject SoundOn(string name, GameObject racer)
        {
            var g = Obj(name, "Untagged", racer);
            Add<AudioSource>(g, a => a.playOnAwake = false);
            return g;
        }

        /// <summary>A point at this distance from the track's middle, this many degrees round from the start.</summary>
        static Vector3 AroundTrack(float radius, float degrees, float height)
        {
            return new Vector3(radius * Mathf.Sin(degrees * Mathf.Deg2Rad), height, radius * Mathf.Cos(degrees * Mathf.Deg2Rad));
        }

        static GameObject Flame(string name, GameObject torch)
        {
            var g = Obj(name, "Untagged", torch);
            g.transform.localPosition = new Vector3(0, 1, 0);
            Add<ParticleSystem>(g);
            return g;
        }
    }
}
