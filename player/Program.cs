// The player: it does Unity's part for the game assembly. It sets the application folders, builds
// the objects each scene holds (only those that nothing creates through getInstance()), loads the
// first scene and runs frames until Application.Quit or --frames N.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
    public static int Main(string[] args)
    {
        int frames = -1;
        string data = "data", persistent = Path.Combine(Path.GetTempPath(), "game-persistent");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--frames") frames = int.Parse(args[i + 1]);
            else if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--persistent") persistent = args[i + 1];
            else { Console.Error.WriteLine("usage: player [--frames N] [--data DIR] [--persistent DIR]"); return 2; }
        }
        Start(data, persistent);
        Stopwatch clock = Stopwatch.StartNew();
        for (int n = 0; (frames < 0 || n < frames) && !EngineLoop.QuitRequested; n++)
        {
            EngineLoop.Step();
            // frames are paced to real time, as a device would show them
            int wait = (int)((n + 1) * 1000 * Time.fixedDeltaTime - clock.ElapsedMilliseconds);
            if (wait > 0) Thread.Sleep(wait);
        }
        return 0;
    }

    /// <summary>Sets the folders and scene table, then loads the first scene (applied by the next frame).</summary>
    public static void Start(string data, string persistent)
    {
        Application.dataPath = Path.GetFullPath(data);
        Application.streamingAssetsPath = Application.dataPath + "/StreamingAssets";
        Application.persistentDataPath = Path.GetFullPath(persistent);
        Application.temporaryCachePath = Application.persistentDataPath + "/cache";
        Directory.CreateDirectory(Application.temporaryCachePath);
        EngineLoop.SceneNames = new string[] { "start", "game" };
        EngineLoop.SceneBuilder = BuildScene;
        SceneManager.LoadScene(0);
    }

    static void BuildScene(int index)
    {
        if (index > 1)
            return;     // a scene loaded by name from a bundle brings its own content
        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIRoot>();
        uiRoot.AddComponent<UIPanel>();
        GameObject uiCamera = new GameObject("Camera");
        uiCamera.transform.parent = uiRoot.transform;
        uiCamera.AddComponent<Camera>().orthographic = true;
        uiCamera.AddComponent<UICamera>();
        if (index == 0)
        {
            // the boot; the start view, kept into the game, holds the version and file update parts
            GameObject startView = new GameObject("StartView");
            startView.AddComponent<UIPanel>();
            startView.AddComponent<CGameVersion>();
            startView.AddComponent<CGameFileUpdate>();
            GameObject boot = new GameObject("Boot");
            boot.SetActive(false);
            CGameUpdateView view = boot.AddComponent<CGameUpdateView>();
            view.StartView = startView;
            view.slider_progress = Child<UISlider>(startView, "slider_progress");
            view.slider_progress_whole = Child<UISlider>(startView, "slider_progress_whole");
            view.label_version = Child<UILabel>(startView, "label_version");
            view.label_info = Child<UILabel>(startView, "label_info");
            boot.AddComponent<CMessageBox>();
            CVersionManager versions = boot.AddComponent<CVersionManager>();
            versions.label = view.label_version;
            versions.label_info = view.label_info;
            boot.SetActive(true);
        }
        else if (index == 1)
        {
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            new GameObject("CMainwork").AddComponent<CMainwork>();
            new GameObject("SDKEnter").AddComponent<SDKEnter>();
        }
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }
}
