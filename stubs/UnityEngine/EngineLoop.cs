// Stand-in for Unity's player loop (frames, messages, coroutines, deferred destroy, scene loads); EngineLoop is stand-in-only API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public partial class YieldInstruction { }
    public sealed partial class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done, m_eof;
        internal int m_frame;
        internal float m_until = float.NegativeInfinity;
        internal object m_wait;
    }

    public static partial class EngineLoop
    {
        public static Action<int> SceneBuilder;
        public static string[] SceneNames;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Component> s_tickers = new List<Component>();
        static List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
        internal static bool s_inFrame, s_inEof;
        static int s_mainThread;

        internal static void NoteMainThread() { if (s_mainThread == 0) s_mainThread = Thread.CurrentThread.ManagedThreadId; }
        internal static bool IsMainThread { get { return s_mainThread == 0 || s_mainThread == Thread.CurrentThread.ManagedThreadId; } }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb) s_behaviours.Add(mb);
            else if (c.NeedsTick) s_tickers.Add(c);
        }
        internal static void Unregister(Component c)
        {
            if (c is MonoBehaviour mb) { s_behaviours.Remove(mb); StopCoroutines(mb); }
            else s_tickers.Remove(c);
        }

        internal static void ScheduleDestroy(Object o, float t)
        {
            foreach (var kv in s_destroys) if (ReferenceEquals(kv.Key, o)) return;
            s_destroys.Add(new KeyValuePair<Object, float>(o, Time.time + Math.Max(0, t)));
        }

        // One frame.
        public static void Step()
        {
            if (s_inFrame) throw new InvalidOperationException("EngineLoop.Step is not re-entrant");
            NoteMainThread();
            s_inFrame = true;
            try
            {
                Time.s_frameCount++;
                SceneManagement.SceneManager.ApplyPending();
                Debug.DrainThreaded();
                RunStarts();
                // Step never sends a FixedUpdate message, unlike Unity, which calls FixedUpdate on
                // active behaviours at a fixed time step before Update.
                foreach (var mb in s_behaviours.ToArray())
                    if (mb.m_started && Runs(mb)) Messages.Call(mb, "Update");
                RunCoroutines(false);
                foreach (var c in s_tickers.ToArray())
                    if (!c.m_destroyed && c.m_go.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) c.EngineTick();
                foreach (var mb in s_behaviours.ToArray())
                    if (mb.m_started && Runs(mb)) Messages.Call(mb, "LateUpdate");
                GUIUtility.guiDepth = 1;
                // OnGUI is called once per frame here, unlike Unity, which calls it once for each
                // GUI event, so at least once for layout and once for repaint in each frame.
                foreach (var mb in s_behaviours.ToArray())
                    if (mb.m_started && Runs(mb)) Messages.Call(mb, "OnGUI");
                GUIUtility.guiDepth = 0;
                s_inEof = true;
                RunCoroutines(true);
                s_inEof = false;
                RunDestroys();
            }
            finally
            {
                s_inFrame = false; s_inEof = false;
                Input.EndFrame();
                GUI.EndFrame();
                Time.Advance();
            }
        }

        static bool Runs(MonoBehaviour mb) { return !mb.m_destroyed && mb.enabled && mb.m_go.activeInHierarchy; }

        static void RunStarts()
        {
            foreach (var mb in s_behaviours.ToArray())
            {
                if (mb.m_started || !mb.m_awoken || !Runs(mb)) continue;
                mb.m_started = true;
                var r = Messages.Call(mb, "Start") as IEnumerator;
                if (r != null && !mb.m_destroyed) StartCoroutine(mb, r, "Start");
            }
        }


        static void RunDestroys()
        {
            foreach (var kv in s_destroys.ToArray())
            {
                if (kv.Value > Time.time + 1e-5f) continue;
                s_destroys.Remove(kv);
                if (!Object.IsNull(kv.Key)) kv.Key.DestroyNow();
            }
        }

        // Coroutines.
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (routine == null) { Debug.LogError("Coroutine continue failure"); return null; }
            if (Object.IsNull(mb) || !mb.m_go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (mb != null ? mb.name : "") + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_owner = mb };
            c.m_stack.Push(routine);
            s_coroutines.Add(c);
            Run(c);
            return c;
        }
        internal static void StopCoroutines(MonoBehaviour mb) { StopCoroutine(mb, c => true); }
        internal static void StopCoroutine(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (var c in s_coroutines.ToArray()) if (c.m_owner == (object)mb && !c.m_done && match(c)) Finish(c);
        }
        static void Finish(Coroutine c) { c.m_done = true; c.m_wait = null; s_coroutines.Remove(c); }

        static void Run(Coroutine c)
        {
            while (!c.m_done)
            {
                if (Object.IsNull(c.m_owner)) { Finish(c); return; }
                var top = c.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, c.m_owner); Finish(c); return; }
                if (c.m_done) return;
                if (!more) { c.m_stack.Pop(); if (c.m_stack.Count == 0) { Finish(c); ResumeWaiters(c); return; } continue; }
                var y = top.Current;
                c.m_wait = null; c.m_eof = false; c.m_until = float.NegativeInfinity; c.m_frame = Time.s_frameCount + 1;
                if (y is IEnumerator e2 && !(y is Coroutine)) { c.m_stack.Push(e2); continue; }
                if (y is WaitForSeconds ws) c.m_until = Time.time + ws.m_Seconds;
                else if (y is WaitForEndOfFrame) { c.m_eof = true; c.m_frame = s_inEof || !s_inFrame ? Time.s_frameCount + 1 : Time.s_frameCount; }
                else if (y is Coroutine || y is AsyncOperation) c.m_wait = y;
                return;
            }
        }

        // A coroutine waiting on a finished one goes on in the same frame.
        static void ResumeWaiters(Coroutine done)
        {
            foreach (var w in s_coroutines.ToArray())
                if (!w.m_done && ReferenceEquals(w.m_wait, done)) { w.m_wait = null; w.m_frame = 0; if (Ready(w, w.m_eof)) Run(w); }
        }

        static bool Ready(Coroutine c, bool eof)
        {
            if (c.m_eof != eof || Time.s_frameCount < c.m_frame) return false;
            if (Time.time < c.m_until - 1e-5f) return false;
            if (c.m_wait is Coroutine w) return w.m_done;
            if (c.m_wait is AsyncOperation a) return a.isDone;
            return true;
        }

        static void RunCoroutines(bool eof)
        {
            foreach (var c in s_coroutines.ToArray())
            {
                if (c.m_done) continue;
                if (Object.IsNull(c.m_owner)) { Finish(c); continue; }
                if (Ready(c, eof)) Run(c);
            }
        }

        // Scene change: destroy what is not kept, then ask the player to build the scene.
        internal static void UnloadSceneObjects()
        {
            foreach (var go in s_objects.ToArray())
                if (!go.m_destroyed && go.m_transform.m_parent == null && !go.m_keep) go.DestroyNow();
            s_destroys.RemoveAll(kv => Object.IsNull(kv.Key));
        }

        // Between tests: destroy every object at once, forget pending work, reset Time and Input.
        public static void Reset()
        {
            NoteMainThread();
            foreach (var go in s_objects.ToArray())
                if (!go.m_destroyed && go.m_transform.m_parent == null) { try { go.DestroyNow(); } catch (Exception e) { Debug.LogException(e); } }
            s_objects.Clear(); s_behaviours.Clear(); s_tickers.Clear(); s_coroutines.Clear(); s_destroys.Clear();
            SceneManagement.SceneManager.ResetState();
            Resources.ResetState();
            AssetBundle.ResetState();
            Time.ResetState();
            Input.ResetState();
            Debug.ResetState();
            GUI.ResetState();
            s_inFrame = false; s_inEof = false;
        }
    }

    public static partial class Time
    {
        // The stand-in's frame step (one EngineLoop.Step): fixedDeltaTime, 1/30 s unless set.
        static float FrameStep { get { return fixedDeltaTime; } }
        internal static int s_frameCount;
        static float s_time, s_timeScale = 1f;
        static readonly System.Diagnostics.Stopwatch s_watch = System.Diagnostics.Stopwatch.StartNew();
        public static float timeScale { get { return s_timeScale; } set { s_timeScale = Math.Max(0, value); } }
        /// <summary>
        /// deltaTime is always the fixed step times timeScale, unlike Unity, where it is the
        /// measured time of the last frame. With the default step and timeScale 0.5, every frame is
        /// 1/60 s, and Time.time reads 1.0 after 60 Steps.
        /// </summary>
        public static float deltaTime { get { return FrameStep * s_timeScale; } }
        public static float unscaledDeltaTime { get { return FrameStep; } }
        public static float time { get { return s_time; } }
        /// <summary>
        /// The default step is 1/30 s here, unlike Unity's default fixed timestep of 0.02 s. This
        /// value also sets the length of every frame.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = 1f / 30f;
        public static int frameCount { get { return s_frameCount; } }
        public static float realtimeSinceStartup { get { return (float)s_watch.Elapsed.TotalSeconds; } }
        internal static void Advance() { s_time += deltaTime; }
        internal static void ResetState() { s_frameCount = 0; s_time = 0; s_timeScale = 1; fixedDeltaTime = 1f / 30f; }
    }
}
