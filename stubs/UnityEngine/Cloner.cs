// Stand-in for Unity's serialization-based copy used by Instantiate (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly s_engine = typeof(Object).Assembly;

        internal static GameObject CloneHierarchy(GameObject src, Dictionary<object, object> map)
        {
            var dst = Build(src, map, null);
            foreach (var kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component sc) Copy(sc, (Component)kv.Value, map);
            return dst;
        }

        static GameObject Build(GameObject src, Dictionary<object, object> map, Transform parent)
        {
            var g = new GameObject(src.name, false);
            g.layer = src.layer; g.tag = src.tag; g.isStatic = src.isStatic; g.m_activeSelf = src.m_activeSelf;
            map[src] = g; map[src.m_transform] = g.m_transform;
            if (parent != null) g.m_transform.SetParentRaw(parent);
            foreach (var c in src.m_comps.ToArray())
                if (!(c is Transform) && !c.m_destroyed) map[c] = g.Construct(c.GetType());
            foreach (var ch in src.m_transform.m_children.ToArray()) Build(ch.gameObject, map, g.m_transform);
            return g;
        }

        // Engine types: every field not marked [NonSerialized]; script types: public or [SerializeField] fields Unity would serialize.
        internal static void Copy(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == s_engine;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) continue;
                    var v = f.GetValue(src);
                    object nv;
                    if (engine) { nv = v is Object o && map.TryGetValue(o, out var m) ? m : v; }
                    else
                    {
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                        if (!CopyValue(f.FieldType, v, map, 0, out nv)) continue;
                    }
                    f.SetValue(dst, nv);
                }
            }
            if (dst is Component c) c.AfterCopy();
        }

        static bool CopyValue(Type ft, object v, Dictionary<object, object> map, int depth, out object nv)
        {
            nv = v;
            if (typeof(Object).IsAssignableFrom(ft)) { if (v != null && map.TryGetValue(v, out var m)) nv = m; return true; }
            if (ft.IsPrimitive || ft.IsEnum || ft == typeof(string) || ft == typeof(decimal)) return true;
            // A null array, List or serializable class field stays null in the clone here, unlike
            // Unity, whose serialization turns such a null field into an empty array or list, or
            // into a new instance with default values.
            if (v == null) return !typeof(Delegate).IsAssignableFrom(ft) && !ft.IsInterface;
            if (ft.Assembly == s_engine && !ft.IsArray) { if (v is AnimationCurve ac) nv = new AnimationCurve(ac.keys) { preWrapMode = ac.preWrapMode, postWrapMode = ac.postWrapMode }; return true; }
            if (depth > 7) return false;
            if (ft.IsArray && ft.GetArrayRank() == 1)
            {
                var et = ft.GetElementType(); var a = (Array)v; var r = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) { object e; if (!CopyValue(et, a.GetValue(i), map, depth + 1, out e)) return false; r.SetValue(e, i); }
                nv = r; return true;
            }
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = ft.GetGenericArguments()[0]; var r = (IList)Activator.CreateInstance(ft);
                foreach (var x in (IList)v) { object e; if (!CopyValue(et, x, map, depth + 1, out e)) return false; r.Add(e); }
                nv = r; return true;
            }
            if (!ft.IsDefined(typeof(SerializableAttribute), false) || typeof(Delegate).IsAssignableFrom(ft) || ft.IsGenericType) return false;
            var t = ft.IsAbstract ? v.GetType() : ft;
            // Unity builds a class without a parameterless constructor without running any constructor.
            object copy = ft.IsValueType ? v : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                    object e; if (CopyValue(f.FieldType, f.GetValue(v), map, depth + 1, out e)) f.SetValue(copy, e);
                }
            nv = copy; return true;
        }

        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        // Resolves a class by simple (or full) name over all loaded assemblies; components preferred.
        internal static Type FindType(string name)
        {
            lock (s_types)
            {
                Type r;
                if (s_types.TryGetValue(name, out r) && r != null) return r;
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] ts;
                    try { ts = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types; }
                    foreach (var t in ts)
                        if (t != null && (t.Name == name || t.FullName == name) && (r == null || (!typeof(Component).IsAssignableFrom(r) && typeof(Component).IsAssignableFrom(t)))) r = t;
                }
                s_types[name] = r;
                return r;
            }
        }
    }
}
