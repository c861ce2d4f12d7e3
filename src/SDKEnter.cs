/*
 * Bridges calls to the Android activity and queues work for the main thread. pushCallStack can be
 * called from any thread and stores a call under a lock. Update runs each frame, forwards every
 * queued call to staticCall, and then runs and clears the delegates added through AddDelegateCall.
 * The instance is set in Awake, so getInstance returns null until Awake has run.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
public class SDKEnter:MonoBehaviour{
    private static SDKEnter g_instance;
	private List<EVENT_VOID> mListDelegateCall = new List<EVENT_VOID>();

    private struct CallStackMsg
    {
        public string func;
        public object arg0;
        public object arg1;
    }

    private static List<CallStackMsg> lst_callStack = new List<CallStackMsg>();

    public static SDKEnter getInstance()
    {
        return g_instance;
    }
    void Awake()
    {
		g_instance = this;
    }

	// Use this for initialization
	void Start () {
	}

    public void Log(string str)
    {
        DebugConsole.Log("APP SDK : " + str + "\n");
    }
    public bool call(string funName ,object arg0 = null,object arg1 = null)
    {
        return staticCall(funName, arg0, arg1);
    }
    public static bool tryCall(string funName)
    {
        return staticCall(funName, null, null);
    }

    /// <summary>
    /// Fetches the current Unity activity and invokes the named Java method with zero, one or two
    /// arguments; any exception is logged as a warning and yields false.
    /// </summary>
    public static  bool staticCall(string funName, object arg0 = null, object arg1 = null)
    {
        try
        {
            AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
            DebugConsole.Log("call Android:" + funName);

            // The nulls choose the argument count: with arg0 null and arg1 set to 5, both are
            // still passed, as [null, 5].
            if(arg1 == null && arg0 == null)
                currentActivity.Call(funName);
            else if (arg1 == null)
                currentActivity.Call(funName, new object[] { arg0 });
            else
                currentActivity.Call(funName, new object[] { arg0, arg1 });
            currentActivity.Dispose();
            jo.Dispose();
            return true;
        }
        catch (Exception e)
        {
            DebugConsole.LogWarn("None SDK Interface:" + e.Message, 3);
            return false;
        }
    }
    static public void pushCallStack(string funName, object arg0, object arg1)
    {
        CallStackMsg msg = new CallStackMsg();
        msg.func = funName;
        msg.arg0 = arg0;
        msg.arg1 = arg1;
        lock (lst_callStack)
        {
            lst_callStack.Add(msg);
        }
    }
	public void AddDelegateCall(EVENT_VOID event_call)
	{
		if(event_call != null)
		{
			lock(mListDelegateCall)
			{
				mListDelegateCall.Add(event_call);
			}
		}
	}
	//invoke the deserve functions which related to unity object'funcions,not multi-thread.
	private void DelegateCallLoop()
	{
		if(mListDelegateCall.Count > 0)
			{
				lock(mListDelegateCall)
				{
					// The finally clears the list even when a delegate throws, so any entries
					// after it in that batch are not run.
					try
					{
						for(int i = 0 ; i < mListDelegateCall.Count ; i++)
						{
							if(mListDelegateCall[i] != null)
								mListDelegateCall[i]();
						}

					}
					finally
					{
						mListDelegateCall.Clear();
					}
				}
           	}
	}
	// Update is called once per frame
	public void Update () {
            if (lst_callStack.Count > 0)
            {
                // The lock is held through every Android call, so other threads cannot add to the
                // list while it is enumerated.
                lock (lst_callStack)
                {
                    foreach (var item in lst_callStack)
                    {
                        call(item.func, item.arg0, item.arg1);
                    }
                    lst_callStack.Clear();
                }
            }		
		DelegateCallLoop();
	}
	public void relese()
	{
		lock (lst_callStack)
		{
            lst_callStack.Clear();
		}
		g_instance = null;
	}
	void OnApplicationQuit()
	{
		CheckPointMgr.getInstance().release();
	}	
}
