// Stand-in for Unity's Object, GameObject, Component, Behaviour and MonoBehaviour (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public enum HideFlags { HideAndDontSave = 61 }
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public partial class Object
    {
        static int s_nextId;
        [NonSerialized] internal int m_id = Interlocked.Increment(ref s_nextId);
        [NonSerialized] internal bool m_destroyed;
        [NonSerialized] string m_name = "";
        [NonSerialized] public HideFlags hideFlags;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string v) { m_name = v ?? ""; }
        public override int GetHashCode() { return m_id; }
        public override bool Equals(object other) { var o = other as Object; if (other != null && o == null) return false; return this == o; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineLoop.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// The allowDestroyingAssets argument is ignored in this stub, and any object not yet
        /// destroyed is marked destroyed at once; Unity refuses to destroy assets unless that
        /// argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) obj.DestroyNow(); }
        internal virtual void DestroyNow() { m_destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target is Component c ? c.gameObject : null);
            if (IsNull(go)) return;
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            go.m_keep = true;
        }

        // Instantiate: copies the hierarchy; references inside it point at the copy.
        public static Object Instantiate(Object original) { return Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, false, position, rotation); }

        static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                var copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var clone = Cloner.CloneHierarchy(go, map);
            clone.name = go.name + "(Clone)";
            var t = clone.transform;
            if (parent != null)
            {
                if (worldSpace) { Vector3 wp = go.transform.position; Quaternion wr = go.transform.rotation; t.SetParentRaw(parent); t.position = wp; t.rotation = wr; }
                else t.SetParentRaw(parent);
            }
            if (pos.HasValue) t.position = pos.Value;
            if (rot.HasValue) t.rotation = rot.Value;
            if (clone.activeInHierarchy) GameObject.Activate(clone);
            return original is Component ? (Object)map[original] : clone;
        }
        internal virtual Object CloneAsset()
        {
            // MemberwiseClone copies fields shallowly, so reference-typed fields such as arrays
            // and lists stay shared with the original unless a subclass's AfterAssetClone replaces
            // them. Unity's Instantiate copies the serialized data of such objects separately.
            var c = (Object)MemberwiseClone();
            c.m_id = Interlocked.Increment(ref s_nextId); c.m_destroyed = false; c.AfterAssetClone();
            return c;
        }
        internal virtual void AfterAssetClone() { }

    }

    public sealed partial class GameObject : Object
    {
        [NonSerialized] internal List<Component> m_comps = new List<Component>();
        [NonSerialized] internal Transform m_transform;
        [NonSerialized] internal bool m_activeSelf = true, m_asset, m_keep;
        [NonSerialized] public int layer;
        [NonSerialized] public bool isStatic;
        [NonSerialized] string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name; m_asset = asset;
            m_transform = (Transform)Construct(typeof(Transform));
            if (!asset) EngineLoop.s_objects.Add(this);
            EngineLoop.NoteMainThread();
        }
        internal Component Construct(Type t)
        {
            var prev = Component.s_constructingFor; Component.s_constructingFor = this;
            Component c;
            try { c = (Component)Activator.CreateInstance(t, true); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            finally { Component.s_constructingFor = prev; }
            c.m_go = this; m_comps.Add(c);
            if (!m_asset) EngineLoop.Register(c);
            c.OnAttach();
            return c;
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_transform; } }
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which rejects a tag that is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value; } }
        public bool CompareTag(string t) { return m_tag == t; }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy { get { return m_activeSelf && !m_destroyed && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (m_destroyed || value == m_activeSelf) return;
            bool was = activeInHierarchy; m_activeSelf = value; bool now = activeInHierarchy;
            if (m_asset) return;
            if (!was && now) Activate(this);
            else if (was && !now) Deactivate(this);
        }

        // Awake/OnEnable of everything in the hierarchy that is now active.
        internal static void Activate(GameObject go)
        {
            if (go.m_asset || !go.activeInHierarchy) return;
            foreach (var c in go.m_comps.ToArray())
            {
                if (IsNull(c) || !go.activeInHierarchy) continue;
                c.EngineActivate();
            }
            foreach (var ch in go.m_transform.m_children.ToArray()) if (ch.gameObject.m_activeSelf) Activate(ch.gameObject);
        }
        internal static void Deactivate(GameObject go)
        {
            if (go.m_asset) return;
            foreach (var c in go.m_comps.ToArray()) if (!IsNull(c)) c.EngineDeactivate();
            foreach (var ch in go.m_transform.m_children.ToArray()) if (ch.gameObject.m_activeSelf) Deactivate(ch.gameObject);
        }

        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            if (activeInHierarchy) Deactivate(this);
            SendDestroy(this);
            MarkDestroyed(this);
            if (m_transform.m_parent != null) m_transform.m_parent.m_children.Remove(m_transform);
        }
        static void SendDestroy(GameObject go)
        {
            foreach (var c in go.m_comps.ToArray()) if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) { mb.m_awoken = false; EngineLoop.StopCoroutines(mb); Messages.Call(mb, "OnDestroy"); }
            foreach (var ch in go.m_transform.m_children.ToArray()) SendDestroy(ch.gameObject);
        }
        static void MarkDestroyed(GameObject go)
        {
            go.m_destroyed = true; EngineLoop.s_objects.Remove(go);
            foreach (var c in go.m_comps) { c.m_destroyed = true; EngineLoop.Unregister(c); }
            foreach (var ch in go.m_transform.m_children) MarkDestroyed(ch.gameObject);
        }

        public Component AddComponent(Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) { Debug.LogError("AddComponent asking for invalid type " + type); return null; }
            if (type == typeof(Transform)) return null;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (rt != null && GetComponent(rt) == null) AddComponent(rt);
            var c = Construct(type);
            if (!m_asset && activeInHierarchy && !c.m_destroyed) c.EngineActivate();
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { foreach (var c in m_comps) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c; return null; }
        public T GetComponent<T>() { foreach (var c in m_comps) if (!c.m_destroyed && c is T t) return t; return default(T); }
        public Component GetComponent(string type) { foreach (var c in m_comps) if (!c.m_destroyed && TypeNamed(c.GetType(), type)) return c; return null; }
        static bool TypeNamed(Type t, string n) { for (; t != null; t = t.BaseType) if (t.Name == n || t.FullName == n) return true; return false; }
        public T[] GetComponents<T>() { var l = new List<T>(); Collect(this, false, false, l); return l.ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { var l = new List<T>(); Collect(this, true, includeInactive, l); return l.Count > 0 ? l[0] : default(T); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { var l = new List<T>(); Collect(this, true, includeInactive, l); return l.ToArray(); }
        public T GetComponentInParent<T>() { for (var t = m_transform; t != null; t = t.m_parent) if (t.gameObject.activeInHierarchy || m_asset) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; } return default(T); }
        static void Collect<T>(GameObject go, bool children, bool includeInactive, List<T> l)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.m_asset) return;
            if (!includeInactive && go.m_asset && !go.m_activeSelf) return;
            foreach (var c in go.m_comps) if (!c.m_destroyed && c is T t) l.Add(t);
            if (children) foreach (var ch in go.m_transform.m_children) Collect(ch.gameObject, true, includeInactive, l);
        }

        // Messages by reflection.
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool got = Messages.Send(this, methodName, value);
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Find by name or path ("a/b", "/root/child"); active objects only.
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var go in EngineLoop.s_objects.ToArray())
            {
                if (go.m_destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                var t = go.m_transform; bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.m_parent; ok = t != null && t.name == parts[i]; }
                if (ok && rooted && t.m_parent != null) ok = false;
                if (ok) return go;
            }
            return null;
        }
    }

    public partial class Component : Object
    {
        [ThreadStatic] internal static GameObject s_constructingFor;
        [NonSerialized] internal GameObject m_go;
        public Component() { m_go = s_constructingFor; }
        internal override string GetName() { return m_go != null ? m_go.name : base.GetName(); }
        internal override void SetName(string v) { if (m_go != null) m_go.name = v; else base.SetName(v); }
        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go != null ? m_go.m_transform : null; } }
        public string tag { get { return m_go.tag; } set { m_go.tag = value; } }

        // Engine hooks: attached; became active+enabled; became inactive or disabled; per-frame tick.
        internal virtual void OnAttach() { }
        internal virtual void EngineActivate() { }
        internal virtual void EngineDeactivate() { }
        internal virtual void EngineTick() { }
        internal virtual bool NeedsTick { get { return false; } }
        internal virtual void AfterCopy() { }
        internal override void DestroyNow()
        {
            if (m_destroyed) return;
            if (this is Transform) { Debug.LogError("Destroying the transform component is not permitted, destroy the GameObject instead."); return; }
            if (m_go != null && m_go.activeInHierarchy) EngineDeactivate();
            if (this is MonoBehaviour mb && mb.m_awoken) { mb.m_awoken = false; EngineLoop.StopCoroutines(mb); Messages.Call(mb, "OnDestroy"); }
            m_destroyed = true; EngineLoop.Unregister(this);
            if (m_go != null) m_go.m_comps.Remove(this);
        }

        public Component GetComponent(Type type) { return m_go.GetComponent(type); }
        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_go.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool inactive) { return m_go.GetComponentsInChildren<T>(inactive); }
        public T GetComponentInParent<T>() { return m_go.GetComponentInParent<T>(); }
        public void SendMessage(string m) { m_go.SendMessage(m); }
    }

    public partial class Behaviour : Component
    {
        bool m_enabled = true;
        [NonSerialized] internal bool m_enabledSent;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (m_destroyed || m_go == null || m_go.m_asset || !m_go.activeInHierarchy) return;
                if (value) EngineActivate(); else EngineDeactivate();
            }
        }
        public bool isActiveAndEnabled { get { return m_enabled && m_go != null && m_go.activeInHierarchy; } }
        internal override void EngineActivate() { if (m_enabled && !m_enabledSent) { m_enabledSent = true; OnEngineEnable(); } }
        internal override void EngineDeactivate() { if (m_enabledSent) { m_enabledSent = false; OnEngineDisable(); } }
        internal virtual void OnEngineEnable() { }
        internal virtual void OnEngineDisable() { }
    }

    public partial class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_awoken, m_started;

        internal override void EngineActivate()
        {
            if (!m_awoken) { m_awoken = true; Messages.Call(this, "Awake"); if (m_destroyed || !m_go.activeInHierarchy) return; }
            if (enabled && !m_enabledSent) { m_enabledSent = true; Messages.Call(this, "OnEnable"); }
        }
        internal override void EngineDeactivate()
        {
            if (m_go != null && !m_go.activeInHierarchy) EngineLoop.StopCoroutines(this);
            if (m_enabledSent) { m_enabledSent = false; Messages.Call(this, "OnDisable"); }
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine, null); }

    }


    // Unity message lookup and calls (any visibility, walking up the class chain).
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> s_cache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo Find(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            lock (s_cache)
            {
                MethodInfo r;
                if (s_cache.TryGetValue(key, out r)) return r;
                for (var t = type; t != null && t != typeof(MonoBehaviour) && r == null; t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && !m.IsGenericMethodDefinition && (argc < 0 ? m.GetParameters().Length <= 1 : m.GetParameters().Length == argc)) { r = m; break; }
                s_cache[key] = r;
                return r;
            }
        }
        internal static object Invoke(object target, MethodInfo m, object arg)
        {
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                var pt = ps[0].ParameterType;
                if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
                args = new[] { arg };
            }
            try { return m.Invoke(m.IsStatic ? null : target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target as Object); }
            catch (ArgumentException e) { Debug.LogException(e, target as Object); }
            return null;
        }
        internal static object Call(MonoBehaviour mb, string name)
        {
            var m = Find(mb.GetType(), name, 0);
            return m == null ? null : Invoke(mb, m, null);
        }
        internal static object Call(MonoBehaviour mb, string name, object arg)
        {
            var m = Find(mb.GetType(), name, 1) ?? Find(mb.GetType(), name, 0);
            return m == null ? null : Invoke(mb, m, arg);
        }
        internal static bool Send(GameObject go, string name, object value)
        {
            if (go.m_destroyed || !go.activeInHierarchy) return false;
            bool got = false;
            foreach (var c in go.m_comps.ToArray())
            {
                var mb = c as MonoBehaviour; if (mb == null || mb.m_destroyed) continue;
                MethodInfo m = value != null ? (Find(mb.GetType(), name, 1) ?? Find(mb.GetType(), name, 0)) : (Find(mb.GetType(), name, 0) ?? Find(mb.GetType(), name, 1));
                if (m == null) continue;
                got = true; Invoke(mb, m, value);
            }
            return got;
        }
    }
}
