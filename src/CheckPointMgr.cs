/*
 * Queues checkpoint reports as URLs and resends them from a background thread until the server
 * acknowledges each one. sendCheckPoint skips ids already marked in process.log for the current
 * player and ids already queued, then adds the rest to the shared static list under a lock.
 * threadLoop wakes every ThreadInterval milliseconds and sends an asynchronous request for each
 * queued entry. checkRequestCallBacK treats a 200 response body as the acknowledged id, records it
 * as "1" in process.log and removes it from the list. getInstance creates the single instance and
 * starts the thread, and release stops the loop and empties the list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// 关键帧检查点Check管理
/// </summary>
public class CheckPointMgr : IDisposable
{
    static CheckPointMgr mInstance;

    /// <summary>
    /// Shared by the calling thread, the loop thread and the HTTP callback; additions, removals and
    /// each send pass take its lock.
    /// </summary>
    static List<CheckPoint> mListCheckPoint = new List<CheckPoint>();
    static public bool RunFlag = false;
    /// <summary>
    /// Milliseconds slept before each send pass.
    /// </summary>
    static public int ThreadInterval = 500;
    static Thread mThread;

    static IniFile mProcess;

    private struct CheckPoint
    {
        public string id;
        public string url;
        public int flag;
    }

    /// <summary>
    /// Player id from the latest sendCheckPoint call; the callback uses it to choose the
    /// process.log section for acknowledgements.
    /// </summary>
    static private string CurrentPID = String.Empty;

    static public CheckPointMgr getInstance()
    {
        if (mInstance == null)
        {
            mInstance = new CheckPointMgr();

            mInstance.StartThread();
        }
        return mInstance;
    }

    static private IniFile process
    {
        // Opens process.log under the persistent data path on first use. It holds one
        // "CheckPoint"+pid section per player, mapping checkpoint ids to "1" once they are
        // acknowledged.
        get
        {
            if (mProcess == null)
            {
                mProcess = new IniFile();
                DebugConsole.Log("CheckPoint ProcessPath: " + GlobalPath.PATH_PERSISIONTENTDATA + "/process.log");
                mProcess.open(GlobalPath.PATH_PERSISIONTENTDATA + "/process.log");

            }

            return mProcess;
        }
    }

    public void StartThread()
    {
        if (mThread == null)
        {
            RunFlag = true;
            mThread = new Thread(threadLoop);
            mThread.IsBackground = true;   // as in Unity, the player's end ends the thread
            mThread.Start();
            DebugConsole.Log("C# CheckPoint Thread Start");
        }
    }
    void threadLoop()
    {
        // The outer loop restarts the inner one after an exception is logged, so one failed pass
        // does not end the thread while RunFlag is true.
        while (RunFlag)
        {
            try
            {

                while (RunFlag)
                {
                    Thread.Sleep(ThreadInterval);
                    // Each pass resends every entry still queued, so an id is requested again
                    // every interval until its acknowledgement removes it.
                    if (mListCheckPoint.Count > 0)
                    {
                        lock (mListCheckPoint)
                        {
                            for (int i = 0; i < mListCheckPoint.Count; i++)
                            {
                                // A default entry (null id and url, flag 0) is dropped rather than
                                // sent; the i-- keeps the index on the item that shifts into its
                                // slot.
                                if (!mListCheckPoint[i].Equals(default(CheckPoint)))
                                {
                                    DebugConsole.Log("C# SendCheckURL: " + mListCheckPoint[i].url);
                                    CHttpHelper.getInstance().AsynWebRequest(mListCheckPoint[i].url, checkRequestCallBacK);
                                }
                                else
                                {
                                    mListCheckPoint.RemoveAt(i);
                                    i--;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                DebugConsole.LogError("CheckPoint ThreadLoop Exception:" + e.Message);
            }

        }

    }

    /// <summary>
    /// An entry is removed only if the body equals its id; a non-200 or empty reply leaves it
    /// queued for the next pass.
    /// </summary>
    void checkRequestCallBacK(int retcode, string respone)
    {
        if (retcode == 200 && !string.IsNullOrEmpty(respone))
        {
            DebugConsole.Log("C# CheckPoint Respone: " + respone);

            process.setString("CheckPoint" + CurrentPID, respone, "1");
            process.save();
            listRemoceID(respone);
        }
    }

    void listRemoceID(string id)
    {
        if (mListCheckPoint.Count > 0)
        {
            lock (mListCheckPoint)
            {
                for (int i = 0; i < mListCheckPoint.Count; i++)
                {
                    if (mListCheckPoint[i].id == id)
                    {
                        mListCheckPoint.RemoveAt(i);
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Reads the list without its lock and skips default entries.
    /// </summary>
    bool listContainsKey(string id)
    {
        for (int i = 0; i < mListCheckPoint.Count; i++)
        {
            if (!mListCheckPoint[i].Equals(default(CheckPoint)))
            {
                if (mListCheckPoint[i].id == id)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 发送检查点
    /// </summary>
    public void sendCheckPoint(string PlayerID, string CheckPointID, string DeviceId, string FuncValue, string crash_info)
    {
        // Without check_point_url in the settings, nothing is queued.
        string URL_PREFIX = GlobalPath.Settings.getString("app settings", "check_point_url", String.Empty);
        string HTTP_REQ_PARAM = GlobalPath.Settings.getString("app settings", "HTTP_REQ_PARAM", "platform=0");
        if (string.IsNullOrEmpty(URL_PREFIX))
        {
            DebugConsole.LogWarn("CheckPointMgr.sendCheckPoint() URL_HEAD Is NULL");
            return;
        }
        // Values are escaped before they go into the query string.
        string url = string.Format("{0}&{1}&playerid={2}&funcid={3}&imei={4}&funcvalue={5}&crash={6}",
            URL_PREFIX, HTTP_REQ_PARAM,
            escapeParam(PlayerID), escapeParam(CheckPointID),
            escapeParam(DeviceId), escapeParam(FuncValue), escapeParam(crash_info));

        sendCheckPoint(PlayerID, CheckPointID, url);
    }

    private static string escapeParam(string value)
    {
        // Null or empty becomes an empty value; for example, "a b&c" becomes "a%20b%26c".
        return string.IsNullOrEmpty(value) ? String.Empty : Uri.EscapeDataString(value);
    }
    public void sendCheckPoint(string pid, string id, string url)
    {
        CurrentPID = pid;
        // An id already marked "1" for this player in process.log is not queued again, even in a
        // later session.
        if (process.getString("CheckPoint" + pid, id, "0") == "1")
            return;
        CheckPoint point = new CheckPoint
        {
            id = id,
            url = url,
            flag = 0
        };
        // Duplicates by id are ignored, so the first URL queued for an id is the one that keeps
        // being sent.
        if (!listContainsKey(id))
        {
            lock (mListCheckPoint)
            {
                mListCheckPoint.Add(point);
            }
        }
    }
    public void release()
    {
        // With RunFlag cleared, threadLoop exits after its current sleep and pass.
        RunFlag = false;
        if (mThread != null)
        {
            try
            {
                // Only a suspended thread is resumed, aborted and cleared here; a running thread
                // is left to exit through RunFlag.
                if (mThread.ThreadState == System.Threading.ThreadState.Suspended)
                {
                    mThread.Resume();
                    mThread.Abort();
                    mThread = null;
                }
            }
            catch (Exception e)
            {
                DebugConsole.Log("CheckPoint Thread Dispose: " + e.Message);
            }
        }
        if (mListCheckPoint.Count > 0)
        {
            lock (mListCheckPoint)
            {
                mListCheckPoint.Clear();
            }
        }
    }

    public void Dispose()
    {
        release();
    }
}
