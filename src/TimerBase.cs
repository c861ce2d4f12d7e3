/*
 * Runs one repeating callback from onUpdate, which its owner must call every frame. Time
 * accumulates as real time when ingoreTimeScale is set, else as scaled Time.deltaTime. Each full
 * duration fires the callback with the timer itself. The owner drops the timer once IsOver;
 * release clears the callback so that it cannot fire again.
 */
using UnityEngine;

/**
 * 单个定时器: 每 duration 秒回调一次, times <= 0 为无限次
 */
public class TimerBase
{
    int m_id;
    float m_duration;
    EVENT_ELEMENT m_call;
    bool m_ingoreTimeScale;
    int m_times;

    float m_current = 0;
    int m_currentTimes = 0;

    bool m_isOver = false;
    bool m_isActive = true;

    public TimerBase(int id, float duration, EVENT_ELEMENT call, bool ingoreTimeScale, int times)
    {
        m_id = id;
        m_duration = duration;
        m_call = call;
        m_ingoreTimeScale = ingoreTimeScale;
        m_times = times;
    }

    public int ID { get { return m_id; } }
    public float Duration { get { return m_duration; } }
    public int Times { get { return m_times; } }
    // 当前周期已计时的秒数
    public float Current { get { return m_current; } }
    // 已回调的次数
    public int CurrentTimes { get { return m_currentTimes; } }

    // 执行完最后一次或被移除后为 true
    public bool IsOver
    {
        get { return m_isOver; }
        set { m_isOver = value; }
    }

    // false 为暂停
    public bool IsActive
    {
        get { return m_isActive; }
        set { m_isActive = value; }
    }

    public void onUpdate()
    {
        if (m_isOver || !m_isActive)
            return;

        m_current += m_ingoreTimeScale ? CTimer.RealDelta : Time.deltaTime;
        if (m_current < m_duration)
            return;

        // 至多每帧一次回调, 余下的时间计入下一周期
        m_current = m_duration > 0 ? m_current - m_duration : 0;
        m_currentTimes++;
        // IsOver is already set when the callback runs, so the last callback can see that it is
        // the last.
        if (m_times > 0 && m_currentTimes >= m_times)
            m_isOver = true;

        if (m_call != null)
            m_call(this);
    }

    public void release()
    {
        m_call = null;
        m_isOver = true;
    }
}
