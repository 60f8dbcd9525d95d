// The engine stand-in's player loop and the host's handle on it (scenes, frames, assets). It is
// a plain replacement for the engine's runtime, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public string method; public float at; public float rate; }

        internal static readonly List<GameObject> allObjects = new List<GameObject>();
        internal static readonly List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
        internal static bool assetMode;
        static int building;
        static readonly List<Component> pending = new List<Component>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static int? nextScene;
        static int loadedScene = -1;
        static AsyncOperation asyncLoad;
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();

        /// <summary>The frame step in seconds of game time at timeScale 1.</summary>
        public const float FrameStep = 1f / 30f;

        /// <summary>Forgets every object, scene and asset: a fresh engine (the tests start each run with it).</summary>
        public static void Reset()
        {
            allObjects.Clear(); destroyQueue.Clear(); pending.Clear(); scenes.Clear(); resources.Clear();
            nextScene = null; loadedScene = -1; asyncLoad = null; building = 0; assetMode = false;
            // Application.platform is set to Android on every reset, whatever machine runs the
            // engine. Unity reports the platform the player actually runs on.
            Time.Reset(); Input.Reset(); GUI.Reset(); Debug.log.Clear(); Application.requests.Clear(); iPhoneUtils.played.Clear(); Resources.unloads = 0; Application.platform = RuntimePlatform.Android;
            PlayerPrefs.Load();
        }

        /// <summary>Registers a scene under its name; the order of the calls is the build order.</summary>
        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        /// <summary>Registers an asset for Resources.Load under its path.</summary>
        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }
        internal static Object Resource(string path) { Object o; return resources.TryGetValue(path, out o) ? o : null; }
        internal static int SceneCount { get { return scenes.Count; } }
        internal static int LoadedScene { get { return loadedScene; } }
        internal static string SceneName(int i) { return i >= 0 && i < scenes.Count ? scenes[i].Key : ""; }
        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }
        internal static bool IsLoading { get { return asyncLoad != null && !asyncLoad.isDone || nextScene.HasValue; } }

        /// <summary>Creates objects as assets (prefabs): they are kept, never updated and only copied by Instantiate.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build = null)
        {
            bool was = assetMode; assetMode = true;
            try { var g = new GameObject(name); build?.Invoke(g); return g; }
            finally { assetMode = was; }
        }

        internal static void RequestLoad(int index, AsyncOperation op)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Level '" + index + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            nextScene = index;
            // An async load is ready a fixed two frames after the request here. In Unity it takes
            // as long as the scene needs to load.
            if (op != null) { op.readyFrame = Time.frameCount + 2; asyncLoad = op; }
        }

        /// <summary>Loads a scene now: every object not kept is destroyed and the scene's builder runs.</summary>
        public static void LoadScene(int index)
        {
            nextScene = null;
            foreach (var g in allObjects.Where(g => !g.destroyed && !g.IsAsset && !g.transform.root.gameObject.keep).ToList())
                DestroyNow(g);
            loadedScene = index;
            Build(scenes[index].Value);
        }

        /// <summary>Runs a builder with Awake and OnEnable held back until every object and value is in place.</summary>
        static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0) Flush();
        }

        static void Flush()
        {
            while (pending.Count > 0)
            {
                var batch = pending.ToList(); pending.Clear();
                foreach (var c in batch) if (!c.destroyed && c.gameObject.Live) Awake(c);
            }
        }

        internal static void Added(Component c)
        {
            if (building > 0 || assetMode) { pending.Add(c); return; }
            if (c.gameObject.Live) Awake(c);
        }

        static void Awake(Component c)
        {
            var b = c as Behaviour;
            if (b == null || b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabled && !b.destroyed && b.gameObject.Live) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (!b.awoken) { Awake(b); return; }
            if (b.onEnableDone) return;
            b.onEnableDone = true;
            Call(b, "OnEnable");
        }

        internal static void Wake(GameObject g)
        {
            if (!g.Live) return;
            foreach (var b in g.Behaviours(true).ToList())
                if (!b.destroyed && b.gameObject.Live) { if (!b.awoken) Awake(b); else if (b.enabled) Enable(b); }
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return allObjects.Where(g => g.Live).ToList();
        }

        static IEnumerable<Behaviour> Running() { return allObjects.ToList().SelectMany(g => g.Behaviours(false)).Where(b => b.Running).ToList(); }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            Time.BeginFrame();
            foreach (var b in Running()) if (!b.started && b.Running)
                {
                    b.started = true;
                    var r = Call(b, "Start");
                    if (r is IEnumerator e && b is MonoBehaviour m) m.StartCoroutine(e);
                }
            // A behaviour made during this frame waits for its Start, at the next frame, before its updates.
            foreach (var b in Running()) if (b.Running && b.started) Call(b, "FixedUpdate");
            // The FixedUpdate pass just above runs exactly once per frame, followed by one physics
            // step. Unity runs FixedUpdate zero, one or several times per frame, as many times as
            // fixed timesteps fit into the elapsed time.
            Physics.Step();
            foreach (var b in Running()) if (b.Running && b.started) Call(b, "Update");
            foreach (var m in allObjects.ToList().SelectMany(g => g.Behaviours(false)).OfType<MonoBehaviour>().ToList())
                RunInvokes(m);
            foreach (var c in Coroutines()) if (c.Ready(false)) c.Step();
            foreach (var b in Running()) if (b.Running && b.started) Call(b, "LateUpdate");
            Visibility();
            GUI.BeginPass();
            // OnGUI is called once per frame here. Unity calls it once for each GUI event, so at
            // least a layout pass and a repaint pass each frame.
            foreach (var b in Running()) if (b.Running && b is MonoBehaviour) Call(b, "OnGUI");
            GUI.EndPass();
            foreach (var c in Coroutines()) if (c.Ready(true)) c.Step();
            foreach (var d in destroyQueue.Where(d => d.Key <= Time.time).ToList()) { destroyQueue.Remove(d); DestroyNow(d.Value); }
            Input.EndFrame();
            if (nextScene.HasValue && (asyncLoad == null || asyncLoad.isDone || Time.frameCount + 1 >= asyncLoad.readyFrame))
            {
                asyncLoad = null;
                LoadScene(nextScene.Value);
            }
        }

        // A renderer that an enabled camera starts seeing gets OnBecameVisible; one that no camera
        // sees any more gets OnBecameInvisible.
        static void Visibility()
        {
            // Each enabled camera's test gets only the renderer's transform position. Unity
            // decides visibility from the renderer's bounds, and the scene view's cameras also
            // count there.
            var cameras = SceneObjects().SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToList();
            foreach (var r in SceneObjects().SelectMany(g => g.GetComponents<Renderer>()).ToList())
            {
                bool seen = r.enabled && cameras.Any(c => c.Sees(r.transform.position));
                if (seen == r.seen) continue;
                r.seen = seen;
                Send(r.gameObject, seen ? "OnBecameVisible" : "OnBecameInvisible", null);
            }
        }

        /// <summary>Runs n frames.</summary>
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        static List<Coroutine> Coroutines()
        {
            return allObjects.ToList().SelectMany(g => g.Behaviours(false)).OfType<MonoBehaviour>()
                .Where(m => m.gameObject.Live).SelectMany(m => m.coroutines).ToList();
        }

        static void RunInvokes(MonoBehaviour m)
        {
            foreach (var i in m.invokes.ToList())
            {
                if (m.destroyed || i.at > Time.time || !m.invokes.Contains(i)) continue;
                if (i.rate > 0) i.at += i.rate; else m.invokes.Remove(i);
                if (i.rate > 0 && !m.Running) continue;
                Call(m, i.method);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject g)
            {
                foreach (var t in g.transform.Children().ToList()) DestroyNow(t.gameObject);
                foreach (var c in g.components.Skip(1).ToList()) DestroyNow(c);
                g.destroyed = true;
                g.transform.destroyed = true;
                allObjects.Remove(g);
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.Running) b.Disabled();
                    if (b.awoken) Call(b, "OnDestroy");
                }
                if (c is MonoBehaviour m) { m.StopAllCoroutines(); m.invokes.Clear(); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static MethodInfo Method(Type type, string name, object arg)
        {
            string key = type.FullName + "." + name + "/" + (arg == null ? "-" : arg.GetType().Name);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            var found = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(Component); t = t.BaseType)
                found.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name));
            m = found.FirstOrDefault(x => x.GetParameters().Length == 1 && arg != null && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
                ?? found.FirstOrDefault(x => x.GetParameters().Length == 0)
                ?? found.FirstOrDefault(x => x.GetParameters().Length == 1 && arg == null && !x.GetParameters()[0].ParameterType.IsValueType);
            methods[key] = m;
            return m;
        }

        /// <summary>Calls a message method by name, with an argument where it takes one.</summary>
        internal static object Call(Component c, string name, object arg = null)
        {
            var m = Method(c.GetType(), name, arg);
            if (m == null) return null;
            try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static bool Send(GameObject g, string name, object arg)
        {
            bool got = false;
            foreach (var c in g.components.ToList())
                if (!(c is Behaviour) || !c.destroyed)
                    if (Method(c.GetType(), name, arg) != null) { got = true; Call(c, name, arg); }
            return got;
        }

        internal static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }

        // Instantiate: copies a GameObject with its children and components, and points the
        // copies' references inside the copied tree at the copies.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original;
            GameObject copy = null;
            Build(() =>
            {
                bool was = assetMode; assetMode = false;
                try
                {
                    copy = CopyTree(src, null, map);
                    foreach (var pair in map.ToList())
                        if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
                    if (position.HasValue) copy.transform.position = position.Value;
                    if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                }
                finally { assetMode = was; }
            });
            return original is GameObject ? (Object)copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name + (parent == null ? "(Clone)" : "")) { tag = src.tag, layer = src.layer };
            g.selfActive = src.selfActive;
            map[src] = g;
            var t = g.transform;
            t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
            if (parent != null) t.SetParent(parent, false);
            map[src.transform] = t;
            foreach (var c in src.components.Skip(1))
            {
                var copy = (Component)CloneFields(c);
                copy.gameObject = g;
                g.components.Add(copy);
                map[c] = copy;
                pending.Add(copy);
            }
            foreach (var child in src.transform.Children().ToList()) CopyTree(child.gameObject, t, map);
            return g;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object CloneFields(Component c)
        {
            // This is a shallow copy of every field, private and non-serialized ones included.
            // Lists and other reference fields stay shared with the original. Unity's Instantiate
            // copies only serialized fields and gives the copy its own lists and arrays.
            var copy = (Component)memberwise.Invoke(c, null);
            if (copy is Behaviour b) { b.awoken = false; b.started = false; b.onEnableDone = false; }
            if (copy is MonoBehaviour m)
            {
                typeof(MonoBehaviour).GetField("coroutines", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m, new List<Coroutine>());
                typeof(MonoBehaviour).GetField("invokes", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m, new List<Invocation>());
            }
            (copy as Engine.ICopied)?.Copied();
            return copy;
        }

        /// <summary>A part whose own state (not a reference to share) must be new in a copy.</summary>
        internal interface ICopied { void Copied(); }

        /// <summary>
        /// Only fields holding an Object, or an array whose element type is Object, are pointed at
        /// the copies. A List of Objects, or an Object inside a nested class, still points into the
        /// original tree. Unity remaps those references as well.
        /// </summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var type = c.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v is Object o && map.ContainsKey(o)) f.SetValue(c, map[o]);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var n = (Array)a.Clone();
                        for (int i = 0; i < n.Length; i++) if (n.GetValue(i) is Object e && map.ContainsKey(e)) n.SetValue(map[e], i);
                        f.SetValue(c, n);
                    }
                }
        }
    }
}
