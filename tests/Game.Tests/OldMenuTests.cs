/*
 * Checks the texture-button HUD menus by building each one on a new GameObject from generated,
 * named textures and pressing its buttons by image name. Tex makes the textures and the two Set
 * overloads fill single and switchable buttons. Menu adds the component, lets the caller fill its
 * fields, and runs one frame so the buttons are drawn. Press arms a press, runs a frame, and fails
 * if nothing drawn took it. The assertions read ChampionshipHUD_GUI's static picks,
 * Time.timeScale, the texture a switch shows and the Debug log of scene-load requests.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The older texture-button menus (*HUD_GUI): no scene of this build holds them, so each test
    /// puts one on an object in the running game and presses its buttons by their image names.
    /// </summary>
    public class OldMenuTests : GameTest
    {
        /// <summary>
        /// Only the name matters here: Press and Drawn match drawn items by the texture's name.
        /// </summary>
        static Texture2D Tex(string name) { return new Texture2D(256, 128) { name = name }; }

        static void Set(TextureGUI t, string name) { t.texture = Tex(name); }

        static void Set(SwitchGUI s, string name, int count)
        {
            // Textures are numbered from 1, so Set(s, "Chariot", 8) makes Chariot1 to Chariot8 and
            // shows Chariot1 first.
            s.switchableTextures = Enumerable.Range(1, count).Select(i => (Texture)Tex(name + i)).ToArray();
            s.texture = s.switchableTextures[0];
        }

        static T Menu<T>(Action<T> set) where T : MonoBehaviour
        {
            var g = new GameObject(typeof(T).Name);
            // The AudioSource goes on before the menu component, so it is already on the object
            // when that component is added.
            g.AddComponent<AudioSource>();
            var m = g.AddComponent<T>();
            set(m);
            // This frame gives the menu its first OnGUI pass, so its buttons exist before any
            // Press.
            Engine.Frame();
            return m;
        }

        static void Press(string image)
        {
            // GUI.Press only arms a press. The following frame's OnGUI consumes it if a button
            // with that image is drawn, and a press still pending afterwards means no such button
            // was drawn.
            GUI.Press(image);
            Engine.Frame();
            Assert.False(GUI.PressPending, image + " was not drawn");
        }

        static bool Drawn(string image) { return GUI.screen.Exists(d => d.image == image); }

        [Fact]
        public void TheSelectScreensStoreTheirPicksAndAskForTheChampionshipScene()
        {
            Start();
            var chariots = Menu<SelectChariotHUD_GUI>(m =>
            {
                Set(m.menuBox, "ChariotBox"); Set(m.downBar, "ChariotBar"); Set(m.chariots, "Chariot", 8);
                Set(m.leftarrow, "Left"); Set(m.rightarrow, "Right"); Set(m.mainmenuback, "Back"); Set(m.select, "Select");
            });
            // At the first chariot, no left arrow is drawn.
            Assert.False(Drawn("Left"));
            Press("Right");
            Press("Right");
            Press("Left");
            // Right, Right, Left leaves index 1, which shows as Chariot2 because the names start
            // at 1.
            Assert.Equal("Chariot2", chariots.chariots.texture.name);
            Press("Select");
            // The stored pick is the 0-based index, here 1.
            Assert.Equal(1, ChampionshipHUD_GUI.chariot);
            // No scene named Championship is in the build, so the request appears only as a log
            // line and the scene stays MAIN_MENU.
            Assert.Contains(Debug.log, l => l.Contains("Level 'Championship' (-1) couldn't be loaded"));
            Assert.Equal("MAIN_MENU", Scene);

            var levels = Menu<SelectLevelHUD_GUI>(m =>
            {
                Set(m.menuBox, "LevelBox"); Set(m.downBar, "LevelBar");
                Set(m.greece, "Greece", 2); Set(m.carthage, "Carthage", 2); Set(m.gaul, "Gaul", 2); Set(m.egypt, "Egypt", 2);
            });
            Press("Gaul1");
            // Pressing Gaul1 stores level 3 and switches the Gaul button to its second texture.
            Assert.Equal(3, ChampionshipHUD_GUI.level);
            Assert.Equal("Gaul2", levels.gaul.texture.name);
        }

        [Fact]
        public void TheOtherChampionshipMenuUnlocksByUnityAdsVideosAndGoesBackToTheMainMenu()
        {
            Start();
            // Routes unlocking through the video path: the applifier flag, time trial mode, and a
            // UnityAdsTest on an object named UnityAds.
            socialManager.unityAdsapplifier = true;
            CWConstants.gameMode = CWConstants.timeTrail;
            new GameObject("UnityAds").AddComponent<UnityAdsTest>();
            // It goes on the main menu's object, beside MainMenu_GUI, which it hands back to.
            var main = GameObject.FindWithTag(CWConstants.mainMenuTag).GetComponent<MainMenu_GUI>();
            // MainMenu_GUI is switched off so that only the new menu draws. Going back must switch
            // it on again.
            main.enabled = false;
            var menu = main.gameObject.AddComponent<MainMneu_GUICounChampionship>();
            menu.customSkin = main.customSkin;
            menu.click = main.click;
            // One texture per level, each named after its level name.
            menu.LevelImages = CWConstants.levelNames.Select(Tex).ToArray();
            Engine.Frame();

            // A locked time trial track and then a locked charioteer are each opened by a video.
            Do("click ForwardArrow", "click WATCH VIDEO TO UNLOCK");
            Assert.Equal(1, UnityAds.videosShown);
            Assert.True(Shows("SELECT"));
            // The NEXT clicks go on to the charioteer choice, where a locked charioteer takes a
            // second video.
            Do("click NEXT", "click NEXT", "click NEXT", "click ForwardArrow", "click WATCH VIDEO TO UNLOCK");
            Assert.Equal(2, UnityAds.videosShown);
            Assert.True(Shows("SELECT"));

            // The four Backs step out through the screens. The last one switches this menu off,
            // and the main menu shows again.
            Do("click Back", "click Back", "click Back", "click Back");
            Assert.False(menu.enabled);
            Assert.True(Shows("MAIN MENU"));
        }

        [Fact]
        public void PauseFreezesTimeUntilBackToRaceAndTheSwitchesWrapAround()
        {
            Start();
            var pause = Menu<PauseHUD_GUI>(m => { Set(m.backrace, "BackRace", 2); Set(m.quitrace, "QuitRace", 2); });
            // The pause buttons are not drawn until the game is paused.
            Assert.False(Drawn("BackRace1"));
            Do("key Escape");
            // Escape pauses the game by stopping time.
            Assert.Equal(0, Time.timeScale);
            Press("BackRace1");
            Assert.Equal(1, Time.timeScale);
            // BackRace1 restores normal time, clears pause and hides the buttons again.
            Assert.False(pause.pause);
            Assert.False(Drawn("BackRace2"));
            // Quitting the race from the pause leaves normal time for the next scene.
            Do("key Escape");
            Press("QuitRace1");
            // Quitting also puts timeScale back to 1 before the next scene loads.
            Assert.Equal(1, Time.timeScale);

            var settings = Menu<SettingsHUD_GUI>(m =>
            {
                Set(m.menuBox, "SettingsBox"); Set(m.downBar, "SettingsBar"); Set(m.mainmenuback, "SettingsBack");
                Set(m.controls, "Controls", 2); Set(m.difficulty, "Difficulty", 2); Set(m.selectcamera, "Camera", 3); Set(m.introvideo, "Intro", 2);
            });
            Press("Controls1");
            Press("Controls2");
            // Controls has two textures, so two presses wrap back to Controls1.
            Assert.Equal("Controls1", settings.controls.texture.name);
            // Its back button asks for the scene that its Escape key asks for.
            Debug.log.Clear();
            Press("SettingsBack");
            Assert.Contains(Debug.log, l => l.Contains("Level 'MainMenu'"));
        }
    }
}
