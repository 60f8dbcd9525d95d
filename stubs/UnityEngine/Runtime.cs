// The engine stand-in's runtime services: time, input that the host sets, the application and
// its scenes, the screen, the log and the saved preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get { return Engine.FrameStep * timeScale; } }
        /// <summary>
        /// fixedDeltaTime here only mirrors deltaTime and cannot be set, unlike Unity, where it is
        /// a settable fixed physics step, 0.02 s by default, that does not depend on the frame
        /// time.
        /// </summary>
        public static float fixedDeltaTime { get { return deltaTime; } }
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }
        internal static void Reset() { time = 0; frameCount = 0; timeScale = 1f; }
        internal static void BeginFrame() { frameCount++; time += deltaTime; }
    }

    public enum KeyCode { None, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, Space, Return, Menu }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public class Gyroscope { public bool enabled; }

    /// <summary>Input that the host sets: keys, mouse, touches, tilt, gamepad axes and buttons.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly List<Touch> touchList = new List<Touch>();
        public static string[] joysticks = new string[0];
        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        public static bool multiTouchEnabled;
        public static readonly Gyroscope gyro = new Gyroscope();

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); axes.Clear(); buttons.Clear(); touchList.Clear();
            joysticks = new string[0]; mousePosition = Vector3.zero; acceleration = Vector3.zero;
            Array.Clear(mouse, 0, 3); Array.Clear(mouseDown, 0, 3); Array.Clear(mouseUp, 0, 3);
        }
        internal static void EndFrame()
        {
            down.Clear(); up.Clear(); Array.Clear(mouseDown, 0, 3); Array.Clear(mouseUp, 0, 3);
        }
        /// <summary>The host presses (true) or releases (false) a key.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }
        /// <summary>The host presses or releases a mouse button.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !mouse[button]) mouseDown[button] = true;
            if (!pressed && mouse[button]) mouseUp[button] = true;
            mouse[button] = pressed;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool anyKeyDown { get { return down.Count > 0 || mouseDown.Any(b => b); } }
        public static bool GetMouseButton(int button) { return mouse[button]; }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
        /// <summary>
        /// An axis the host has not set reads 0 in this stub, while Unity throws an
        /// ArgumentException for an axis name missing from its input settings.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
        /// <summary>
        /// Likewise, an unknown button name gives false here, where Unity throws.
        /// </summary>
        public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
        public static string[] GetJoystickNames() { return joysticks; }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static Touch GetTouch(int index) { return touchList[index]; }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        static string dataPath;
        /// <summary>The folder for saved state; the host may set it, else one under the user's local data folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null) dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            // Setting the folder reloads PlayerPrefs from it and drops any unsaved values; in
            // Unity this property is read-only.
            set { dataPath = value; PlayerPrefs.Load(); }
        }
        /// <summary>What the game asked the device for (opened addresses, screenshots, quit).</summary>
        public static readonly List<string> requests = new List<string>();

        public static void LoadLevel(int index) { Engine.RequestLoad(index, null); }
        public static void LoadLevel(string name) { int i = Index(name); if (i >= 0) LoadLevel(i); }
        public static AsyncOperation LoadLevelAsync(int index) { var op = new AsyncOperation(); Engine.RequestLoad(index, op); return op; }
        public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(Index(name)); }
        static int Index(string name)
        {
            int i = Engine.SceneIndex(name);
            if (i < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            return i < 0 ? int.MinValue : i;
        }
        public static bool isLoadingLevel { get { return Engine.IsLoading; } }
        public static int loadedLevel { get { return Engine.LoadedScene; } }
        public static string loadedLevelName { get { return Engine.SceneName(Engine.LoadedScene); } }
        public static int levelCount { get { return Engine.SceneCount; } }
        /// <summary>
        /// OpenURL, CaptureScreenshot and Quit only record the request, and OpenURL and Quit also
        /// log it; Unity opens the address, writes the image or ends the player.
        /// </summary>
        public static void OpenURL(string url) { requests.Add("OpenURL " + url); Debug.Log("OpenURL " + url); }
        public static void CaptureScreenshot(string filename) { requests.Add("CaptureScreenshot " + filename); }
        public static void Quit() { requests.Add("Quit"); Debug.Log("Application.Quit"); }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
        public static ScreenOrientation orientation;
        public static int sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class SystemInfo
    {
        public static string deviceName { get { return Environment.MachineName; } }
    }

    public static class Debug
    {
        /// <summary>The lines logged so far; the host prints and clears them.</summary>
        public static readonly List<string> log = new List<string>();
        public static void Log(object message) { log.Add(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { log.Add("Error: " + message); }
        public static void LogWarning(object message) { log.Add("Warning: " + message); }
        public static void LogException(Exception e) { log.Add("Exception: " + e); }
        /// <summary>
        /// Both DrawLine overloads draw nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    /// <summary>Preferences kept in a file under Application.persistentDataPath, written by Save (the host saves on quit).</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            values.Clear();
            if (!System.IO.File.Exists(File)) return;
            foreach (var line in System.IO.File.ReadAllLines(File))
            {
                var p = line.Split('\t');
                if (p.Length < 3) continue;
                string v = Uri.UnescapeDataString(p[2]);
                values[Uri.UnescapeDataString(p[0])] = p[1] == "i" ? int.Parse(v) : p[1] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
            }
        }
        public static void Save()
        {
            System.IO.File.WriteAllLines(File, values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" +
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
                Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
        }
        /// <summary>Every key and value, for the host's prefs command.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All { get { return values.OrderBy(kv => kv.Key); } }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.Resource(path); }
        public static T Load<T>(string path) where T : Object { return Engine.Resource(path) as T; }
        /// <summary>How many times the game asked to unload its unused assets.</summary>
        public static int unloads;
        /// <summary>
        /// Only counts the call and returns a fresh operation; Unity actually unloads assets that
        /// nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { unloads++; return new AsyncOperation(); }
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// The Gizmos draw calls have empty bodies, so nothing is drawn, unlike Unity's editor
        /// gizmos.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }

    public static class RenderSettings
    {
        public static bool fog;
        public static FogMode fogMode;
        public static float fogDensity, fogStartDistance, fogEndDistance;
        public static Material skybox;
    }

    // The legacy phone calls.
    public enum iPhoneScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
    public enum iPhoneMovieControlMode { Full, Minimal, CancelOnTouch, Hidden }
    public static class iPhoneSettings { public static iPhoneScreenOrientation screenOrientation; }
    public static class iPhoneUtils
    {
        /// <summary>The movies played, in order (there is no video: playing one only records it).</summary>
        public static readonly List<string> played = new List<string>();
        public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode) { played.Add(path); Debug.Log("PlayMovie " + path); }
    }
}
