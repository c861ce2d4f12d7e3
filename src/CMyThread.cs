/*
 * Runs one delegate on a new thread and keeps its integer result so that a Unity coroutine can
 * wait for it. A start overload stores the delegate and its optional argument. thread_run then
 * calls whichever delegate is set, saves the result in retcode, and clears the running flag and
 * the stored values. check_run_end yields once per frame until that flag drops, and after that
 * retcode holds the result.
 */
using System;
using System.Threading;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

internal class CMyThread
{
    private INVOKE_VOID m_VoidFunc = null;
    private INVOKE_PARAM m_ParamFunc = null;
    private bool m_bIsRunning = false;
    private object m_Param = null;
    private Thread m_Thread = null;
    private int m_RetCode;
    public CMyThread()
    {
        m_bIsRunning = false;
        m_VoidFunc = null;
        m_ParamFunc = null;
        m_Thread = null;
    }
    public int retcode { get { return m_RetCode; } }
    public bool start(INVOKE_VOID Func)
    {
        if (m_bIsRunning == true)
            return false;
        // The flag is set before the thread starts, so check_run_end never sees false between
        // start and the thread's first step.
        m_bIsRunning = true;
        m_VoidFunc = Func;
        m_Thread = new Thread(thread_run);
        m_Thread.Start();
        return true;
    }
    public bool start(INVOKE_PARAM Func, object e)
    {
        m_bIsRunning = true;
        m_ParamFunc = Func;
        m_Param = e;
        m_Thread = new Thread(thread_run);
        m_Thread.Start();
        return true;
    }
    private void thread_run()
    {
        if (m_VoidFunc != null)
            m_RetCode = m_VoidFunc();
        else if (m_ParamFunc != null)
            m_RetCode = m_ParamFunc(m_Param);
        m_bIsRunning = false;
        m_ParamFunc = null;
        m_VoidFunc = null;
        m_Param = null;
    }
    public IEnumerator check_run_end()
    {
        while (m_bIsRunning == true)
            yield return null;
    }

}
