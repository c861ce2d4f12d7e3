// Stand-in for Unity's Application, Debug, SceneManager and AsyncOperation (engine not available here).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Unity's LogType also has Assert = 1, which this stub leaves out.
    /// </summary>
    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }
    /// <summary>
    /// Only two platforms are defined here; Unity's RuntimePlatform lists many more.
    /// </summary>
    public enum RuntimePlatform { Android = 11, LinuxPlayer = 13 }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        static LogCallback s_registered, s_registeredThreaded;
        public static void RegisterLogCallback(LogCallback handler) { s_registered = handler; }
        internal static void CallMain(string c, string s, LogType t) { logMessageReceived?.Invoke(c, s, t); s_registered?.Invoke(c, s, t); }
        internal static void CallThreaded(string c, string s, LogType t) { logMessageReceivedThreaded?.Invoke(c, s, t); s_registeredThreaded?.Invoke(c, s, t); }
        internal static void ClearCallbacks() { logMessageReceived = null; logMessageReceivedThreaded = null; s_registered = null; s_registeredThreaded = null; }

        /// <summary>
        /// In Unity these paths are read-only and point at the player's own folders. Here each can
        /// be set, dataPath defaults to the process's working directory, and persistentDataPath
        /// defaults to a folder under the system temp path.
        /// </summary>
        static string s_data, s_persistent, s_streaming, s_temp;
        public static string dataPath { get { return s_data ?? (s_data = Directory.GetCurrentDirectory().Replace('\\', '/')); } set { s_data = value; } }
        public static string persistentDataPath { get { return s_persistent ?? (s_persistent = Path.Combine(Path.GetTempPath(), "persistent").Replace('\\', '/')); } set { s_persistent = value; } }
        public static string streamingAssetsPath { get { return s_streaming ?? dataPath + "/StreamingAssets"; } set { s_streaming = value; } }
        public static string temporaryCachePath { get { return s_temp ?? Path.GetTempPath().TrimEnd('/'); } set { s_temp = value; } }

        /// <summary>
        /// Always true here; in Unity it is false in the Editor outside Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Settable here; Unity's Application.platform is read-only and reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Only logs the URL; Unity hands it to the system, which opens it in a browser or another
        /// handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
    }

    public static partial class Debug
    {
        static readonly object s_lock = new object();
        static readonly Queue<Tuple<string, string, LogType>> s_queue = new Queue<Tuple<string, string, LogType>>();
        [ThreadStatic] static bool s_inCallback;

        public static void Log(object message) { Write(LogType.Log, message, null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogError(object message) { Write(LogType.Error, message, Environment.StackTrace); }
        public static void LogException(Exception e) { Write(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace ?? ""); }
        /// <summary>
        /// The context is ignored here; Unity uses it to link the console message to that object in
        /// the Editor.
        /// </summary>
        public static void LogException(Exception e, Object context) { LogException(e); }

        static void Write(LogType type, object message, string stack)
        {
            string text = message == null ? "Null" : message.ToString();
            stack = stack ?? "";
            lock (s_lock)
            {
                var o = Console.Out;
                switch (type)
                {
                    case LogType.Log: o.WriteLine(text); break;
                    case LogType.Warning: o.WriteLine("[Warning] " + text); break;
                    case LogType.Exception: o.WriteLine("[Exception] " + text + "\n" + stack); break;
                    default: o.WriteLine("[" + type + "] " + text); break;
                }
                o.Flush();
            }
            if (s_inCallback) return;
            s_inCallback = true;
            try
            {
                Application.CallThreaded(text, stack, type);
                if (EngineLoop.IsMainThread) Application.CallMain(text, stack, type);
                else lock (s_queue) s_queue.Enqueue(Tuple.Create(text, stack, type));
            }
            catch (Exception e) { lock (s_lock) Console.Out.WriteLine("[Exception] in log callback: " + e); }
            finally { s_inCallback = false; }
        }
        // Messages logged on other threads reach logMessageReceived on the main thread, at the next frame.
        internal static void DrainThreaded()
        {
            while (true)
            {
                Tuple<string, string, LogType> m;
                lock (s_queue) { if (s_queue.Count == 0) return; m = s_queue.Dequeue(); }
                s_inCallback = true;
                try { Application.CallMain(m.Item1, m.Item2, m.Item3); }
                catch (Exception e) { lock (s_lock) Console.Out.WriteLine("[Exception] in log callback: " + e); }
                finally { s_inCallback = false; }
            }
        }
        internal static void ResetState() { lock (s_queue) s_queue.Clear(); Application.ClearCallbacks(); }
    }

    public partial class AsyncOperation : YieldInstruction
    {
        volatile bool m_done;
        internal float m_progress;
        public bool isDone { get { return m_done; } }
        public float progress { get { return m_done ? 1f : m_progress; } }
        public bool allowSceneActivation { get; set; } = true;
        internal void Complete() { m_progress = 1f; m_done = true; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Unity's LoadSceneMode also has Additive = 1, which this stub leaves out.
    /// </summary>
    public enum LoadSceneMode { Single = 0 }

    public partial struct Scene
    {
        internal int m_index; internal string m_name;
        public int buildIndex { get { return m_index; } }
        public string name { get { return m_name; } }
        public static bool operator ==(Scene a, Scene b) { return a.m_index == b.m_index; }
        public static bool operator !=(Scene a, Scene b) { return a.m_index != b.m_index; }
        public override bool Equals(object o) { return o is Scene s && s == this; }
        public override int GetHashCode() { return m_index; }
    }

    public static partial class SceneManager
    {
        internal class Pending { public int index; public LoadSceneMode mode; public AsyncOperation op; }
        internal static readonly List<Pending> s_pending = new List<Pending>();
        internal static Scene s_active = SceneAt(0);
        internal static readonly List<int> s_additive = new List<int>();
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static Scene SceneAt(int index)
        {
            var n = EngineLoop.SceneNames;
            string name = index == -2 ? "DontDestroyOnLoad" : n != null && index >= 0 && index < n.Length ? Path.GetFileNameWithoutExtension(n[index]) : index >= 0 ? "Scene" + index : "";
            return new Scene { m_index = index, m_name = name };
        }
        public static Scene GetActiveScene() { return s_active; }

        static int IndexOf(string name)
        {
            var n = EngineLoop.SceneNames;
            if (n != null) for (int i = 0; i < n.Length; i++) if (n[i] == name || Path.GetFileNameWithoutExtension(n[i]) == name) return i;
            // a scene held by a loaded AssetBundle joins the scene table; its content is that asset
            AssetBundle ab = AssetBundle.Holding(name);
            if (ab == null) return -1;
            var names = new List<string>(n ?? new string[0]) { name };
            EngineLoop.SceneNames = names.ToArray();
            s_bundleScenes[names.Count - 1] = ab;
            return names.Count - 1;
        }
        static bool Check(int index, string what)
        {
            var n = EngineLoop.SceneNames;
            if (index < 0 || (n != null && index >= n.Length))
            {
                Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return false;
            }
            return true;
        }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int index, LoadSceneMode mode) { if (Check(index, index.ToString())) s_pending.Add(new Pending { index = index, mode = mode }); }
        public static AsyncOperation LoadSceneAsync(string name) { return LoadSceneAsync(name, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode) { int i = IndexOf(name); return Check(i, name) ? Queue(i, mode) : null; }
        static AsyncOperation Queue(int index, LoadSceneMode mode) { var op = new AsyncOperation(); s_pending.Add(new Pending { index = index, mode = mode, op = op }); return op; }

        // Applied at the start of a frame.
        internal static void ApplyPending()
        {
            while (s_pending.Count > 0)
            {
                var p = s_pending[0];
                if (p.op != null && !p.op.allowSceneActivation) { p.op.m_progress = 0.9f; return; }
                s_pending.RemoveAt(0);
                var old = s_active; var scene = SceneAt(p.index);
                if (p.mode == LoadSceneMode.Single)
                {
                    EngineLoop.UnloadSceneObjects();
                    s_additive.Clear();
                    s_active = scene;
                }
                else if (!s_additive.Contains(p.index)) s_additive.Add(p.index);
                AssetBundle sceneBundle;
                Object content = s_bundleScenes.TryGetValue(p.index, out sceneBundle) ? sceneBundle.LoadAsset(scene.name, typeof(GameObject)) : null;
                if (content != null) Object.Instantiate(content);
                var builder = EngineLoop.SceneBuilder;
                if (builder != null)
                {
                    var prev = s_active; s_active = scene;
                    try { builder(p.index); } catch (Exception e) { Debug.LogException(e); }
                    s_active = p.mode == LoadSceneMode.Single ? scene : prev;
                }
                if (p.mode == LoadSceneMode.Single)
                {
                    foreach (var mb in EngineLoop.s_behaviours.ToArray())
                        if (!mb.m_destroyed && mb.m_go.activeInHierarchy) Messages.Call(mb, "OnLevelWasLoaded", p.index);
                }
                sceneLoaded?.Invoke(scene, p.mode);
                if (p.op != null) p.op.Complete();
            }
        }
        static readonly Dictionary<int, AssetBundle> s_bundleScenes = new Dictionary<int, AssetBundle>();
        internal static void ResetState() { s_bundleScenes.Clear(); s_pending.Clear(); s_additive.Clear(); s_active = SceneAt(0); sceneLoaded = null; }
    }
}
