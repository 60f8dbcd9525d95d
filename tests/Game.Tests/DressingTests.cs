/*
 * Checks how a loaded race track dresses its scene from the player's settings and the track
 * chosen. The settings covered are the camera pitch, fog, far plane and post effects, torch flames
 * and smoke, the culling of distant scenery, the engine sounds, the chosen recorder, and the race
 * music. Most tests reach a track through the Race helper, which loads it the way the menus do.
 * Settings saved in PlayerPrefs before a Race call take effect on that load.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DressingTests : GameTest
    {
        /// <summary>Loads this track through the loading screen, as the menus do, with the first picks.</summary>
        static void Race(CWConstants.SCENE_ENUM level)
        {
            // Every pick is reset to index 0, so each race uses the same chariot, horse and
            // charioteer whatever an earlier test chose.
            foreach (var pick in new[] { "chariot", "horse", "charioteer" }) PlayerPrefs.SetInt(pick, 0);
            CWConstants.gameMode = CWConstants.startChampionship;
            PlayerPrefs.SetString(CWConstants.gameMode, CWConstants.startChampionship);
            LevelInfo.instance.selectedLevelidx = (int)level;
            // The track is loaded by sending LoadNextLevel to the object tagged as the
            // level-loading manager, and the host is settled before the scene name is checked.
            GameObject.FindWithTag(CWConstants.levelLoadingManagerTag).SendMessage("LoadNextLevel", (int)level);
            Host.Settle();
            Assert.Equal(level.ToString(), Scene);
        }

        /// <summary>
        /// Read fresh each time, because every Race call loads a new scene with its own main
        /// camera.
        /// </summary>
        static PlayerCar_Camera RaceCamera { get { return Camera.main.GetComponent<PlayerCar_Camera>(); } }

        [Fact]
        public void DrivingRoundTheTrackLightsTheTorchesInViewAndPlaysTheChariotOnTheTrack()
        {
            Start();
            Do("click Game Mode", "click Singleplayer", "click Start Championship", "click SELECT", "click SELECT", "click SELECT", "click SELECT");
            Assert.Equal("Sky_HELVETIA_DAY", RenderSettings.skybox.name);
            // The torches are sorted by name so the expected arrays line up with them. At the
            // start only the first torch's inner flame is on and the Crowd object is found.
            var torches = Object.FindObjectsOfType<FlameCulling>().OrderBy(t => t.name).ToArray();
            Assert.Equal(new[] { true, false, false, false }, torches.Select(t => t.innerCore.activeSelf));
            Assert.True(GameObject.Find("Crowd"));

            var car = GameObject.FindWithTag(CWConstants.PlayerTag).transform;
            // The car is driven in steps of "drive 30" until neither x nor z is positive, for at
            // most 60 steps. By then only the third torch is lit, the Crowd is no longer found,
            // and both sounds play their on-track clips.
            for (int i = 0; i < 60 && (car.position.x > 0 || car.position.z > 0); i++) Do("drive 30");
            Assert.Equal(new[] { false, false, true, false }, torches.Select(t => t.innerCore.activeSelf));
            Assert.False(GameObject.Find("Crowd"));
            var chariot = car.GetComponentInChildren<ChariotSound>().audio;
            var hooves = car.GetComponentInChildren<HorseHoovesSound>().audio;
            Assert.True(chariot.isPlaying && hooves.isPlaying);
            Assert.Equal("ChariotOnTrack", chariot.clip.name);
            Assert.Equal("HoovesOnTrack", hooves.clip.name);
        }

        [Fact]
        public void TheRaceCameraTakesItsPitchFogFarPlaneAndHdrFromTheTrackNumber()
        {
            Start();
            Race(CWConstants.SCENE_ENUM.HELVETIA_NIGHT);
            // With default settings, HELVETIA_NIGHT gives a pitch of 6, no fog, a far plane of
            // 3400 and SunShafts off.
            Assert.Equal(6, RaceCamera.xAngle);
            Assert.False(RenderSettings.fog);
            Assert.Equal(3400, Camera.main.farClipPlane);
            Assert.False(Camera.main.GetComponent<SunShafts>().enabled);

            // With max view distance, HDR, god rays and antialiasing turned on, HELVETIA_DAY gives
            // a far plane of 4000 with both post effects on but HDR still off. EGYPT_DAY then
            // gives a pitch of 8, fog on, a far plane of 9000 and HDR on.
            PlayerPrefs.SetInt(CWConstants.isMaxViewDistanceOn, 1);
            PlayerPrefs.SetInt(CWConstants.isHDRTurnedOn, 1);
            PlayerPrefs.SetInt(CWConstants.isGodRaysOn, 1);
            PlayerPrefs.SetInt("IS_ANTIALIASING_ON", 1);
            Race(CWConstants.SCENE_ENUM.HELVETIA_DAY);
            Assert.Equal(6, RaceCamera.xAngle);
            Assert.False(RenderSettings.fog);
            Assert.Equal(4000, Camera.main.farClipPlane);
            Assert.False(Camera.main.hdr);
            Assert.True(Camera.main.GetComponent<SunShafts>().enabled);
            Assert.True(Camera.main.GetComponent<AntialiasingAsPostEffect>().enabled);

            Race(CWConstants.SCENE_ENUM.EGYPT_DAY);
            Assert.Equal(8, RaceCamera.xAngle);
            Assert.True(RenderSettings.fog);
            Assert.Equal(9000, Camera.main.farClipPlane);
            Assert.True(Camera.main.hdr);
        }

        [Fact]
        public void ATorchInViewShowsItsSmokeOnlyWithSmokeOn()
        {
            Start();
            // Smoke is first turned on through the settings menu, then turned off directly in
            // PlayerPrefs. After each change the first torch's core is lit and its smoke follows
            // the setting.
            Do("click Settings", "click Graphics Quality", "click SMOKE ON");
            Race(CWConstants.SCENE_ENUM.HELVETIA_DAY);
            var torch = Object.FindObjectsOfType<FlameCulling>().OrderBy(t => t.name).First();
            Assert.True(torch.innerCore.activeSelf && torch.smoke.activeSelf);

            PlayerPrefs.SetInt(CWConstants.isSmokeTurnedOn, 0);
            Race(CWConstants.SCENE_ENUM.HELVETIA_DAY);
            torch = Object.FindObjectsOfType<FlameCulling>().OrderBy(t => t.name).First();
            Assert.True(torch.innerCore.activeSelf);
            Assert.False(torch.smoke.activeSelf);
        }

        [Fact]
        public void TheRecorderChosenInTheMenuStartsRecordingWhenTheCountdownEnds()
        {
            Start();
            Do("click Record Game Video", "click EveryPlay");
            Race(CWConstants.SCENE_ENUM.HELVETIA_DAY);
            // The loop runs until the countdown text is empty, with a limit of 400. Exactly one
            // Everyplay recording must have started by then.
            Host.RunUntil(() => Options._instance.Counter == "", 400);
            Assert.Equal(1, Everyplay.recordingsStarted);
        }

        [Fact]
        public void SceneryFartherThanTheCullingDistanceFromTheCameraIsOff()
        {
            Start();
            Race(CWConstants.SCENE_ENUM.GAUL_DAY);
            var culling = Object.FindObjectsOfType<talsaRoCullingSystem>().Single();
            Assert.Equal(6, culling.Objects.Length);
            foreach (var tree in culling.Objects)
                Assert.Equal(Vector3.Distance(tree.transform.position, Camera.main.transform.position) <= culling.distance, tree.activeSelf);
            // Both an active and an inactive object must exist, so the rule above is tested on
            // each side of the distance.
            Assert.Contains(culling.Objects, t => t.activeSelf);
            Assert.Contains(culling.Objects, t => !t.activeSelf);
        }

        [Fact]
        public void TheRaceMusicPlaysUnlessTheMusicIsTurnedOff()
        {
            Start();
            Race(CWConstants.SCENE_ENUM.HELVETIA_DAY);
            var music = GameObject.FindWithTag(CWConstants.raceManager).audio;
            Assert.True(music.isPlaying);
            // Only the clip name's prefix is checked, so any of the race music clips passes.
            Assert.StartsWith("RaceMusic", music.clip.name);

            // With the music turned off, the next race's race-manager audio stays silent.
            PlayerPrefs.SetInt(CWConstants.isMusicTurnedOff, 1);
            Race(CWConstants.SCENE_ENUM.HELVETIA_DAY);
            Assert.False(GameObject.FindWithTag(CWConstants.raceManager).audio.isPlaying);
        }
    }
}
