// Stand-in for Unity's immediate-mode GUI, the only screen here: a label's, box's or text field's text is printed when it
// appears or changes; a button returns true on the frame GUI.clickedLabel names it (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0 }
    public partial class GUIStyle
    {
        public string name = "";
        public int fontSize; public TextAnchor alignment;
    }
    public partial class GUISkin : Object
    {
        public Font font;
        public GUIStyle box = new GUIStyle { name = "box" }, label = new GUIStyle { name = "label" };
    }
    public sealed partial class GUILayoutOption { }

    public partial class GUI
    {
        // Stand-in-only: the text of the button that the input clicks this frame (the first button drawn with it
        // returns true); cleared at the end of EngineLoop.Step.
        public static string clickedLabel;
        internal static bool Clicked(string text)
        {
            if (clickedLabel == null || text != clickedLabel) return false;
            clickedLabel = null; changed = true; return true;
        }
        // The texts drawn this frame and the frame before: one not drawn the frame before is printed to the console (as
        // Debug's lines, but not through Debug.Log, whose callbacks keep the lines that labels show).
        static HashSet<string> s_drawn = new HashSet<string>(), s_before = new HashSet<string>();
        internal static void Show(string text) { if (!string.IsNullOrEmpty(text) && s_drawn.Add(text) && !s_before.Contains(text)) Console.Out.WriteLine("[GUI] " + text); }
        internal static void EndFrame() { var b = s_before; s_before = s_drawn; s_drawn = b; s_drawn.Clear(); clickedLabel = null; }
        internal static void ResetState() { s_drawn.Clear(); s_before.Clear(); clickedLabel = null; }
        static GUISkin s_skin;
        public static GUISkin skin { get { return s_skin ?? (s_skin = new GUISkin { name = "GameSkin" }); } set { s_skin = value; } }
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static bool changed { get; set; }
        public delegate void WindowFunction(int id);

        public static void Label(Rect r, string text) { Show(text); }
        public static void DragWindow() { }
    }

    public partial class GUIUtility
    {
        // Above 0 only while the loop calls OnGUI, where GUI calls may be made.
        public static int guiDepth { get; internal set; }
    }

    public partial class GUILayout
    {
        public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
        public static GUILayoutOption MinWidth(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption MinHeight(float h) { return new GUILayoutOption(); }

        public static void Label(string text, params GUILayoutOption[] o) { GUI.Show(text); }
        public static void Box(string text, params GUILayoutOption[] o) { GUI.Show(text); }
        public static bool Button(string text, params GUILayoutOption[] o) { return GUI.Clicked(text); }
        public static string TextField(string text, params GUILayoutOption[] o) { GUI.Show(text); return text; }
        public static string TextArea(string text, params GUILayoutOption[] o) { GUI.Show(text); return text; }
        public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] o) { return value; }
        public static void Space(float pixels) { }
        public static void BeginHorizontal(params GUILayoutOption[] o) { }
        public static void EndHorizontal() { }
        public static void BeginArea(Rect r) { }
        public static void EndArea() { }
        public static Rect Window(int id, Rect r, GUI.WindowFunction func, string text, params GUILayoutOption[] o) { if (func != null) func(id); return r; }
    }

    public partial class Font : Object
    {
        public Font() { }
    }
}
