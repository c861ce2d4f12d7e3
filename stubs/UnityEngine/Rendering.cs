// Stand-in for Unity's Camera (real projections) and rendering objects that only hold and copy values: Renderer, Material, Shader, textures, Mesh, LineRenderer, ParticleSystem, Graphics, Gizmos (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderTextureFormat { RGB565 = 4, Default = 7 }

    public partial class Camera : Behaviour
    {
        static readonly List<Camera> s_cameras = new List<Camera>();
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f;
        public bool orthographic;
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0, 0, 1, 1);
        float m_aspect = -1f;

        internal override void OnAttach() { if (!m_go.m_asset) s_cameras.Add(this); }
        public static Camera main
        {
            get
            {
                s_cameras.RemoveAll(c => c.m_destroyed);
                foreach (var c in s_cameras) if (c.isActiveAndEnabled && c.gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height); } }
        public Rect pixelRect { get { float sw = targetTexture != null ? targetTexture.width : Screen.width, sh = targetTexture != null ? targetTexture.height : Screen.height; return new Rect(rect.x * sw, rect.y * sh, rect.width * sw, rect.height * sh); } set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); } }
        public float aspect { get { return m_aspect > 0 ? m_aspect : pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } set { m_aspect = value; } }

        public Matrix4x4 worldToCameraMatrix { get { return Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; } }
        public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (!orthographic) return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
                float h = orthographicSize, w = h * aspect; return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
            }
            // A value that is set is dropped in this stub, so the getter always rebuilds the
            // projection from fieldOfView or orthographicSize; Unity keeps a custom projection
            // until ResetProjectionMatrix is called.
            set { }
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var v = worldToCameraMatrix.MultiplyPoint3x4(p);
            var c = projectionMatrix * new Vector4(v.x, v.y, v.z, 1f);
            float w = Math.Abs(c.w) < 1e-12f ? 1e-12f : c.w;
            return new Vector3((c.x / w + 1f) * 0.5f, (c.y / w + 1f) * 0.5f, -v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float nx = p.x * 2f - 1f, ny = p.y * 2f - 1f, z = p.z; Vector3 v;
            if (orthographic) v = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, -z);
            else { float t = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f); v = new Vector3(nx * z * t * aspect, ny * z * t, -z); }
            return cameraToWorldMatrix.MultiplyPoint3x4(v);
        }
        public Vector3 ViewportToScreenPoint(Vector3 p) { var r = pixelRect; return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { var r = pixelRect; return new Vector3(r.width != 0 ? (p.x - r.x) / r.width : 0, r.height != 0 ? (p.y - r.y) / r.height : 0, p.z); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
        public Ray ViewportPointToRay(Vector3 p)
        {
            var o = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            if (orthographic) return new Ray(o, transform.forward);
            return new Ray(o, ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1f)) - o);
        }
        public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
    }

    public partial class Renderer : Component
    {
        public bool enabled = true;
        internal Material[] m_materials = new Material[0];
        [NonSerialized] bool m_instanced;
        internal override void AfterCopy() { m_materials = (Material[])m_materials.Clone(); }
        public Material sharedMaterial
        {
            get { return m_materials.Length > 0 ? m_materials[0] : null; }
            set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; }
        }
        public Material[] sharedMaterials { get { return (Material[])m_materials.Clone(); } set { m_materials = value != null ? (Material[])value.Clone() : new Material[0]; m_instanced = false; } }
        // First access gives this renderer its own copies, as Unity does.
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set { sharedMaterial = value; m_instanced = true; }
        }
        public Material[] materials { get { Instance(); return (Material[])m_materials.Clone(); } set { m_materials = value != null ? (Material[])value.Clone() : new Material[0]; m_instanced = true; } }
        void Instance()
        {
            if (m_instanced) return;
            m_instanced = true;
            if (m_materials.Length == 0) m_materials = new[] { new Material((Shader)null) { name = "Default-Material (Instance)" } };
            for (int i = 0; i < m_materials.Length; i++)
                if (!Object.IsNull(m_materials[i])) { var n = m_materials[i].name; m_materials[i] = new Material(m_materials[i]); m_materials[i].name = n + " (Instance)"; }
        }
    }
    public partial class MeshRenderer : Renderer { }
    public partial class ParticleSystemRenderer : Renderer { }
    public partial class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        /// <summary>
        /// This stub copies the shared mesh as it is stored, unlike Unity, which bakes the mesh in
        /// its current skinned pose.
        /// </summary>
        public void BakeMesh(Mesh mesh) { if (mesh != null && sharedMesh != null) mesh.CopyFrom(sharedMesh); }
    }
    public partial class LineRenderer : Renderer
    {
        internal Vector3[] m_positions = new Vector3[0];
        public bool useWorldSpace = true;
        internal override void AfterCopy() { base.AfterCopy(); m_positions = (Vector3[])m_positions.Clone(); }
        public int positionCount { get { return m_positions.Length; } set { Array.Resize(ref m_positions, Math.Max(0, value)); } }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 p) { m_positions[index] = p; }
    }

    public partial class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        public int maximumLOD = -1;
        /// <summary>
        /// Always true in this stub, whereas Unity reports whether the shader can run on the
        /// current hardware.
        /// </summary>
        public bool isSupported { get { return true; } }
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            // Any non-empty name gives a shader here, unlike Unity, which returns null for a
            // shader name it cannot find.
            lock (s_shaders) { Shader s; if (!s_shaders.TryGetValue(name, out s) || IsNull(s)) s_shaders[name] = s = new Shader { name = name }; return s; }
        }
    }

    // A property map: what is set is read back; nothing is drawn.
    public partial class Material : Object
    {
        internal Dictionary<string, object> m_props = new Dictionary<string, object>();
        public Shader shader;
        int m_queue = -1;
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { if (source != null) { shader = source.shader; m_queue = source.m_queue; name = source.name; m_props = new Dictionary<string, object>(source.m_props); } }
        internal override void AfterAssetClone() { m_props = new Dictionary<string, object>(m_props); }
        /// <summary>
        /// A queue that was never set reads as 2000 whatever the shader, whereas Unity uses the
        /// shader's own queue in that case.
        /// </summary>
        public int renderQueue { get { return m_queue >= 0 ? m_queue : 2000; } set { m_queue = value; } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
        T Get<T>(string n, T def) { object v; return m_props.TryGetValue(n, out v) && v is T t ? t : def; }
        public void SetColor(string n, Color v) { m_props[n] = v; }
        public Color GetColor(string n) { return Get(n, Color.white); }
        public void SetFloat(string n, float v) { m_props[n] = v; }
        public void SetVector(string n, Vector4 v) { m_props[n] = v; }
        public void SetTexture(string n, Texture v) { m_props[n] = v; }
        public Texture GetTexture(string n) { return Get<Texture>(n, null); }
        public void SetTextureOffset(string n, Vector2 v) { m_props[n + "#offset"] = v; }
        public Vector2 GetTextureOffset(string n) { return Get(n + "#offset", Vector2.zero); }
        public void SetTextureScale(string n, Vector2 v) { m_props[n + "#scale"] = v; }
        public Vector2 GetTextureScale(string n) { return Get(n + "#scale", Vector2.one); }
    }

    public partial class Texture : Object
    {
        internal int m_width, m_height;
        public virtual int width { get { return m_width; } set { m_width = value; } }
        public virtual int height { get { return m_height; } set { m_height = value; } }
    }
    public partial class Texture2D : Texture
    {
        public Texture2D(int width, int height) { m_width = width; m_height = height; }
    }
    public partial class RenderTexture : Texture
    {
        public RenderTextureFormat format;
        public RenderTexture(int width, int height, int depth) { m_width = width; m_height = height; format = RenderTextureFormat.Default; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
        public bool Create() { return true; }
        /// <summary>
        /// Each call makes a new texture in this stub, whereas Unity may hand back a pooled one
        /// that was released earlier.
        /// </summary>
        public static RenderTexture GetTemporary(int w, int h, int depth, RenderTextureFormat format) { var r = new RenderTexture(w, h, depth, format) { name = "TempBuffer" }; r.Create(); return r; }
        public static void ReleaseTemporary(RenderTexture t) { if (!IsNull(t)) t.m_destroyed = true; }
    }

    public partial class Mesh : Object
    {
        internal Vector3[] m_vertices = new Vector3[0];
        internal Vector2[] m_uv = new Vector2[0];
        internal int[] m_triangles = new int[0];
        public Bounds bounds;
        public Mesh() { name = ""; }
        internal override void AfterAssetClone() { m_vertices = (Vector3[])m_vertices.Clone(); m_uv = (Vector2[])m_uv.Clone(); m_triangles = (int[])m_triangles.Clone(); }
        internal void CopyFrom(Mesh o) { m_vertices = o.vertices; m_uv = o.uv; m_triangles = o.triangles; bounds = o.bounds; }
        public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; RecalculateBounds(); } }
        public Vector2[] uv { get { return (Vector2[])m_uv.Clone(); } set { m_uv = value != null ? (Vector2[])value.Clone() : new Vector2[0]; } }
        public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = value != null ? (int[])value.Clone() : new int[0]; } }
        public int vertexCount { get { return m_vertices.Length; } }
        public void RecalculateBounds()
        {
            if (m_vertices.Length == 0) { bounds = new Bounds(); return; }
            Vector3 mn = m_vertices[0], mx = m_vertices[0];
            foreach (var v in m_vertices) { mn = Vector3.Min(mn, v); mx = Vector3.Max(mx, v); }
            var b = new Bounds(); b.SetMinMax(mn, mx); bounds = b;
        }
    }

    public partial class MeshFilter : Component
    {
        public Mesh sharedMesh;
        [NonSerialized] bool m_instanced;
        public Mesh mesh
        {
            get
            {
                if (!m_instanced) { m_instanced = true; if (sharedMesh != null) { var n = sharedMesh.name; sharedMesh = Instantiate(sharedMesh); sharedMesh.name = n + " Instance"; } else sharedMesh = new Mesh(); }
                return sharedMesh;
            }
            set { sharedMesh = value; m_instanced = true; }
        }
    }

    // Holds its settings; plays for its duration (plus particle lifetime) unless it loops.
    // Holds its settings; plays for its duration (plus particle lifetime) unless it loops.
    public partial class ParticleSystem : Component
    {
        public float duration = 5f, startSize = 1f, startLifetime = 5f, startDelay, playbackSpeed = 1f;
        public bool loop = true, playOnAwake = true, enableEmission = true;
        [NonSerialized] bool m_playing, m_paused;
        [NonSerialized] public float time;
        internal override bool NeedsTick { get { return true; } }
        internal override void EngineActivate() { if (playOnAwake && !m_playing) Play(false); }
        internal override void EngineDeactivate() { m_playing = false; }
        IEnumerable<ParticleSystem> Targets(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (var p in Targets(withChildren)) { if (!p.m_paused) p.time = 0; p.m_playing = true; p.m_paused = false; } }
        internal override void EngineTick()
        {
            if (!m_playing || m_paused) return;
            time += Time.deltaTime * playbackSpeed;
            if (!loop && time >= startDelay + duration + startLifetime) m_playing = false;
        }
    }

    public static partial class Graphics
    {
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which copies the source into the destination,
        /// through the material when one is given.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }

    public static partial class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static partial class RenderSettings
    {
        public static Material skybox { get; set; }
    }
}
