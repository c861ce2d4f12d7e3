/*
 * Keeps a singleton set of timers, held both in a list that fixes update order and in an ID
 * dictionary used for lookup. addTimer hands out increasing IDs. The caller must call onUpdate
 * every frame; it refreshes the unscaled delta and ticks each live timer while sweeping out those
 * flagged over. removeTimer flags a timer and drops it from the dictionary at once, and its list
 * entry is removed on the next update. Static helpers for time and dates sit alongside.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * 定时器, 可根据时常进行一次回掉或者进行多次回掉
 */
public class CTimer {

    /** 单例实例*/
    private static CTimer g_instance = null;

    /**
     * 获取单例实例
     * @return CTimer单例实例
    */

    public static CTimer getInstance() {
        if ( g_instance == null ) {


			// Returns null outside play mode, so callers must check the result.
			if (!Application.isPlaying) {
				return null;
			}

            g_instance = new CTimer();
        }

        return g_instance;
    }

	/**
	 * 列表,用于顺序操作定时器. 唯一不足是删除操作需要逐一遍历
	 */
	static List<TimerBase> lstTimer = new List<TimerBase>();

	static Dictionary<int, TimerBase> m_dicTimer = new Dictionary<int, TimerBase>();

	/**
	 * 自动增长的定时器ID
	 */
	static int g_timerIndex = 1;


    /**
     * @description 添加一个定时器
     * @param duration 定时间隔
     * @param eCall 执行函数
     * @return 本定时器ID
     */
    public int addTimer( float duration, EVENT_ELEMENT eCall ) {

        // Defaults: ignores time scale and runs once.
        return addTimer(duration, eCall, true, 1);
    }

    /**
     * @description 添加一个定时器
     * @param duration 定时间隔
     * @param eCall 回掉函数
     * @param ingoreTimeScale 是否忽略移动端 time.scale设定
     * @return 本定时器ID
     */
    public int addTimer(float duration, EVENT_ELEMENT eCall, bool ingoreTimeScale) {

        return addTimer(duration, eCall, ingoreTimeScale, 1);
    }

    
    /**
     * 添加一个定时器
     * @param duration 定时间隔
     * @param eCall 回掉函数
     * @param ingoreTimeScale 是否忽略手机的time.scale设定
     * @param times 运行次数 <=0无限
     * @return 函数ID
     */
    public int addTimer(float duration, EVENT_ELEMENT eCall, bool ingoreTimeScale, int times ) {

		// The ID is taken from g_timerIndex before the increment, so IDs start at 1; release does
		// not reset the counter, so IDs keep rising.
		TimerBase e = new TimerBase( g_timerIndex, duration, eCall, ingoreTimeScale, times );

		m_dicTimer.Add( g_timerIndex, e );
		lstTimer.Add( e );

		g_timerIndex ++;

		return e.ID;
	}

	/**
	 * 获取一个定时器
	 * @param index 定时器ID
	 */
	public TimerBase getTimer( int index ) {

		if ( m_dicTimer.ContainsKey( index ) ) {
			return  m_dicTimer[index];
		}

		return null;
	}

	/**
	 * 移除一个定时器
	 * @param index 定时器ID
	 */
	public void removeTimer( int index ) {

		// Unknown IDs are ignored. The IsOver flag makes updateTimer remove the list entry.
		if ( m_dicTimer.ContainsKey( index ) ) {
			m_dicTimer[index].IsOver = true;
            m_dicTimer[index].release();
			m_dicTimer.Remove( index );
		}
	}

	/**
	 * 使指定的定时器处于暂停状态
	 * @param index 定时器ID
	 */
	public void stopTimer( int index ) {

		if ( m_dicTimer.ContainsKey( index ) ) {
			m_dicTimer[index].IsActive = false;
		}
	}

	/**
	 * 使指定的定时器恢复正常计时
	 * @param index 定时器ID
	 */
	public void startTimer( int index ) {

		if ( m_dicTimer.ContainsKey( index ) ) {
			m_dicTimer[index].IsActive = true;
		}
	}

	/**
	 * 清除所有定时器
	 */
	public void clearAllTimer() {

		// removeTimer does not shrink lstTimer, so this loop visits every entry.
		for ( int i = 0; i < lstTimer.Count; i ++ ) {
			removeTimer( lstTimer[i].ID );
		}
	}


