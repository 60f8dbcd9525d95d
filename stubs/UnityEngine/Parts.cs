// The engine stand-in's plain parts: they keep the values the game sets and report them. There is
// no sound, picture or animation; playing only records that something plays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width = 64, height = 64;
        public WrapMode wrapMode;
    }
    /// <summary>A blank placeholder texture of the given size (art is not part of the scripts).</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class TextAsset : Object
    {
        public string text = "";
        public TextAsset() { }
        public TextAsset(string text) { this.text = text; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = Vector2.one;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { props[propertyName + "_ST_offset"] = offset; if (propertyName == "_MainTex") mainTextureOffset = offset; }
        public void SetTextureScale(string propertyName, Vector2 scale) { props[propertyName + "_ST_scale"] = scale; if (propertyName == "_MainTex") mainTextureScale = scale; }
        public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
        public float GetFloat(string propertyName) { object v; return props.TryGetValue(propertyName, out v) && v is float f ? f : 0f; }
    }

    public class Renderer : Component, Engine.ICopied
    {
        public bool enabled = true;
        Material _material;
        /// <summary>The renderer's own material, made on first use; a copied renderer makes its own.</summary>
        public Material material
        {
            get { if (_material == null) _material = new Material(); return _material; }
            set { _material = value; }
        }
        /// <summary>
        /// The box is the transform's position and scale, not the mesh's world bounds as in Unity.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        /// <summary>
        /// This is true whenever the renderer is enabled and its object active, where Unity's
        /// isVisible requires that some camera renders it.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        /// <summary>Whether a camera saw it in the last frame (OnBecameVisible / OnBecameInvisible).</summary>
        internal bool seen;
        void Engine.ICopied.Copied() { _material = null; seen = false; }
    }
    public class MeshRenderer : Renderer { }

    public class Mesh : Object { }
    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1f, pitch = 1f;
        float endsAt = -1;
        bool paused;
        /// <summary>What this source was asked to play, in order (there is no sound).</summary>
        public readonly List<string> played = new List<string>();
        public bool isPlaying { get { return !paused && endsAt >= 0 && (loop || Time.time < endsAt); } }
        public void Play()
        {
            if (clip == null) return;
            paused = false;
            endsAt = Time.time + clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch));
            played.Add(clip.name);
        }
        public void Stop() { endsAt = -1; paused = false; }
        public void Pause() { paused = true; }
        public void PlayOneShot(AudioClip clip) { if (clip != null) played.Add(clip.name); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { PlayOneShot(clip); }
        void Awake() { if (playOnAwake && clip != null) Play(); }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    public class AnimationClip : Object { public float length = 1f; }

    public class AnimationState
    {
        public string name;
        public int layer;
        public AnimationClip clip;
        public float weight, speed = 1f, time, length = 1f;
        public bool enabled;
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour, System.Collections.IEnumerable, Engine.ICopied
    {
        public WrapMode wrapMode;
        public AnimationClip clip;
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                // A name that has no state yet gets a new one here, where Unity returns null for
                // an unknown name.
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
                return s;
            }
        }
        public bool isPlaying { get { return states.Values.Any(s => s.enabled && s.weight > 0); } }
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string name)
        {
            foreach (var s in states.Values) { s.enabled = false; s.weight = 0; }
            var st = this[name]; st.enabled = true; st.weight = 1; st.time = 0;
            // Play returns true for any name, even one with no clip, where Unity returns false
            // when no such animation exists.
            return true;
        }
        public void CrossFade(string name) { CrossFade(name, 0.3f); }
        /// <summary>
        /// The fade length is ignored and the change is immediate, where Unity fades the other
        /// states out over fadeLength.
        /// </summary>
        public void CrossFade(string name, float fadeLength) { Play(name); }
        public void Blend(string name) { Blend(name, 1f, 0.3f); }
        public void Blend(string name, float targetWeight) { Blend(name, targetWeight, 0.3f); }
        /// <summary>
        /// The weight is set at once and fadeLength is ignored, where Unity moves the weight toward
        /// targetWeight over fadeLength.
        /// </summary>
        public void Blend(string name, float targetWeight, float fadeLength)
        {
            var s = this[name]; s.enabled = targetWeight > 0; s.weight = targetWeight;
        }
        public void Stop() { foreach (var s in states.Values) { s.enabled = false; s.weight = 0; } }
        public void Stop(string name) { var s = this[name]; s.enabled = false; s.weight = 0; }
        public System.Collections.IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
        void Engine.ICopied.Copied() { states = new Dictionary<string, AnimationState>(); }
    }

    public class Camera : Behaviour
    {
        public float depth, fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public float orthographicSize = 5f;
        public bool hdr, orthographic;
        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.SceneObjects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
        /// <summary>A ray from the camera through a screen point (pixels, origin bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            float h = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
            float px = (position.x / Screen.width * 2 - 1) * h * aspect, py = (position.y / Screen.height * 2 - 1) * h;
            // The orthographic origin is offset by the field-of-view slope, not by
            // orthographicSize as in Unity.
            if (orthographic)
                return new Ray(transform.TransformPoint(new Vector3(px, py, 0)), transform.forward);
            return new Ray(transform.position, transform.rotation * new Vector3(px, py, 1));
        }
        /// <summary>Whether a world point falls on the screen between the near and far planes.</summary>
        internal bool Sees(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (p.z < nearClipPlane || p.z > farClipPlane) return false;
            if (orthographic) return Mathf.Abs(p.y) <= orthographicSize && Mathf.Abs(p.x) <= orthographicSize * Screen.width / Screen.height;
            Vector3 s = WorldToScreenPoint(position);
            return s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
        }
        /// <summary>Where a world point falls on the screen (pixels, origin bottom left, z the distance).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float aspect = (float)Screen.width / Screen.height;
            float h = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
            if (p.z == 0) return new Vector3(0, 0, 0);
            return new Vector3((p.x / p.z / (h * aspect) + 1) / 2 * Screen.width, (p.y / p.z / h + 1) / 2 * Screen.height, p.z);
        }
    }

    public class Skybox : Behaviour { public Material material; }

    public class Flare : Object { }
    public enum LightType { Spot, Directional, Point }
    public enum LightShadows { None, Hard, Soft }
    public enum LightRenderMode { Auto, ForcePixel, ForceVertex }
    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
        public LightShadows shadows;
        public float shadowStrength = 1f, shadowBias = 0.05f, range = 10f;
        public LightRenderMode renderMode;
        public Flare flare;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        bool? playing;
        public bool playOnAwake = true;
        /// <summary>Plays while its object is active: from the start when playOnAwake, else from Play, until Stop or Pause.</summary>
        public bool isPlaying { get { return (playing ?? playOnAwake) && gameObject.activeInHierarchy; } }
        public bool isStopped { get { return !isPlaying; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        /// <summary>
        /// Pause works like Stop, so isStopped becomes true, where Unity keeps a paused system not
        /// stopped.
        /// </summary>
        public void Pause() { playing = false; }
        public void Clear() { }
    }

    public class TextMesh : Component { public string text = ""; public Color color = Color.white; }

    public class GUIText : Behaviour { public string text = ""; }
}
