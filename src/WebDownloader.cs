using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using UnityEngine;

/// <summary>
/// Downloads one file over HTTP to saveDir + the url's file name, with progress, speed and an
/// optional speed limit. SyncDownLoad blocks the calling (worker) thread until it is done.
/// </summary>
public class WebDownloader
{
	private const int TIMEOUT = 30000;	// ms without data before giving up

	private static HttpClient g_client;

	private string m_url = string.Empty;
	private string m_savePath = string.Empty;
	private string m_errMsg = string.Empty;
	private volatile float m_progress = 0;
	private volatile float m_speed = 0;
	private volatile int m_maxSpeed = 0;	// bytes per second, 0 = unlimited
	private Thread m_thread;

	public WebDownloader() { }

	public float Progress { get { return m_progress; } }		// 0..1
	public float Speed { get { return m_speed; } }			// bytes per second

	public string GetErrMsg() { return m_errMsg; }

	public void setMaxSpeed(int maxSpeed)
	{
		m_maxSpeed = Math.Max(0, maxSpeed);
	}

	// Sets up the transfer; startNow runs it at once on a thread of its own
	public void download(string url, string saveDir, bool startNow)
	{
		m_url = url;
		string path = url;
		int end = path.IndexOfAny(new char[] { '?', '#' });
		if (end >= 0)
			path = path.Substring(0, end);
		m_savePath = Path.Combine(saveDir, Uri.UnescapeDataString(path.Substring(path.LastIndexOf('/') + 1)));
		m_progress = 0;
		m_speed = 0;
		if (startNow)
		{
			m_thread = new Thread(delegate() { SyncDownLoad(null, false); });
			m_thread.IsBackground = true;
			m_thread.Start();
		}
	}

	// Runs the transfer on the calling thread; resume continues a partial file left by an earlier
	// try (when the server honours the range). 0 = ok, else the HTTP status or -1 (see GetErrMsg).
	public int SyncDownLoad(MonoBehaviour owner, bool resume)
	{
		if (string.IsNullOrEmpty(m_url))
		{
			m_errMsg = "WebDownloader: no url";
			return -1;
		}
		try
		{
			if (g_client == null)
				g_client = new HttpClient() { Timeout = Timeout.InfiniteTimeSpan };

			long have = (resume && File.Exists(m_savePath)) ? new FileInfo(m_savePath).Length : 0;
			HttpRequestMessage req = new HttpRequestMessage(HttpMethod.Get, m_url);
			if (have > 0)
				req.Headers.Range = new RangeHeaderValue(have, null);

			using (CancellationTokenSource cts = new CancellationTokenSource(TIMEOUT))
			using (HttpResponseMessage resp = g_client.Send(req, HttpCompletionOption.ResponseHeadersRead, cts.Token))
			{
				if (have > 0 && resp.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
				{
					m_progress = 1;	// the partial file is already whole
					return 0;
				}
				if (!resp.IsSuccessStatusCode)
				{
					m_errMsg = string.Format("WebDownloader: {0} {1} {2}", m_url, (int)resp.StatusCode, resp.ReasonPhrase);
					return (int)resp.StatusCode;
				}
				bool append = resp.StatusCode == HttpStatusCode.PartialContent;
				if (!append)
					have = 0;
				long length = resp.Content.Headers.ContentLength ?? -1;
				long total = length < 0 ? -1 : have + length;

				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_savePath)));
				using (Stream input = resp.Content.ReadAsStream(cts.Token))
				using (FileStream output = new FileStream(m_savePath, append ? FileMode.Append : FileMode.Create))
				{
					byte[] buffer = new byte[16384];
					Stopwatch watch = Stopwatch.StartNew();
					long got = 0;
					int n;
					while (true)
					{
						cts.CancelAfter(TIMEOUT);
						if ((n = input.ReadAsync(buffer, 0, buffer.Length, cts.Token).GetAwaiter().GetResult()) <= 0)
							break;
						output.Write(buffer, 0, n);
						got += n;
						double secs = Math.Max(watch.Elapsed.TotalSeconds, 0.001);
						m_speed = (float)(got / secs);
						if (total > 0)
							m_progress = (float)(have + got) / total;
						int max = m_maxSpeed;
						if (max > 0 && got > max * secs)
						{
							Thread.Sleep((int)((got / (double)max - secs) * 1000));
						}
					}
				}
			}
			m_progress = 1;
			return 0;
		}
		catch (Exception e)
		{
			m_errMsg = string.Format("WebDownloader: {0} {1}", m_url, e.Message);
			return -1;
		}
		finally
		{
			m_speed = 0;
		}
	}
}
