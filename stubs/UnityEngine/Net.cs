// Stand-in for Unity's WWW (real http:// and file:// reads in the background), Ping, Caching, SystemInfo and AndroidJava* (engine not available here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    // Runs in the background; the main loop only reads isDone/progress/results.
    public partial class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        readonly CancellationTokenSource m_cts = new CancellationTokenSource();
        volatile bool m_done;
        byte[] m_bytes; string m_error; long m_total = -1, m_received;
        AssetBundle m_bundle;
        public string url { get; private set; }

        public WWW(string url) { Begin(url); }

        void Begin(string u)
        {
            url = u;
            var token = m_cts.Token;
            Task.Run(async () =>
            {
                try
                {
                    if (u == null) throw new ArgumentNullException("url");
                    if (u.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || u.StartsWith("/")) ReadFile(u);
                    else if (u.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || u.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) await Fetch(u, token);
                    else m_error = "<url> malformed";
                }
                catch (OperationCanceledException) when (token.IsCancellationRequested) { m_error = "Aborted"; }
                catch (TaskCanceledException) { m_error = "Request timeout"; }
                catch (HttpRequestException) { m_error = "Cannot connect to destination host"; }
                catch (Exception e) { m_error = e.Message; }
                finally { m_done = true; }
            });
        }
        void ReadFile(string u)
        {
            var path = u.StartsWith("/") ? u : Uri.UnescapeDataString(u.Substring(7));
            if (!File.Exists(path)) { m_error = "Couldn't open file " + path; return; }
            var b = File.ReadAllBytes(path); m_total = b.Length; m_received = b.Length; m_bytes = b;
        }
        async Task Fetch(string u, CancellationToken token)
        {
            var req = new HttpRequestMessage(HttpMethod.Get, u);
            using (var resp = await s_http.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, token))
            {
                m_total = resp.Content.Headers.ContentLength ?? -1;
                var ms = new MemoryStream(); var buf = new byte[16384];
                using (var s = await resp.Content.ReadAsStreamAsync())
                {
                    int n;
                    while ((n = await s.ReadAsync(buf, 0, buf.Length, token)) > 0) { ms.Write(buf, 0, n); Interlocked.Add(ref m_received, n); }
                }
                m_bytes = ms.ToArray();
                if (!resp.IsSuccessStatusCode) m_error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
        }

        public override bool keepWaiting { get { return !m_done; } }
        public bool isDone { get { return m_done; } }
        public float progress { get { if (m_done) return 1f; long t = Interlocked.Read(ref m_total); return t > 0 ? Math.Min(0.99f, (float)Interlocked.Read(ref m_received) / t) : 0f; } }
        public string error { get { return m_done ? m_error : null; } }
        public byte[] bytes { get { return m_done && m_bytes != null ? m_bytes : new byte[0]; } }
        public string text { get { return m_done && m_bytes != null ? Decode(m_bytes) : ""; } }
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_done || m_error != null || m_bytes == null) return null;
                return m_bundle ?? (m_bundle = AssetBundle.LoadFromMemory(m_bytes));
            }
        }
        public void Dispose() { if (!m_done) m_cts.Cancel(); }

        internal static string Decode(byte[] b, int offset = 0)
        {
            if (b.Length - offset >= 3 && b[offset] == 0xEF && b[offset + 1] == 0xBB && b[offset + 2] == 0xBF) offset += 3;
            return Encoding.UTF8.GetString(b, offset, b.Length - offset);
        }
    }

    // Real ICMP echo in the background (time -1 when it fails).
    public sealed partial class Ping
    {
        volatile bool m_done; volatile int m_time = -1;
        public Ping(string address)
        {
            Task.Run(() =>
            {
                try { using (var p = new System.Net.NetworkInformation.Ping()) { var r = p.Send(address, 2000); if (r.Status == System.Net.NetworkInformation.IPStatus.Success) m_time = (int)r.RoundtripTime; } }
                catch (Exception) { }
                finally { m_done = true; }
            });
        }
        public bool isDone { get { return m_done; } }
        public int time { get { return m_done ? m_time : -1; } }
    }

    public static partial class Caching
    {
        /// <summary>
        /// Always reports success and clears nothing in this stub, whereas Unity's CleanCache
        /// deletes the cached AssetBundle data and returns false when the cache is in use.
        /// </summary>
        public static bool CleanCache() { return true; }
    }

    public static partial class SystemInfo
    {
        public static bool supportsImageEffects { get { return true; } }
        public static bool supportsRenderTextures { get { return true; } }
        /// <summary>
        /// The format argument is ignored and every format is reported as supported in this stub,
        /// unlike Unity, which answers from what the current graphics device can render to.
        /// </summary>
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
    }

    // Java is not there off Android: constructing a Java object throws, as a desktop player does.
    public partial class AndroidJavaObject : IDisposable
    {
        internal const string NoJava = "Java classes are only available on Android.";
        protected AndroidJavaObject() { }
        public void Call(string methodName, params object[] args) { throw new Exception(NoJava); }
        public T GetStatic<T>(string fieldName) { throw new Exception(NoJava); }
        public void Dispose() { }
    }
    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw new Exception("AndroidJavaClass '" + className + "': " + NoJava); }
    }
}
