using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does (data folder, scene table, scene 0, the boot) against a
/// static file server on loopback, runs frames, and keeps every log line.
/// </summary>
static class Run
{
    static readonly List<string> s_log = new List<string>();
    static string s_data;
    static Process s_server;
    static int s_port;

    public static string Root
    {
        get
        {
            string dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Game.csproj")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    /// <summary>A copy of the shipped data folder, made once per test run.</summary>
    public static string Data
    {
        get
        {
            if (s_data == null)
            {
                s_data = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
                Copy(Path.Combine(Root, "data"), s_data);
            }
            return s_data;
        }
    }

    public static string Persistent { get { return Data + "-persistent"; } }

    /// <summary>The update server's folder (python's static file server on loopback).</summary>
    public static string Server { get { return Data + "-server"; } }

    /// <summary>Fresh persistent and server folders, with the update URL pointed at the server.</summary>
    public static void Clean()
    {
        Stop();
        foreach (string dir in new[] { Persistent, Server })
        {
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
        }
        if (s_server == null)
        {
            s_port = FreePort();
            s_server = Process.Start(new ProcessStartInfo("python3", "-m http.server --bind 127.0.0.1 " + s_port + " --directory " + Server) { RedirectStandardOutput = true, RedirectStandardError = true });
            AppDomain.CurrentDomain.ProcessExit += (s, e) => s_server.Kill();
            string ini = Data + "/StreamingAssets/Settings.ini";
            File.WriteAllText(ini, File.ReadAllText(ini).Replace("http://127.0.0.1:8765/", "http://127.0.0.1:" + s_port + "/"));
            for (int i = 0; i < 100 && !Listening(); i++) Thread.Sleep(50);
        }
    }

    /// <summary>A loopback port that nothing listens on.</summary>
    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    static bool Listening()
    {
        try { using (new TcpClient("127.0.0.1", s_port)) return true; }
        catch (SocketException) { return false; }
    }

    /// <summary>Boots from scene 0 against a server whose versions match the local ones, with this main script.</summary>
    public static void Start(string mainLua)
    {
        Clean();
        File.WriteAllText(Server + "/local.apk.rev", "1.0.0");
        File.WriteAllText(Server + "/version.txt", "base=\n0-1:1,10,x\n");
        File.WriteAllText(Persistent + "/version", "1");
        Boot(mainLua);
        Until(() => CLuaMain.getInstance().luaBase != null);
    }

    /// <summary>Starts the player at scene 0 with this main script.</summary>
    public static void Boot(string mainLua)
    {
        Stop();
        File.WriteAllText(Data + "/StreamingAssets/lua/main.lua", mainLua);
        Player.Start(Data, Persistent);
    }

    /// <summary>What CMainwork.backToStartView releases, then every object goes.</summary>
    public static void Stop()
    {
        CLuaMain.getInstance().release();
        CTimer.getInstance().release();
        CMessageTranslator.getInstance().release();
        if (CMainwork.getInstance() != null) CMonUIManager.getInstance().release();
        CMessageBox.clearAndclose();
        EngineLoop.Reset();
        lock (s_log) s_log.Clear();
        Application.logMessageReceivedThreaded += (text, stack, type) => { lock (s_log) s_log.Add(text); };
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
            Player.Step();
    }

    /// <summary>Runs frames until the condition holds (downloads and threads run in real time).</summary>
    public static void Until(Func<bool> done, int seconds = 20)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out; log:\n" + string.Join("\n", Log));
            Player.Step();
            Thread.Sleep(2);
        }
    }

    /// <summary>Runs a chunk in the main Lua state.</summary>
    public static object[] Lua(string chunk)
    {
        return CLuaMain.getInstance().luaBase.getLuaState().DoString(chunk);
    }

    public static List<string> Log
    {
        get { lock (s_log) return new List<string>(s_log); }
    }

    public static bool Logged(string text)
    {
        return Log.Exists(l => l.Contains(text));
    }

    // A placeholder asset bundle <persistent>/assetbundle/<path>.assetbundle.
    public static void Bundle(string path, string text)
    {
        string file = Persistent + "/assetbundle/" + path + ".assetbundle";
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, text);
    }

    static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string f in Directory.GetFiles(from))
            File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
        foreach (string d in Directory.GetDirectories(from))
            Copy(d, Path.Combine(to, Path.GetFileName(d)));
    }
}
