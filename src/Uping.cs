/*
 * Pings one IP several times at once and reports through a callback when every ping finishes or
 * the combined timeout passes. StartCheck creates the Ping objects, resets the state and runs
 * corouate_updatePing on the given MonoBehaviour, which polls once per frame. The callback
 * receives the count of failed pings (time -1), the IP, and the elapsed milliseconds, or
 * int.MaxValue on timeout.
 */
using System;
using System.Collections;
using UnityEngine;
/// <summary>
/// 检测ip连通性
/// </summary>
public class UPing
{
    private Ping mPing;
    /// <summary>
    /// 超时
    /// </summary>
    private int mTimeOut;
    /// <summary>
    /// 检测次数
    /// </summary>
    private int mCheckTimes;
    /// <summary>
    ///ip
    /// </summary>
    private String mIP;
    private Ping[] mListPing;

    private int mTime;

    private int mStartTime;

    private bool mIsDone;

    /// <summary>
    /// 是否check完毕
    /// </summary>
    public bool IsDone
    {
        get
        {
            return mIsDone;
        }
    }

    private IEnumerator corouate_updatePing(PingCallback callback)
    {
        mStartTime = Environment.TickCount;
        mTime = 0;
        while (!mIsDone)
        {
            // Assumes done, then clears the flag if any ping is still pending; past the timeout
            // the flag stays set, which ends the loop.
            mIsDone = true;
            mTime = Math.Abs(System.Environment.TickCount - mStartTime);
            if (mTime <= mTimeOut)
            {
                for (int i = 0; i < mListPing.Length; i++)
                {

                    if (!mListPing[i].isDone)
                    {
                        mIsDone = false;
                    }
                }
            }
            else
            {
                // Reports a timeout to the callback in place of the elapsed time.
                mTime = int.MaxValue;
            }
            yield return null;
        }


        if (callback != null)
        {
            int retcode = 0;
            int pingtime = 0;
            for (int i = 0; i < mListPing.Length; i++)
            {
                if (mListPing[i].time == -1)
                {
                    retcode++;
                }

                pingtime += mListPing[i].time;
            }
            callback(retcode, mIP, mTime);
        }
    }

    /// <summary>
    /// 开始check
    /// </summary>
    /// <param name="behaviour">协程载体</param>
    /// <param name="ip">ip</param>
    /// <param name="timeOut">超时</param>
    /// <param name="checkTimes">次数</param>
    public void StartCheck(MonoBehaviour behaviour, String ip, int timeOut, int checkTimes, PingCallback callback)
    {

        mTime = 0;
        // The budget covers all pings together: a timeOut of 1000 with checkTimes 3 gives 3000 ms.
        mTimeOut = timeOut * checkTimes;
        mIP = ip;
        // At least one Ping is created, even when checkTimes is 0 or negative.
        mListPing = new Ping[Mathf.Max(checkTimes, 1)];
        for (int i = 0; i < mListPing.Length; i++)
        {
            mListPing[i] = new Ping(ip);
        }
        mIsDone = false;
        behaviour.StartCoroutine(corouate_updatePing(callback));
    }


}
