// The engine stand-in's immediate-mode GUI: it draws nothing, it records what each pass drew
// (kind, text, style) as the screen, and answers the presses and typing that the host asks for.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>One thing an OnGUI pass drew.</summary>
    public class Drawn
    {
        public string kind, text, style, image, skin;
        public override string ToString()
        {
            return kind + (text != "" ? " \"" + text + "\"" : "") + (style != "" ? " [" + style + "]" : "") + (image != "" ? " <" + image + ">" : "") + " {" + skin + "}";
        }
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout }

    public class Event
    {
        public EventType type = EventType.Repaint;
        public Vector2 mousePosition;
        public static Event current { get { return GUI.currentEvent; } }
    }

    public class GUIStyle
    {
        public string name = "";
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyle() { }
        public GUIStyle(string name) { this.name = name; }
        public static GUIStyle none { get { return new GUIStyle(); } }
        /// <summary>A style named by a string is the current skin's style of that name.</summary>
        public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }
    }

    public class GUISkin : Object
    {
        public GUIStyle box = new GUIStyle("box"), button = new GUIStyle("button"), label = new GUIStyle("label"),
            textField = new GUIStyle("textfield"), window = new GUIStyle("window");
        public GUIStyle[] customStyles = new GUIStyle[0];
        public GUIStyle GetStyle(string styleName)
        {
            var s = FindStyle(styleName);
            if (s == null) { Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'"); s = new GUIStyle(styleName); }
            return s;
        }
        public GUIStyle FindStyle(string styleName)
        {
            return new[] { box, button, label, textField, window }.Concat(customStyles)
                .FirstOrDefault(s => string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase));
        }
    }

    public sealed class GUILayoutOption { }

    public static class GUI
    {
        public delegate void WindowFunction(int id);
        static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
        static GUISkin _skin;
        public static GUISkin skin { get { return _skin ?? defaultSkin; } set { _skin = value; } }
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static Color color = Color.white;
        public static int depth;
        public static bool changed;
        public static bool enabled = true;
        internal static Event currentEvent = new Event();

        /// <summary>What the last finished pass drew: the screen.</summary>
        public static List<Drawn> screen = new List<Drawn>();
        static List<Drawn> drawing = new List<Drawn>();
        static string press, typed, nextName, focused;
        static int typedField, fieldCount;
        static readonly Dictionary<string, string> names = new Dictionary<string, string>();

        internal static void Reset() { screen = new List<Drawn>(); drawing = new List<Drawn>(); press = typed = nextName = focused = null; _skin = null; Time.timeScale = 1; }
        internal static void BeginPass()
        {
            drawing = new List<Drawn>(); _skin = null; fieldCount = 0; matrix = Matrix4x4.identity; color = Color.white; depth = 0;
            currentEvent = new Event { mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) };
        }
        internal static void EndPass() { screen = drawing; }

        /// <summary>The host presses the button with this text, style name or image name on the next pass that draws it.</summary>
        public static void Press(string label) { press = label; }
        /// <summary>True while a press waits for its button.</summary>
        public static bool PressPending { get { return press != null; } }
        /// <summary>The host types into the given text field of the next pass (1 = the first drawn), or else the focused one.</summary>
        public static void Type(string text, int field = 0) { typed = text; typedField = field; }

        static string Name(Object o) { return o == null ? "" : o.name; }
        static Drawn Record(string kind, string text, GUIStyle style, Texture image = null)
        {
            var d = new Drawn { kind = kind, text = text ?? "", style = style == null ? "" : style.name ?? "", image = Name(image), skin = skin.name };
            drawing.Add(d);
            return d;
        }
        static bool Clicked(Drawn d)
        {
            if (press == null || !enabled) return false;
            if ((d.text != "" && d.text.Trim() == press.Trim()) || (d.text == "" && (d.style == press || d.image == press)))
            {
                press = null; changed = true; return true;
            }
            return false;
        }
        /// <summary>
        /// Buttons here return true only when a pending Press matches their text (or, for a button
        /// without text, their style or image name), and that press is then used up; Unity instead
        /// returns true on the frame the user clicks inside the button's rectangle.
        /// </summary>
        internal static bool Button(string text, GUIStyle style, Texture image) { return Clicked(Record("Button", text, style, image)); }
        internal static string TextField(string text)
        {
            string name = nextName; nextName = null;
            fieldCount++;
            Record("TextField", text, skin.textField);
            bool target = typedField > 0 ? typedField == fieldCount : focused == null || focused == name;
            if (typed != null && target) { text = typed; typed = null; changed = true; }
            return text;
        }
        internal static void Label(string kind, string text, GUIStyle style, Texture image) { Record(kind, text, style, image); }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id, clientRect, func, text, skin.window); }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            if (!string.IsNullOrEmpty(text)) Record("Window", text, style);
            // The window function runs at once and the rectangle comes back unchanged, so a window
            // here never moves, whereas Unity's GUI.Window returns the rectangle after any
            // dragging.
            func(id);
            return clientRect;
        }
        public static bool Button(Rect position, string text) { return Button(text, skin.button, null); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(text, style, null); }
        public static bool Button(Rect position, Texture image) { return Button("", skin.button, image); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Button("", style, image); }
        public static void Box(Rect position, string text) { Label("Box", text, skin.box, null); }
        public static void Box(Rect position, string text, GUIStyle style) { Label("Box", text, style, null); }
        public static void Box(Rect position, Texture image) { Label("Box", "", skin.box, image); }
        public static void Box(Rect position, Texture image, GUIStyle style) { Label("Box", "", style, image); }
        public static void Label(Rect position, string text) { Label("Label", text, skin.label, null); }
        public static void Label(Rect position, string text, GUIStyle style) { Label("Label", text, style, null); }
        /// <summary>
        /// The texture is only recorded, and scale mode, alpha blending and aspect are ignored in
        /// these overloads, while Unity applies them when it draws.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { Label("Texture", "", null, image); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Label("Texture", "", null, image); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { Label("Texture", "", null, image); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { Label("Texture", "", null, image); }
        public static void SetNextControlName(string name) { nextName = name; }
        public static void FocusControl(string name) { focused = name; }
        public static string GetNameOfFocusedControl() { return focused ?? ""; }
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(text, GUI.skin.button, null); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(text, style, null); }
        public static bool Button(Texture image, params GUILayoutOption[] options) { return GUI.Button("", GUI.skin.button, image); }
        public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button("", style, image); }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Label("Label", text, GUI.skin.label, null); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Label("Label", text, style, null); }
        public static void Label(Texture image, params GUILayoutOption[] options) { GUI.Label("Label", "", GUI.skin.label, image); }
        public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options) { GUI.Label("Label", "", style, image); }
        public static void Box(string text, params GUILayoutOption[] options) { GUI.Label("Box", text, GUI.skin.box, null); }
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Label("Box", text, style, null); }
        public static void Box(Texture image, params GUILayoutOption[] options) { GUI.Label("Box", "", GUI.skin.box, image); }
        public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options) { GUI.Label("Box", "", style, image); }
        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.TextField(text); }
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options)
        {
            string s = GUI.TextField(text);
            return s != null && s.Length > maxLength ? s.Substring(0, maxLength) : s;
        }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }
        /// <summary>
        /// Layout groups do nothing in this stub, unlike Unity, where they arrange the controls
        /// drawn between Begin and End.
        /// </summary>
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        /// <summary>
        /// The scroll position comes back exactly as given, while Unity returns it moved by the
        /// user's scrolling.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
        {
            return GUI.Window(id, screenRect, func, text, GUI.skin.window);
        }
        /// <summary>
        /// These options keep no size here, unlike Unity's, which carry the width or limit to the
        /// layout.
        /// </summary>
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(); }
        public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(); }
    }
}
