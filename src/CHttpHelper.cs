using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using UnityEngine;

/// <summary>
/// HTTP requests, telemetry check points, ping and DNS helpers.
/// Requests run off the main thread; their callbacks are queued and called by posRequest(), which a
/// hidden MonoBehaviour runs every frame, so callbacks (Lua ones too) always run on the main thread.
/// </summary>
public class CHttpHelper
{
	private const int DEFAULT_TIMEOUT = 10000;	// ms

	private static CHttpHelper g_instance;
	private static HttpClient g_client;
	private static readonly object g_lock = new object();
	private static readonly Queue<Action> g_results = new Queue<Action>();
	private static CHttpHelperPump g_pump;
	private static int g_mainThread;

	private class CHttpHelperPump : MonoBehaviour
	{
		void Update()
		{
			getInstance().posRequest();
		}
	}

	public CHttpHelper() { }

	public static CHttpHelper getInstance()
	{
		if (g_instance == null)
		{
			g_instance = new CHttpHelper();
		}
		return g_instance;
	}

	private static HttpClient client
	{
		get
		{
			lock (g_lock)
			{
				if (g_client == null)
				{
					HttpClientHandler handler = new HttpClientHandler();
					handler.ServerCertificateCustomValidationCallback = (msg, cert, chain, errors) => getInstance().CheckValidationResult(msg, cert, chain, errors);
					g_client = new HttpClient(handler);
					g_client.Timeout = Timeout.InfiniteTimeSpan;
				}
				return g_client;
			}
		}
	}

	// The first caller is taken as the main thread; only it creates the pump object.
	private static void ensurePump()
	{
		int id = Thread.CurrentThread.ManagedThreadId;
		if (g_mainThread == 0)
		{
			g_mainThread = id;
		}
		if (id == g_mainThread && g_pump == null)
		{
			GameObject go = new GameObject("CHttpHelper");
			UnityEngine.Object.DontDestroyOnLoad(go);
			g_pump = go.AddComponent<CHttpHelperPump>();
		}
	}

	private static void post(Action call)
	{
		lock (g_results)
		{
			g_results.Enqueue(call);
		}
	}

	// GET; returns the HTTP status code, or -1 (text = error message) when no response came.
	private static int request(string url, int timeout, out string text)
	{
		try
		{
			using (CancellationTokenSource cts = new CancellationTokenSource(timeout > 0 ? timeout : DEFAULT_TIMEOUT))
			using (HttpResponseMessage resp = client.Send(new HttpRequestMessage(HttpMethod.Get, url), cts.Token))
			using (StreamReader sr = new StreamReader(resp.Content.ReadAsStream(cts.Token)))
			{
				text = sr.ReadToEnd();
				return (int)resp.StatusCode;
			}
		}
		catch (Exception e)
		{
			text = e.Message;
			return -1;
		}
	}

	public void AsynWebRequest(string url, HttpRequsetCallback callback)
	{
		AsynWebRequest(url, DEFAULT_TIMEOUT, callback);
	}

	// timeout in ms; callback(code, text) is called on the main thread
	public void AsynWebRequest(string url, int timeout, HttpRequsetCallback callback)
	{
		ensurePump();
		ThreadPool.QueueUserWorkItem(delegate(object o) { requestAndPost(url, timeout, callback); });
	}

	private static void requestAndPost(string url, int timeout, HttpRequsetCallback callback)
	{
		string text;
		int code = request(url, timeout, out text);
		if (callback != null)
			post(() => callback(code, text));
	}

	// Same as AsynWebRequest, on a thread of its own
	public void AsynThreadWebRequest(string url, int timeout, HttpRequsetCallback callback)
	{
		ensurePump();
		Thread thread = new Thread(delegate() { requestAndPost(url, timeout, callback); });
		thread.IsBackground = true;
		thread.Start();
	}

	// Blocking GET: the body, or an empty string on failure
	public string getRequest(string url)
	{
		string text;
		return request(url, DEFAULT_TIMEOUT, out text) == 200 ? text : string.Empty;
	}

	public string getRequest(string url, EVENT_ELEMENT callback)
	{
		return getRequest(url, callback, DEFAULT_TIMEOUT);
	}

	// Asynchronous: callback(body) on the main thread (null on failure); returns an empty string
	public string getRequest(string url, EVENT_ELEMENT callback, int timeout)
	{
		AsynWebRequest(url, timeout, delegate(int code, string text)
		{
			if (callback != null)
				callback(code == 200 ? text : null);
		});
		return string.Empty;
	}

