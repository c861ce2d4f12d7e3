using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does (data folder, scene table, scene 1) with a main script of the
/// test's own, runs frames, and keeps every log line.
/// </summary>
static class Run
{
    static readonly List<string> s_log = new List<string>();
    static string s_data;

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

    public static void Start(string mainLua, int frames = 5)
    {
        Stop();
        File.WriteAllText(Data + "/StreamingAssets/lua/main.lua", mainLua);
        Player.Start(Data, Data + "-persistent");
        Frames(frames);
    }

    /// <summary>What CMainwork.backToStartView releases, then every object goes.</summary>
    public static void Stop()
    {
        CLuaMain.getInstance().release();
        CTimer.getInstance().release();
        CMessageTranslator.getInstance().release();
        EngineLoop.Reset();
        lock (s_log) s_log.Clear();
        Application.logMessageReceivedThreaded += (text, stack, type) => { lock (s_log) s_log.Add(text); };
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
            EngineLoop.Step();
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

    static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string f in Directory.GetFiles(from))
            File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
        foreach (string d in Directory.GetDirectories(from))
            Copy(d, Path.Combine(to, Path.GetFileName(d)));
    }
}
