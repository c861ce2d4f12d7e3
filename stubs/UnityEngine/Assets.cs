// Stand-in for Unity's Resources, AssetBundle (over plain placeholder files: art is missing) and TextAsset (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public partial class TextAsset : Object
    {
        internal byte[] m_bytes = new byte[0];
        public TextAsset() { }
        internal TextAsset(byte[] bytes, string name) { m_bytes = bytes; this.name = name; }
        public string text { get { return WWW.Decode(m_bytes); } }
        public override string ToString() { return text; }
    }
    public partial class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    // Placeholder asset format: a prefab is lines "<path> : <Component>, <Component>" (path "." = root, "a/b" = child path;
    // a component may carry serialized values: "<Component>(field=value; field=value)", read by Value);
    // a bundle is "[assetName]" headers each followed by that asset's prefab lines (none: a blank object of the requested type).
    internal static class Placeholder
    {
        static readonly string[] s_textExt = { ".txt", ".bytes", ".json", ".xml", ".csv", ".lua", ".ini", ".html", ".htm", ".yaml", ".yml" };
        internal static bool IsText(string ext) { return Array.IndexOf(s_textExt, ext.ToLowerInvariant()) >= 0; }
        static readonly System.Globalization.CultureInfo s_inv = System.Globalization.CultureInfo.InvariantCulture;

        internal static GameObject BuildPrefab(string name, IList<string> lines)
        {
            var root = new GameObject(name, true);
            var values = new List<KeyValuePair<Component, string>>();
            foreach (var raw in lines)
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#") || line.StartsWith("//")) continue;
                int c = line.IndexOf(':');
                string path = (c < 0 ? line : line.Substring(0, c)).Trim();
                var go = Ensure(root, path);
                if (c < 0) continue;
                foreach (var tn in Split(line.Substring(c + 1), ','))
                {
                    var n = tn;
                    string sets = null; int p = n.IndexOf('(');
                    if (p > 0 && n.EndsWith(")")) { sets = n.Substring(p + 1, n.Length - p - 2); n = n.Substring(0, p).Trim(); }
                    var t = Cloner.FindType(n);
                    if (t == null || !typeof(Component).IsAssignableFrom(t)) { Debug.LogWarning("The referenced script (" + n + ") on this Behaviour (Game Object '" + go.name + "') is missing!"); continue; }
                    var comp = go.GetComponent(t);
                    if (t != typeof(Transform) && (comp == null || !t.IsDefined(typeof(DisallowMultipleComponent), true)))
                    {
                        comp = go.AddComponent(t);
                        if (comp is AudioSource) ((AudioSource)comp).clip = new AudioClip { name = name };   // art is missing: a placeholder clip
                    }
                    if (sets != null) foreach (var set in Split(sets, ';')) values.Add(new KeyValuePair<Component, string>(comp, set));
                }
            }
            // values once every path is there, so a reference may name a path of a later line
            foreach (var v in values) SetValue(root, v.Key, v.Value);
            return root;
        }
        // "field=value" on a component or a [Serializable] class: a public or [SerializeField] field, or a property.
        // A value that can't be read is reported with the asset and the field, and left as it was.
        static void SetValue(GameObject root, object target, string set)
        {
            int e = set.IndexOf('=');
            string key = (e < 0 ? set : set.Substring(0, e)).Trim(), text = e < 0 ? "" : set.Substring(e + 1).Trim();
            try
            {
                var f = target.GetType().GetField(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) f = null;
                var pr = f == null ? target.GetType().GetProperty(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
                if (f == null && pr == null) throw new FormatException("no serialized field");
                var v = Value(f != null ? f.FieldType : pr.PropertyType, text, root);
                if (f != null) f.SetValue(target, v); else pr.SetValue(target, v);
            }
            catch (Exception x) { Debug.LogWarning(root.name + ": can't read " + target.GetType().Name + "." + key + " = " + text + " (" + (x.InnerException ?? x).Message + ")"); }
        }
        // A value as its field's type reads it: "@path" the object or component at that path of the prefab ("@." the root);
        // "[a, b]" an array or list; "{field=value; ...}" a [Serializable] class; "(x, y, z)" a vector, quaternion or colour;
        // "name:length" an AnimationClip (blank: art is missing); a name another asset than an object or component (blank, e.g. a texture);
        // "text" in quotes a string holding , or ; and else a number, bool, enum or string.
        static object Value(Type ft, string text, GameObject root)
        {
            if (text.StartsWith("@"))
            {
                var t = text == "@." ? root.transform : root.transform.Find(text.Substring(1));
                var o = t == null ? null : ft == typeof(GameObject) ? t.gameObject : (object)t.GetComponent(ft);
                if (o == null) throw new FormatException("no " + ft.Name + " at " + text.Substring(1));
                return o;
            }
            var et = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
            if (et != null)
            {
                var l = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                foreach (var s in Split(Inner(text, '[', ']'), ',')) l.Add(Value(et, s, root));
                if (!ft.IsArray) return l;
                var a = Array.CreateInstance(et, l.Count); l.CopyTo(a, 0); return a;
            }
            if (text.StartsWith("{"))
            {
                // fields not given keep their initializers: without a parameterless constructor, the first one with default arguments
                var all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                var k = ft.GetConstructor(all, null, Type.EmptyTypes, null) ?? ft.GetConstructors(all)[0];
                var o = k.Invoke(Array.ConvertAll(k.GetParameters(), p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null));
                foreach (var s in Split(Inner(text, '{', '}'), ';')) SetValue(root, o, s);
                return o;
            }
            if (ft.IsValueType && !ft.IsPrimitive && !ft.IsEnum)
            {
                var o = Activator.CreateInstance(ft); var fs = ft.GetFields(BindingFlags.Instance | BindingFlags.Public); var parts = Split(Inner(text, '(', ')'), ',');
                if (parts.Count > fs.Length) throw new FormatException(ft.Name + " has " + fs.Length + " parts");
                for (int i = 0; i < parts.Count; i++) fs[i].SetValue(o, Convert.ChangeType(parts[i], fs[i].FieldType, s_inv));
                return o;
            }
            if (ft.IsEnum) return Enum.Parse(ft, text);
            if (ft == typeof(AnimationClip)) { int c = text.IndexOf(':'); return new AnimationClip { name = c < 0 ? text : text.Substring(0, c), length = c < 0 ? 1f : float.Parse(text.Substring(c + 1), s_inv) }; }
            if (typeof(Object).IsAssignableFrom(ft) && ft != typeof(GameObject) && !typeof(Component).IsAssignableFrom(ft)) return Blank(text, ft);
            if (ft == typeof(string) && text.StartsWith("\"")) return Inner(text, '"', '"');
            return Convert.ChangeType(text, ft, s_inv);
        }
        static string Inner(string text, char open, char close)
        {
            if (text.Length < 2 || text[0] != open || text[text.Length - 1] != close) throw new FormatException("not " + open + "..." + close);
            return text.Substring(1, text.Length - 2);
        }
        // Pieces between separators outside brackets and quotes; blank pieces are dropped.
        static List<string> Split(string s, char sep)
        {
            var r = new List<string>(); int depth = 0, start = 0; bool quoted = false;
            for (int i = 0; i <= s.Length; i++)
            {
                char ch = i < s.Length ? s[i] : sep;
                if (ch == '"') quoted = !quoted;
                if (quoted && i < s.Length) continue;
                depth += "([{".IndexOf(ch) >= 0 ? 1 : ")]}".IndexOf(ch) >= 0 ? -1 : 0;
                if (i < s.Length && (ch != sep || depth != 0)) continue;
                var p = s.Substring(start, i - start).Trim(); if (p.Length > 0) r.Add(p);
                start = i + 1;
            }
            return r;
        }
        static GameObject Ensure(GameObject root, string path)
        {
            var t = root.transform;
            if (path == "." || path.Length == 0) return root.gameObject;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0 || part == ".") continue;
                var ch = t.Find(part);
                if (ch == null) { var g = new GameObject(part, true); g.transform.SetParentRaw(t); ch = g.transform; }
                t = ch;
            }
            return t.gameObject;
        }

        // What a name loads as, for a requested type: prefab lines give a GameObject (or its component); no lines a blank object.
        internal static Object Make(string name, IList<string> lines, Type type, bool prefab)
        {
            if (type == null) type = typeof(Object);
            bool hasLines = false;
            if (lines != null) foreach (var l in lines) if (l.Trim().Length > 0 && !l.Trim().StartsWith("#")) { hasLines = true; break; }
            if (type == typeof(GameObject) || (type == typeof(Object) && (prefab || hasLines)) || (type.IsAssignableFrom(typeof(GameObject)) && hasLines))
                return BuildPrefab(name, lines ?? new string[0]);
            if (typeof(Component).IsAssignableFrom(type))
            {
                var go = BuildPrefab(name, lines ?? new string[0]);
                var c = go.GetComponent(type);
                if (c == null && !hasLines && !type.IsAbstract) c = go.AddComponent(type);
                return c;
            }
            if (hasLines) return null;
            return Blank(name, type);
        }
        internal static Object Blank(string name, Type type)
        {
            Object o;
            if (type == typeof(Object) || type == typeof(GameObject)) o = new GameObject(name, true);
            else if (type == typeof(TextAsset)) o = new TextAsset();
            else if (type == typeof(Texture) || type == typeof(Texture2D)) o = new Texture2D(2, 2);
            else if (type == typeof(RenderTexture)) o = new RenderTexture(2, 2, 0);
            else if (type == typeof(Material)) o = new Material(Shader.Find("Diffuse"));
            else if (type == typeof(Shader)) return Shader.Find(name);
            else if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
            else
            {
                try { o = (Object)Activator.CreateInstance(type, true); }
                catch (MissingMethodException) { return null; }
            }
            o.name = name;
            return o;
        }
        internal static string ShortName(string path) { return Path.GetFileNameWithoutExtension(path.Replace('\\', '/')); }
    }

    public static partial class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        /// <summary>
        /// Resources are read only from dataPath + "/Resources/"; Unity loads from every folder
        /// named Resources in the project.
        /// </summary>
        static string Root { get { return Application.dataPath + "/Resources/"; } }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            var type = systemTypeInstance ?? typeof(Object);
            string key = path + "|" + type.FullName;
            Object o;
            if (s_cache.TryGetValue(key, out o) && !Object.IsNull(o)) return o;
            var file = FindFile(path, type);
            if (file == null) return null;
            o = FromFile(file, type);
            if (o != null) s_cache[key] = o;
            return o;
        }
        static string FindFile(string path, Type type)
        {
            var full = Root + path.Replace('\\', '/');
            var dir = Path.GetDirectoryName(full); var stem = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            string pick = null;
            foreach (var f in Directory.GetFiles(dir))
            {
                var fn = Path.GetFileName(f);
                if (fn.EndsWith(".meta")) continue;
                // A path that includes the file's extension also matches here, because fn is
                // compared with stem as well; Unity's Resources.Load takes the path without its
                // extension.
                if (Path.GetFileNameWithoutExtension(fn) != stem && fn != stem) continue;
                var ext = Path.GetExtension(fn);
                bool wantsPrefab = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type == typeof(Object);
                if (wantsPrefab && ext == ".prefab") return f;
                if (type == typeof(TextAsset) && Placeholder.IsText(ext)) return f;
                if (pick == null) pick = f;
            }
            return pick;
        }
        static Object FromFile(string file, Type type)
        {
            string ext = Path.GetExtension(file), name = Placeholder.ShortName(file);
            if (ext == ".prefab") return Placeholder.Make(name, File.ReadAllLines(file), type, true);
            if (type == typeof(TextAsset) || (type == typeof(Object) && (Placeholder.IsText(ext) || ext.Length == 0)))
                return new TextAsset(File.ReadAllBytes(file), name);
            return Placeholder.Make(name, null, type, false);
        }
        /// <summary>
        /// Here this only empties the load cache and returns an operation that is already done;
        /// Unity frees the assets that nothing references, and isDone turns true only once that
        /// work has finished.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { s_cache.Clear(); var op = new AsyncOperation(); op.Complete(); return op; }
        internal static void ResetState() { s_cache.Clear(); }
    }

    public partial class AssetBundle : Object
    {
        static readonly List<AssetBundle> s_loaded = new List<AssetBundle>();
        internal string m_source;
        internal readonly List<KeyValuePair<string, List<string>>> m_assets = new List<KeyValuePair<string, List<string>>>();
        readonly Dictionary<string, Object> m_cache = new Dictionary<string, Object>();

        internal static AssetBundle Parse(string text, string source)
        {
            var ab = new AssetBundle { m_source = source, name = source != null ? Path.GetFileName(source) : "" };
            List<string> cur = null;
            foreach (var raw in text.Replace("\r", "").Split('\n'))
            {
                var line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]")) { cur = new List<string>(); ab.m_assets.Add(new KeyValuePair<string, List<string>>(line.Substring(1, line.Length - 2).Trim(), cur)); }
                else if (cur != null && line.Length > 0) cur.Add(line);
            }
            return ab;
        }
        static AssetBundle Open(string text, string source)
        {
            s_loaded.RemoveAll(b => IsNull(b));
            if (source != null && s_loaded.Exists(b => b.m_source == source))
            {
                Debug.LogError("The AssetBundle '" + source + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            var ab = Parse(text, source); s_loaded.Add(ab); return ab;
        }
        public static AssetBundle LoadFromFile(string path) { return LoadFromFile(path, 0, 0); }
        /// <summary>
        /// crc is ignored here; Unity checks a nonzero CRC against the bundle's content and fails
        /// the load on a mismatch.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
            var full = Path.GetFullPath(path);
            var bytes = File.ReadAllBytes(full);
            return Open(WWW.Decode(bytes, (int)Math.Min(offset, (ulong)bytes.Length)), full);
        }
        /// <summary>
        /// crc is ignored here too, so no check is made on the bytes.
        /// </summary>
        public static AssetBundle LoadFromMemory(byte[] binary, uint crc = 0) { return binary == null ? null : Open(WWW.Decode(binary), null); }
        internal static void ResetState() { s_loaded.Clear(); }
        internal static AssetBundle Holding(string name) { return s_loaded.Find(b => !IsNull(b) && b.IndexOf(name) >= 0); }

        int IndexOf(string name)
        {
            if (name == null) return -1;
            for (int i = 0; i < m_assets.Count; i++) if (string.Equals(m_assets[i].Key, name, StringComparison.OrdinalIgnoreCase)) return i;
            for (int i = 0; i < m_assets.Count; i++)
            {
                var k = m_assets[i].Key.Replace('\\', '/');
                if (string.Equals(Path.GetFileName(k), name, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileNameWithoutExtension(k), name, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }
        public bool Contains(string name) { return IndexOf(name) >= 0; }
        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
        public Object LoadAsset(string name, Type type)
        {
            if (IsNull(this)) return null;
            int i = IndexOf(name); if (i < 0) return null;
            type = type ?? typeof(Object);
            string key = m_assets[i].Key + "|" + type.FullName;
            Object o;
            if (m_cache.TryGetValue(key, out o) && !IsNull(o)) return o;
            if (type == typeof(AssetBundleManifest)) o = new AssetBundleManifest(m_assets[i].Value) { name = "AssetBundleManifest" };
            else if (type == typeof(TextAsset)) o = new TextAsset(Encoding.UTF8.GetBytes(string.Join("\n", m_assets[i].Value)), Placeholder.ShortName(m_assets[i].Key));
            else o = Placeholder.Make(Placeholder.ShortName(m_assets[i].Key), m_assets[i].Value, type, false);
            if (o != null) m_cache[key] = o;
            return o;
        }
        /// <summary>
        /// Loads at once and returns a request that is already done, so asset is set before
        /// anything yields on it; in Unity the request can finish on a later frame.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { var a = LoadAsset(name, type); var r = new AssetBundleRequest { asset = a }; r.Complete(); return r; }
        // Unload(true) also destroys what was loaded from it.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var o in m_cache.Values) if (!IsNull(o)) DestroyImmediate(o is Component c ? c.gameObject : o, true);
            m_cache.Clear(); s_loaded.Remove(this); m_destroyed = true;
        }
    }

    // A manifest asset's lines are "<bundle> : <dependency>, <dependency>".
    public partial class AssetBundleManifest : Object
    {
        readonly Dictionary<string, string[]> m_deps = new Dictionary<string, string[]>();
        readonly List<string> m_order = new List<string>();
        internal AssetBundleManifest(IList<string> lines)
        {
            foreach (var l in lines)
            {
                int c = l.IndexOf(':'); var b = (c < 0 ? l : l.Substring(0, c)).Trim(); if (b.Length == 0) continue;
                var deps = new List<string>();
                if (c >= 0) foreach (var d in l.Substring(c + 1).Split(',')) if (d.Trim().Length > 0) deps.Add(d.Trim());
                if (!m_deps.ContainsKey(b)) m_order.Add(b);
                m_deps[b] = deps.ToArray();
            }
        }
    }
}