	/**
	 * 销毁定时器管理器
	 */
	public void release() {


		m_dicTimer.Clear();

		for ( int i = 0; i < lstTimer.Count; i ++ ) {
			lstTimer[i].release();
		}

		lstTimer.Clear();

		g_instance = null;
	}



	static float mRealTime = 0;
	static float mRealDelta = 0;
	/**
	 * 获取真实时间间隔
	 */
	public static float RealDelta {
		get { return mRealDelta; }
	}
	
	
	void updateUnscaleDetlaTime()
	{
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		// Clamp01 caps the delta at one second; after a 5 s stall mRealDelta is 1. The first call
		// measures from 0 and is also capped.
		mRealDelta = Mathf.Clamp01(realtimeSinceStartup - mRealTime);
		mRealTime = realtimeSinceStartup;
	}
	
	public static float ReadTime
	{
		get {return mRealTime;}
	}

	/**
	 * 更新定时器
	 */
	void updateTimer() {


		updateUnscaleDetlaTime();
		
		for ( int i = 0; i < lstTimer.Count;) {

		    if (lstTimer[i].IsOver)
		    {
                m_dicTimer.Remove(lstTimer[i].ID);
                // RemoveAt(i--) followed by i++ leaves i unchanged, so the element that slides
                // into slot i is checked next.
                lstTimer.RemoveAt(i--);
		    }
		    else
		    {
		        lstTimer[i].onUpdate();
		    }

			i ++;
		}
	}



	/**
	 * @description 控制帧率
	 */
	public static void setFrameRate( int frame ) {
		Application.targetFrameRate = frame;
	}


    /**
     * 返回从1970-1-1 00:00:00开始的秒数
     */
    public static double getSystemSeconds
    {
        get
        {
            return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
        }
     }


    /**
     * 返回今天总计的秒数
     */
    public static double getSystemTimes
    {
        get
        {
            TimeSpan span = DateTime.Now - new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0, 0);
            return span.TotalSeconds;
        }
    }


    /**
     * 返回今天总计的毫秒数
     */
    public static double getTodayTotalMilliseconds
    {
        get
        {
            TimeSpan span = DateTime.Now - new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0, 0);
            return span.TotalMilliseconds;
        }
    }


    /**
	 * 将时间戳转换成年月日时分秒
	 * @param timeStamp 传入的时间戳
	 */
    public static int[] getOneTimeArray(string timeStamp) 
    {
        // The epoch is converted to local time before the span is added, so the returned fields
        // are local; the last entry is DayOfWeek as 0 (Sunday) to 6.
        DateTime now = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies seconds by 10^7 ticks: "90" becomes 900000000 ticks,
        // which is 90 s. long.Parse throws on non-digits.
        long timeTicks = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(timeTicks);
        now = now.Add(toNow);
        return new int[] { now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, Convert.ToInt32(now.DayOfWeek) };
    }


    /**
     * @description 当前日期到了今天总计的秒数
     */
    public static double getDateTimeSeconds
    {
        get
        {
            TimeSpan span = DateTime.Now - DateTime.Now.Date;
            return span.TotalSeconds;
        }
    }

    public static DateTime getDateTimeNow()
    {
        return DateTime.Now;
    }




    /**
     * @description 格式化时间字符串
     * @param timeSpam 时间戳
     * @param format 要转成的格式
     */
    public static string formatTime(double timeSpam, string format)
    {
        DateTime dt = createDateTime(1970, 1, 1, 0, 0, 0, 0);
        // The epoch value has Kind Unspecified, which ToLocalTime treats as UTC: 3600 becomes
        // 01:00 UTC, then is shifted to local time.
        dt = dt.AddSeconds(timeSpam).ToLocalTime();

        return dt.ToString(format);
    }


    static DateTime createDateTime(int years, int months, int days, int hours, int minutes, int seconds, int milliseconds)
    {
        return new DateTime(years, months, days, hours, minutes, seconds, milliseconds);
    }

    /**
     * 在Update中更新计时器
     */
    public void onUpdate() {
        // Must be called once per frame from a MonoBehaviour's Update for timers to advance.
        updateTimer();
    }
}
