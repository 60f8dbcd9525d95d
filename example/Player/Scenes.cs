using System;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The game's scenes in build order (CWConstants.SCENE_ENUM). Each builder creates the objects
    /// and components that scene holds with their inspector values; art is a blank placeholder.
    /// The builders hold no game logic.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>The style names that the game's screens ask their skins for.</summary>
        static readonly string[] styleNames =
        {
            "Achievementfacebook", "Achievementgoogle", "AfterRaceRewardText", "BackArrow", "BoldOutlineText", "Divider",
            "EveryPlay", "EveryPlayTick", "ForwardArrow", "Kamcord", "KamcordLogo", "KamcordTick", "LightText", "Next",
            "PlainText", "PlainTextForWarning", "SELECT", "TimeTrailSelect", "TryLevelAgain", "WatchtoUnlock",
            "achievementButton", "amazon", "applifierlogo", "facebook", "google", "heyzap", "levelBox",
            "levelButtonSelect", "next", "playerNameLabel", "playphone", "sinlgeselect", "sinlgeselectbuy", "twitter",
            "videoRecord",
        };

        public static void Register()
        {
            Engine.RegisterScene("SPLASH", Splash);
            Engine.RegisterScene("MOVIE_INTRO", MovieIntro);
            Engine.RegisterScene("MAIN_MENU", MainMenu);
            // The loop steps through the enum values in order, so every track between the two ends
            // gets a scene named after its enum value.
            for (var level = CWConstants.SCENE_ENUM.HELVETIA_DAY; level <= CWConstants.SCENE_ENUM.EGYPT_NIGHT; level++)
            {
                // This copies the loop variable so each lambda builds its own track, not the value
                // left after the loop ends.
                var track = level;
                Engine.RegisterScene(track.ToString(), () => Track(track));
            }
            Engine.RegisterScene("LOADING_SCREEN", LoadingScreen);
            Engine.RegisterScene("STORYBOARD", StoryBoard);
        }

        internal static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null)
        {
            // The tag defaults to Untagged. Objects that the game looks up by tag must be given
            // the tag here.
            var g = new GameObject(name) { tag = tag };
            if (parent != null) g.transform.parent = parent.transform;
            return g;
        }

        /// <summary>
        /// Attaches the component, then runs the optional setter on it before returning it. This
        /// lets callers set inspector values inline and keep the reference.
        /// </summary>
        internal static T Add<T>(GameObject g, Action<T> set = null) where T : Component
        {
            var c = g.AddComponent<T>();
            set?.Invoke(c);
            return c;
        }

        internal static Texture2D Tex(string name, int width = 256, int height = 256)
        {
            return new Texture2D(width, height) { name = name };
        }

        internal static Texture2D[] Texs(string name, int count)
        {
            var t = new Texture2D[count];
            // Names are 1-based: Texs("Story", 3) gives Story1, Story2 and Story3.
            for (int i = 0; i < count; i++) t[i] = Tex(name + (i + 1));
            return t;
        }

        internal static AudioClip Clip(string name, float length = 1f)
        {
            // The length is in seconds, one by default. The menu's click clip uses 0.2.
            return new AudioClip { name = name, length = length };
        }

        internal static GUISkin Skin(string name)
        {
            var s = new GUISkin { name = name };
            // Every skin gets a new GUIStyle for each name in styleNames, so a screen asking any
            // skin for one of those styles finds it, and skins do not share style objects.
            s.customStyles = Array.ConvertAll(styleNames, n => new GUIStyle(n));
            return s;
        }

        internal static Camera MainCamera(string name = "Main Camera")
        {
            // Tagged MainCamera so that tag lookups find it.
            return Add<Camera>(Obj(name, "MainCamera"));
        }

        // SPLASH: the splash images, the level loader, the services and the garbage collector kept across loads.
        static void Splash()
        {
            MainCamera();
            // global:: is needed because this class's own Splash method would otherwise hide the
            // Splash type.
            Add<global::Splash>(Obj("Splash"), s => s.SplashImages = new[] { Tex("SplashLogo") });
            Add<LevelLoadingManager>(Obj("LevelLoadingManager", CWConstants.levelLoadingManagerTag));
            // The four service components share one object tagged with the socialManager tag.
            var social = Obj("SocialManager", CWConstants.socialManager);
            Add<socialManager>(social);
            Add<HeyZapManager>(social);
            Add<FacebookUIManager>(social);
            Add<Facebookhandler>(social);
            Add<collectGarbage>(Obj("collectGarbage"));
        }

        // MOVIE_INTRO: the intro movie.
        static void MovieIntro()
        {
            MainCamera();
            Add<MovieScript>(Obj("MovieScript"));
        }

        // LOADING_SCREEN: the loading camera over a loading picture while the next scene loads.
        static void LoadingScreen()
        {
            // The loading camera starts disabled, and the LevelLoader is given a reference to it.
            var camera = Add<Camera>(Obj("LoadingCamera"), c => c.enabled = false);
            var loader = Obj("LevelLoader");
            // The loader's renderer, which shows the loading picture, also starts disabled.
            Add<Renderer>(loader, r => r.enabled = false);
            Add<LevelLoader>(loader, l => l._loadingCamera = camera);
        }

        // STORYBOARD: the ending's pictures.
        static void StoryBoard()
        {
            MainCamera();
            Add<EndingGUI>(Obj("EndingGUI"), e =>
            {
                e.fixedWidth = 1024;
                e.fixedHeight = 768;
                e.customSkin = Skin("MenuSkin");
                e.endWindow = new Rect(0, 0, 1024, 768);
                e.storyPictures = Texs("Ending", 3);
                e.click = Clip("click");
            });
        }
    }
}
