// Stand-in for Unity's immediate-mode GUI: draws nothing; a button returns true on the frame GUI.clickedLabel names it (engine not available here).
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal = 0, Bold, Italic, BoldAndItalic }

    public partial class GUIStyleState { public Texture2D background; public Color textColor = Color.black; }
    public partial class GUIStyle
    {
        public string name = "";
        public Font font; public int fontSize; public FontStyle fontStyle; public TextAnchor alignment; public bool wordWrap, richText = true;
        public GUIStyleState normal = new GUIStyleState();
        public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }
    }
    public partial class GUISkin : Object
    {
        public Font font;
        public GUIStyle box = new GUIStyle { name = "box" }, label = new GUIStyle { name = "label" }, button = new GUIStyle { name = "button" },
            textField = new GUIStyle { name = "textfield" }, textArea = new GUIStyle { name = "textarea" }, window = new GUIStyle { name = "window" };
    }
    public sealed partial class GUILayoutOption { internal readonly string kind; internal readonly float value; internal GUILayoutOption(string k, float v) { kind = k; value = v; } }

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
        static GUISkin s_skin;
        public static GUISkin skin { get { return s_skin ?? (s_skin = new GUISkin { name = "GameSkin" }); } set { s_skin = value; } }
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static bool changed { get; set; }
        public static bool enabled { get; set; } = true;
        public static int depth { get; set; }
        public delegate void WindowFunction(int id);

        public static void Label(Rect r, string text) { }
        public static void Label(Rect r, string text, GUIStyle style) { }
        public static void Box(Rect r, string text) { }
        public static bool Button(Rect r, string text) { return Clicked(text); }
        public static bool Button(Rect r, string text, GUIStyle style) { return Clicked(text); }
        public static string TextField(Rect r, string text) { return text; }
        public static Rect Window(int id, Rect r, WindowFunction func, string text) { if (func != null) func(id); return r; }
        public static void DragWindow() { }
        public static void DragWindow(Rect r) { }
    }

    public partial class GUILayout
    {
        public static GUILayoutOption Width(float w) { return new GUILayoutOption("w", w); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption("h", h); }
        public static GUILayoutOption MinWidth(float w) { return new GUILayoutOption("minw", w); }
        public static GUILayoutOption MinHeight(float h) { return new GUILayoutOption("minh", h); }
        public static GUILayoutOption ExpandWidth(bool e) { return new GUILayoutOption("ew", e ? 1 : 0); }

        public static void Label(string text, params GUILayoutOption[] o) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) { }
        public static void Box(string text, params GUILayoutOption[] o) { }
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] o) { }
        public static bool Button(string text, params GUILayoutOption[] o) { return GUI.Clicked(text); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] o) { return GUI.Clicked(text); }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] o) { return GUI.Clicked(text) ? !value : value; }
        public static string TextField(string text, params GUILayoutOption[] o) { return text; }
        public static string TextArea(string text, params GUILayoutOption[] o) { return text; }
        public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] o) { return value; }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] o) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] o) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect r) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scroll, params GUILayoutOption[] o) { return scroll; }
        public static void EndScrollView() { }
        public static Rect Window(int id, Rect r, GUI.WindowFunction func, string text, params GUILayoutOption[] o) { if (func != null) func(id); return r; }
    }

    public partial class Font : Object
    {
        public Material material;
        public Font() { }
        public Font(string name) { this.name = name; }
    }
}
