// The player: it does Unity's part for the game assembly. It sets the application folders, builds
// the objects each scene holds (only those that nothing creates through getInstance(), and those
// whose Awake takes the scene's instance), loads the first scene and runs frames (until --frames N,
// if given), applying the input lines of --input FILE before their frames; --tool AVATAR opens the
// designer's tool scene (data/Resources/tool.prefab) instead.
using System;
using System.Collections;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
    public static int Main(string[] args)
    {
        int frames = -1;
        string data = "data", persistent = Path.Combine(Path.GetTempPath(), "game-persistent"), input = null, tool = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--frames") frames = int.Parse(args[i + 1]);
            else if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--persistent") persistent = args[i + 1];
            else if (args[i] == "--input") input = args[i + 1];
            else if (args[i] == "--tool") tool = args[i + 1];
            else { Console.Error.WriteLine("usage: player [--frames N] [--data DIR] [--persistent DIR] [--input FILE] [--tool AVATAR]"); return 2; }
        }
        Start(data, persistent, tool);
        if (input != null) Input(File.ReadAllText(input));
        Stopwatch clock = Stopwatch.StartNew();
        for (int n = 0; frames < 0 || n < frames; n++)
        {
            Step();
            // frames are paced to real time, as a device would show them
            int wait = (int)((n + 1) * 1000 * Time.fixedDeltaTime - clock.ElapsedMilliseconds);
            if (wait > 0) Thread.Sleep(wait);
        }
        return 0;
    }

    /// <summary>Sets the folders and scene table, then loads the first scene, or the tool scene with this
    /// avatar (applied by the next frame).</summary>
    public static void Start(string data, string persistent, string tool = null)
    {
        System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);    // the engine's runtime has GBK
        Application.dataPath = Path.GetFullPath(data);
        Application.streamingAssetsPath = Application.dataPath + "/StreamingAssets";
        Application.persistentDataPath = Path.GetFullPath(persistent);
        Application.temporaryCachePath = Application.persistentDataPath + "/cache";
        Directory.CreateDirectory(Application.temporaryCachePath);
        EngineLoop.SceneNames = new string[] { "start", "game", "tool" };
        EngineLoop.SceneBuilder = BuildScene;
        s_tool = tool;
        s_input.Clear();
        SceneManager.LoadScene(tool == null ? 0 : 2);
    }

    static string s_tool;
    static readonly List<KeyValuePair<int, Action>> s_input = new List<KeyValuePair<int, Action>>();
    static List<Touch> s_touches;

    /// <summary>Reads input lines "frame what args" (README); frame 1 is the next frame run. A line it
    /// can't read is reported with its number and left out.</summary>
    public static void Input(string text)
    {
        string[] lines = text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string[] w = lines[i].Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            Action apply = null;
            int frame = 0;
            try { if (w.Length > 1 && int.TryParse(w[0], out frame)) apply = Read(w, "input line " + (i + 1) + ": "); }
            catch (Exception) { }
            if (apply == null) Debug.LogError("input line " + (i + 1) + ": cannot read: " + lines[i].Trim());
            else s_input.Add(new KeyValuePair<int, Action>(Time.frameCount + frame, apply));
        }
    }

    static Action Read(string[] w, string line)
    {
        string rest = string.Join(" ", w, 2, w.Length - 2);
        switch (w[1])
        {
            case "touch":     // one finger; the touch lines of a frame give its fingers, kept (stationary) until the next such frame
                if (w.Length == 2) return () => s_touches = s_touches ?? new List<Touch>();
                Touch t = new Touch { fingerId = int.Parse(w[2]), position = new Vector2(Number(w[3]), Number(w[4])), phase = Enum.Parse<TouchPhase>(w[5], true) };
                return () => (s_touches = s_touches ?? new List<Touch>()).Add(t);
            case "mouse":
                bool down = Down(w[2]);
                Vector3 at = new Vector3(Number(w[3]), Number(w[4]), 0);
                return () => { UnityEngine.Input.mousePosition = at; UnityEngine.Input.SetMouseButton(0, down); };
            case "key":
                KeyCode key = Enum.Parse<KeyCode>(w[2], true);
                bool press = Down(w[3]);
                return () => UnityEngine.Input.SetKey(key, press);
            case "type":      // the device keyboard types the text into the field a tap selected
                return () => { if (UIInput.selection != null) UIInput.selection.value += rest; };
            case "gui":
                if (w.Length < 3) return null;
                return () => GUI.clickedLabel = rest;
            case "pause":
            case "resume":
                return () => EngineLoop.Pause(w[1] == "pause");
            case "menu":      // menu <object path> <item label>: the editor's context menu item of a component
                string label = string.Join(" ", w, 3, w.Length - 3);
                return () =>
                {
                    GameObject go = GameObject.Find(w[2]);
                    if (go != null)
                        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                            foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                                foreach (ContextMenu item in m.GetCustomAttributes<ContextMenu>())
                                    if (item.menuItem == label) { m.Invoke(mb, null); return; }
                    Debug.LogError(line + "no context menu item '" + label + "' on " + w[2]);
                };
        }
        return null;
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
    static bool Down(string text) { return text == "down" ? true : text == "up" ? false : throw new FormatException(text); }

    /// <summary>Applies the input lines of the coming frame, then runs it.</summary>
    public static void Step()
    {
        s_touches = null;
        foreach (KeyValuePair<int, Action> line in s_input.FindAll(l => l.Key == Time.frameCount + 1))
            line.Value();
        Touch[] last = UnityEngine.Input.touches;
        if (s_touches == null)      // no touch lines: a kept finger stays where it was, an ended one is gone
            s_touches = new List<Touch>(Array.ConvertAll(Array.FindAll(last, t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled),
                t => new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary }));
        for (int i = 0; i < s_touches.Count; i++)
        {
            // moved by this frame's position less the finger's position the frame before
            Touch t = s_touches[i];
            int before = Array.FindIndex(last, l => l.fingerId == t.fingerId);
            if (before >= 0 && t.phase != TouchPhase.Began) t.deltaPosition = t.position - last[before].position;
            s_touches[i] = t;
        }
        UnityEngine.Input.SetTouches(s_touches.ToArray());
        EngineLoop.Step();
    }

    static void BuildScene(int index)
    {
        if (index == 2)
        {
            BuildTool();
            return;
        }
        if (index > 2)
            return;     // a scene loaded by name from a bundle brings its own content
        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIRoot>();
        uiRoot.AddComponent<UIPanel>();
        GameObject uiCamera = new GameObject("Camera");
        uiCamera.transform.parent = uiRoot.transform;
        Camera ui = uiCamera.AddComponent<Camera>();
        ui.orthographic = true;
        ui.orthographicSize = 1;    // a UI unit is a screen pixel (UIRoot's scale); the rays start behind the UI
        ui.nearClipPlane = -10;
        ui.farClipPlane = 10;
        uiCamera.AddComponent<UICamera>();
        if (index == 0)
        {
            // the boot; the start view, kept into the game, holds the version and file update parts
            GameObject startView = new GameObject("StartView");
            startView.AddComponent<UIPanel>();
            startView.AddComponent<CGameVersion>();
            startView.AddComponent<CGameFileUpdate>();
            GameObject boot = new GameObject("Boot");
            boot.SetActive(false);
            CGameUpdateView view = boot.AddComponent<CGameUpdateView>();
            view.StartView = startView;
            view.slider_progress = Child<UISlider>(startView, "slider_progress");
            view.slider_progress_whole = Child<UISlider>(startView, "slider_progress_whole");
            view.label_version = Child<UILabel>(startView, "label_version");
            view.label_info = Child<UILabel>(startView, "label_info");
            boot.AddComponent<CMessageBox>();
            CVersionManager versions = boot.AddComponent<CVersionManager>();
            versions.label = view.label_version;
            versions.label_info = view.label_info;
            boot.SetActive(true);
        }
        else if (index == 1)
        {
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            new GameObject("CMainwork").AddComponent<CMainwork>();
            new GameObject("SDKEnter").AddComponent<SDKEnter>();
            new GameObject("CMessageBox").AddComponent<CMessageBox>();
            new GameObject("DebugConsole").AddComponent<DebugConsole>();
        }
    }

    // The designer's tool scene: the boot's paths, the scene's objects from data/Resources/tool.prefab (the avatar
    // preview, the position readout with its target and map corners, a camera), and the preview's avatar, which
    // the resource manager loads by name (a bundle, or the default avatar).
    static void BuildTool()
    {
        for (IEnumerator paths = GlobalPath.init_global_path(); paths.MoveNext();)
            while (!((WWW)paths.Current).isDone) Thread.Sleep(1);
        GameObject.Instantiate(Resources.Load<GameObject>("tool"));
        EditorToolAvatarAction.getInstance().mainAvatar = CResourceManager.getInstance().loadAvatar(s_tool).GetComponent<CAvatar>();
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }
}
