using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Does the engine's part and no more: registers the scenes, loads scene 0, runs the loop and
    /// turns typed commands into the player's input. The tests drive the game through it too.
    /// </summary>
    public class Host
    {
        readonly string folder;
        static Dictionary<FieldInfo, object> initialStatics;

        public Host(string folder) { this.folder = folder; }

        /// <summary>Starts the game as a new run: scene 0, then the loop until the main menu shows.</summary>
        public string Start()
        {
            ResetStatics();
            PhotonNetwork.Reset();
            Engine.Reset();
            Physics.moveCars = Driver.Step;
            UnityEngine.Random.seed = 1;
            if (folder != null) Application.persistentDataPath = Path.GetFullPath(folder);
            Scenes.Register();
            Engine.LoadScene((int)CWConstants.SCENE_ENUM.SPLASH);
            RunUntil(() => Application.loadedLevel == (int)CWConstants.SCENE_ENUM.MAIN_MENU, 2000);
            Settle();
            return Output();
        }

        public void Quit() { PlayerPrefs.Save(); }

        /// <summary>Runs one typed command and returns the screen and log that follow it.</summary>
        public string Command(string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            string verb = parts[0].ToLowerInvariant(), arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (verb)
            {
                case "": break;
                case "click": return Click(arg);
                case "type":
                    // "type #2 TEXT" types into the second text field on the screen.
                    int field = 0;
                    if (arg.StartsWith("#") && arg.Contains(" ")) { field = int.Parse(arg.Substring(1, arg.IndexOf(' ') - 1)); arg = arg.Substring(arg.IndexOf(' ') + 1); }
                    GUI.Type(arg, field); Engine.Frames(2);
                    break;
                case "key":
                    KeyCode key;
                    if (!Enum.TryParse(arg, true, out key)) return "unknown key " + arg;
                    Input.SetKey(key, true); Engine.Frame(); Input.SetKey(key, false); Engine.Frame();
                    Settle();
                    break;
                case "tilt": Input.acceleration = new Vector3(Float(arg), 0, 0); Engine.Frame(); break;
                case "touch": return Touch(arg);
                case "release": Input.touchList.Clear(); Engine.Frame(); break;
                case "pad":
                    // "pad X [A|B|X|Y|brake ...]": a gamepad connected, its left stick at X and these of its buttons held
                    // until the next pad command; its brake trigger reads 1 held and -1 at rest.
                    string[] pad = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    Input.joysticks = new[] { "NVIDIA Corporation NVIDIA Controller v01" };
                    Input.axes["Joy1 Axis 1"] = pad.Length > 0 ? Float(pad[0]) : 0;
                    Input.axes["Joy1 Axis 9"] = pad.Contains("brake") ? 1 : -1;
                    Input.buttons.Clear();
                    foreach (string b in pad.Skip(1).Where(b => b != "brake")) Input.buttons.Add("joystick button " + "ABXY".IndexOf(b));
                    Engine.Frame();
                    break;
                case "frames": Engine.Frames(arg == "" ? 1 : int.Parse(arg)); break;
                case "drive": Driver.Drive(arg == "" ? 30 : int.Parse(arg)); break;
                case "show": return Show(arg);
                case "prefs": return string.Join("\n", PlayerPrefs.All.Select(kv => kv.Key + " = " + kv.Value));
                case "room":
                    // "room NAME [PLAYERS] [MAX] [LEVEL]": another player's room, its master in LEVEL (a scene name) if given.
                    string[] r = arg.Split(' ');
                    int level = r.Length > 3 ? (int)Enum.Parse(typeof(CWConstants.SCENE_ENUM), r[3], true) : -1;
                    PhotonNetwork.AddLobbyRoom(r[0], r.Length > 1 ? int.Parse(r[1]) : 1, r.Length > 2 ? int.Parse(r[2]) : 4, level);
                    Engine.Frame();
                    break;
                default: return "unknown command " + verb + " (click, type, key, tilt, touch, release, pad, frames, drive, show, prefs, room, quit)";
            }
            return Output();
        }

        static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>Presses the button with this text (or style) on the next pass that draws it.</summary>
        public string Click(string label)
        {
            GUI.Press(label);
            for (int i = 0; i < 10 && GUI.PressPending; i++) Engine.Frame();
            if (GUI.PressPending)
            {
                GUI.Press(null);
                return "no button \"" + label + "\" on the screen\n" + Output();
            }
            Settle();
            return Output();
        }

        /// <summary>Holds a touch on the on-screen button object of this name, through its GUI camera.</summary>
        string Touch(string name)
        {
            var button = GameObject.Find(name);
            var touch = button ? button.GetComponent<touchButton>() : null;
            if (touch == null || touch.GUICamera == null) return "no touch button " + name;
            Vector3 p = touch.GUICamera.WorldToScreenPoint(button.transform.position);
            Input.touchList.Add(new Touch { fingerId = Input.touchList.Count, position = new Vector2(p.x, p.y) });
            Engine.Frame();
            return Output();
        }

        /// <summary>Runs frames until a scene load has finished and a few frames have passed.</summary>
        public static void Settle()
        {
            Engine.Frames(3);
            RunUntil(() => !Application.isLoadingLevel, 300);
            Engine.Frames(2);
        }

        public static void RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(); i++) Engine.Frame();
        }

        /// <summary>The scene, what the last OnGUI pass drew, and the log since the last command.</summary>
        public static string Output()
        {
            var sb = new StringBuilder();
            sb.AppendLine("== " + Application.loadedLevelName + " ==");
            foreach (var d in GUI.screen.Where(d => d.kind != "Texture")) sb.AppendLine("  " + d);
            // A line logged again and again (each frame of a race) is printed once with its count.
            for (int i = 0, n; i < Debug.log.Count; i += n)
            {
                for (n = 1; i + n < Debug.log.Count && Debug.log[i + n] == Debug.log[i]; n++) { }
                sb.AppendLine("  log: " + Debug.log[i] + (n > 1 ? " (" + n + " times)" : ""));
            }
            Debug.log.Clear();
            return sb.ToString().TrimEnd();
        }

        static string Show(string name)
        {
            var g = GameObject.Find(name) ?? GameObject.FindWithTag(name);
            if (g == null) return "no object " + name;
            var sb = new StringBuilder();
            sb.AppendLine(g.name + " tag=" + g.tag + " active=" + g.activeInHierarchy + " position=" + g.transform.position);
            foreach (var c in g.GetComponents<Component>())
                sb.AppendLine("  " + c.GetType().Name + (c is Behaviour b ? (b.enabled ? "" : " (disabled)") : "") + State(c));
            foreach (Transform t in g.transform) sb.AppendLine("  child " + t.name + (t.gameObject.activeSelf ? "" : " (inactive)"));
            return sb.ToString().TrimEnd();
        }

        /// <summary>The state the game sets on a part: a text, a sound or particles playing, a camera's HDR and far clip plane.</summary>
        static string State(Component c)
        {
            switch (c)
            {
                case TextMesh m: return " \"" + m.text + "\"";
                case AudioSource a: return a.isPlaying ? " playing " + a.clip.name : " not playing";
                case ParticleSystem p: return p.isPlaying ? " playing" : " not playing";
                case Camera cam: return " hdr=" + cam.hdr + " farClipPlane=" + cam.farClipPlane;
                default: return "";
            }
        }

        /// <summary>
        /// Puts the static fields of the game and its stand-ins back as they were at the first
        /// start, so that each start in one process (the tests) begins a new run.
        /// </summary>
        static void ResetStatics()
        {
            var assemblies = new[] { typeof(CWConstants).Assembly, typeof(PhotonNetwork).Assembly };
            var fields = assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.Name.Contains("<"))
                .Where(f => !(typeof(Delegate).IsAssignableFrom(f.FieldType) && f.DeclaringType.Assembly == assemblies[1])).ToList();
            if (initialStatics == null)
            {
                initialStatics = new Dictionary<FieldInfo, object>();
                foreach (var f in fields) initialStatics[f] = Copy(f.GetValue(null));
                return;
            }
            foreach (var f in fields)
            {
                object v;
                f.SetValue(null, initialStatics.TryGetValue(f, out v) ? Copy(v) : null);
            }
        }

        static object Copy(object v)
        {
            if (v is Array a) return a.Clone();
            if (v is IEnumerable && v.GetType().IsGenericType)
            {
                var c = v.GetType().GetConstructor(new[] { typeof(IEnumerable<>).MakeGenericType(v.GetType().GetGenericArguments()[0]) });
                if (c != null) return c.Invoke(new[] { v });
                if (v is IDictionary d)
                {
                    var n = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in d) n[e.Key] = e.Value;
                    return n;
                }
            }
            return v;
        }
    }
}