	public void SynWebRequest(string url, int timeout, ref int code, ref string text)
	{
		code = request(url, timeout, out text);
	}

	// Calls the callbacks of finished requests (on the calling thread)
	public void posRequest()
	{
		while (true)
		{
			Action call;
			lock (g_results)
			{
				if (g_results.Count == 0)
					return;
				call = g_results.Dequeue();
			}
			try
			{
				call();
			}
			catch (Exception e)
			{
				DebugConsole.LogError("CHttpHelper callback: " + e.Message);
			}
		}
	}

	public bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
	{
		return errors == SslPolicyErrors.None;
	}

	#region Check points
	public static void SendInformationPoint(string id) { SendInformationPoint(id, string.Empty, string.Empty); }
	public static void SendInformationPoint(float id) { SendInformationPoint(pointId(id), string.Empty, string.Empty); }
	public static void SendInformationPoint(string id, string value) { SendInformationPoint(id, value, string.Empty); }
	public static void SendInformationPoint(float id, string value) { SendInformationPoint(pointId(id), value, string.Empty); }
	public static void SendInformationPoint(float id, string value, string info) { SendInformationPoint(pointId(id), value, info); }
	public static void SendInformationPoint(float id, string value, float info) { SendInformationPoint(pointId(id), value, pointId(info)); }

	// Queues the check point "id" (with a value and extra info) with CheckPointMgr, which sends it to
	// Settings [app settings] check_point_url until the server confirms it. Any thread.
	public static void SendInformationPoint(string id, string value, string info)
	{
		ensurePump();
		CheckPointMgr.getInstance().sendCheckPoint("0", id ?? string.Empty, string.Empty, value, info);
	}

	// A check point setting from Settings [app settings]
	public static string GetCheckPointParam(string key, string def)
	{
		IniFile settings = GlobalPath.Settings;
		return settings == null ? def : settings.getString("app settings", key, def);
	}

	private static string pointId(float id)
	{
		return id.ToString(CultureInfo.InvariantCulture);
	}
	#endregion

	#region Network tools
	// Round trip time in ms, or -1 when the host does not answer within timeout ms
	public int Ping(string ip, int timeout)
	{
		try
		{
			using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
			{
				System.Net.NetworkInformation.PingReply reply = ping.Send(ip, timeout);
				return reply.Status == System.Net.NetworkInformation.IPStatus.Success ? (int)reply.RoundtripTime : -1;
			}
		}
		catch (Exception)
		{
			return -1;
		}
	}

	// callback(failCount, ip, timeMs) on the main thread, as UPing reports: (1, ip, int.MaxValue) on failure
	public void PingAsyn(string ip, int timeout, PingCallback callback)
	{
		ensurePump();
		ThreadPool.QueueUserWorkItem(delegate(object o)
		{
			int time = Ping(ip, timeout);
			if (callback != null)
				post(() => callback(time < 0 ? 1 : 0, ip, time < 0 ? int.MaxValue : time));
		});
	}

	// Resolves host; ip = its IPv4 address that answers a ping fastest (else the first address)
	public static bool GetQuickIPInHost(string host, ref string ip)
	{
		if (string.IsNullOrEmpty(host))
			return false;
		IPAddress[] list;
		try
		{
			list = Dns.GetHostAddresses(host);
		}
		catch (Exception e)
		{
			DebugConsole.LogWarn("GetQuickIPInHost " + host + ": " + e.Message);
			return false;
		}
		List<IPAddress> v4 = new List<IPAddress>();
		foreach (IPAddress a in list)
		{
			if (a.AddressFamily == AddressFamily.InterNetwork)
				v4.Add(a);
		}
		if (v4.Count == 0)
			v4.AddRange(list);
		if (v4.Count == 0)
			return false;

		string best = v4[0].ToString();
		int bestTime = int.MaxValue;
		for (int i = 0; v4.Count > 1 && i < v4.Count; i++)
		{
			int time = getInstance().Ping(v4[i].ToString(), 1000);
			if (time >= 0 && time < bestTime)
			{
				bestTime = time;
				best = v4[i].ToString();
			}
		}
		ip = best;
		return true;
	}

	public static void OpenLink(string url)
	{
		Application.OpenURL(url);
	}
	#endregion
}
