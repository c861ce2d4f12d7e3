using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The game root of scene 1. It starts the game (UI, resources, network thread, main Lua state),
/// drives the timers every frame, and carries messages to the two Lua states.
/// </summary>
public class CMainwork : MonoBehaviour, IMsgTranslator
{
    private static CMainwork g_instance;

    //网络线程送往主线程的消息, 在下一帧由主线程派送
    private Queue<LuaCall> m_queMainCall = new Queue<LuaCall>();
    private bool m_netStarted;

    public static CMainwork getInstance()
    {
        return g_instance;
    }

    void Awake()
    {
        g_instance = this;
        DontDestroyOnLoad(gameObject);
        CMessageTranslator.getInstance().createLuaMsgDispatcher(this);
    }

    IEnumerator Start()
    {
        DebugConsole.Log(GlobalLanguage.LAN_MainWork_UI);
        CMessageTranslator.getInstance().createUIEventDispatcher(CMonUIManager.getInstance());
        yield return null;
        DebugConsole.Log(GlobalLanguage.LAN_MainWork_Resource);
        yield return null;
        DebugConsole.Log(GlobalLanguage.LAN_MainWork_NetThread);
        CNetworkMonitor.getInstance().start(GlobalPath.PATH_LUA + "network.lua", null);
        m_netStarted = true;
        yield return null;
        DebugConsole.Log(GlobalLanguage.LAN_MainWork_MainThread);
        CLuaMain.getInstance().start(File.ReadAllText(GlobalPath.PATH_LUA + "main.lua"));
        CLuaMain.getInstance().startLuaMainScript();
        CLuaMain.getInstance().lua_init();
        DebugConsole.Log(GlobalLanguage.LAN_MainWork_Finish);
    }

    void Update()
    {
        while (true)
        {
            LuaCall call;
            lock (m_queMainCall)
            {
                if (m_queMainCall.Count == 0)
                    break;
                call = m_queMainCall.Dequeue();
            }
            passToMainDirect(call.strEventID, call.oParams);
        }
        CTimer.getInstance().onUpdate();
    }

    public void passToMain(string strID, object param)
    {
        LuaCall call = new LuaCall();
        call.strEventID = strID;
        call.oParams = param;
        lock (m_queMainCall)
        {
            m_queMainCall.Enqueue(call);
        }
    }

    public void passToMainDirect(string strID, object param)
    {
        CLuaMain.getInstance().callEvnetDispatch(strID, param);
    }

    public void passToNet(string strID, object param)
    {
        CNetworkMonitor.getInstance().callLuaFunc(strID, param);
    }

    // The network state lives as long as the game root: a scene change (backToStartView) or the end ends it.
    void OnDestroy()
    {
        if (m_netStarted) CNetworkMonitor.getInstance().release();
    }

    /// <summary>
    /// Releases both Lua states and the timers, then goes back to the start scene (the network state goes
    /// with this object, in OnDestroy).
    /// </summary>
    public void backToStartView()
    {
        CTimer.getInstance().release();
        CLuaMain.getInstance().release();
        CMessageTranslator.getInstance().release();
        CMonUIManager.getInstance().release();
        g_instance = null;
        Destroy(gameObject);
        SceneManager.LoadScene(0);
    }
}
