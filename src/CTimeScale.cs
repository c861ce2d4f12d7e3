/*
 * Owns Time.timeScale around a base value, m_scaleValue, and can run a timed slow-motion dip.
 * setScaleMotion arms the dip. Update then eases from the base to the dip value over m_cross
 * seconds, holds the dip for m_duration seconds, eases back over m_cross seconds and finally
 * restores the base. All phases count Time.unscaledDeltaTime, so they run in real time whatever
 * scale is applied.
 */
using System.Globalization;
using UnityEngine;

public class CTimeScale : MonoBehaviour
{
    // 单例
    private static CTimeScale g_instance;

    // 时间缩放值
    private float m_scaleValue = 1f;

    // 受击缩放值
    private float m_scaleMotionValue = 0.2f;

    // 持续时间
    private float m_duration = 1f;

    // 过渡时间
    private float m_cross = 0f;

    // 缓存 - 过渡时间
    private float m_bufCross;

    // 缓存 - 恢复时间
    private float m_bufRecover;

    // 缓存 - 持续时间
    private float m_bufDuration;

    // 是否启用
    private bool m_isActive = false;

    public static CTimeScale getInstance()
    {
        if (CTimeScale.g_instance == null)
        {
            GameObject node = new GameObject("CTimeScale");
            CRoot.AddChild(node);

            CTimeScale.g_instance = node.AddComponent<CTimeScale>();
        }
        return CTimeScale.g_instance;
    }

    public float scaleValue
    {
        get { return this.m_scaleValue; }
        // Setting the base while a dip runs changes the value the dip eases back to. It does not
        // change the dip value, which was computed from the old base.
        set
        {
            this.m_scaleValue = value;
            Time.timeScale = this.m_scaleValue;
        }
    }

    void Start()
    {
        Time.timeScale = this.m_scaleValue;
    }

    /// <summary>
    /// 获取缩放值
    /// </summary>
    /// <returns></returns>
    public float getScaleValue() 
    {
        return this.m_scaleValue;
    }

    /// <summary>
    /// 设置缩放
    /// </summary>
    /// <param name="fValue"></param>
    public void setScaleValue(float fValue)
    {
        this.m_scaleValue = fValue;

        Time.timeScale = this.m_scaleValue;
    }

    #region TimeScaleMotion

    public void setScaleMotion(string param)
    {
        // Expects "value;duration;cross" as three invariant-culture numbers. With fewer than three
        // parts the call is ignored.
        string[] tParam = CDataTranslator.StringToArray(param, ';');

        if (tParam != null && tParam.Length >= 3)
        {
            setScaleMotion(float.Parse(tParam[0], CultureInfo.InvariantCulture), float.Parse(tParam[1], CultureInfo.InvariantCulture), float.Parse(tParam[2], CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// 设置时间缩放效果
    /// </summary>
    /// <param name="fValue"></param>
    public void setScaleMotion(float fValue, float fDuration, float tCross)
    {
        // Reactivates the object so Update runs the dip.
        if (!this.gameObject.activeSelf) 
        {
            this.gameObject.SetActive(true);
        }

        this.m_isActive = true;

        // The dip is relative to the base and capped at 1. Value 0.5 with base 1.5 gives 0.75, and
        // value 2 with base 1 gives 1.
        this.m_scaleMotionValue = Mathf.Clamp01(fValue * this.m_scaleValue);

        this.m_duration = fDuration;

        this.m_cross = tCross;

        // Zeroing all counters restarts from the ease-in even mid-dip. The ease-in lerps from the
        // base, not from the current timeScale.
        this.m_bufDuration  = 0f;
        this.m_bufCross     = 0f;
        this.m_bufRecover   = 0f;
    }

    void Update()
    {
        if (this.m_isActive)
        {
            // 变为持续状态
            if (this.m_bufDuration >= this.m_duration)
            {
                // 开始恢复状态
                this.m_bufRecover += Time.unscaledDeltaTime;

                // With m_cross of 0 this is true on the first recovery frame, so the base comes
                // back at once and the division below is never reached.
                if (this.m_bufRecover >= this.m_cross)
                {
                    this.m_isActive = false;

                    Time.timeScale = this.m_scaleValue;
                }
                else
                {
                    // 计算恢复百分比
                    float currentRate = this.m_bufRecover / this.m_cross;

                    currentRate = Mathf.Clamp01(currentRate);

                    Time.timeScale = Mathf.Lerp(this.m_scaleMotionValue, this.m_scaleValue, currentRate);
                }
            }
            else
            {
                // 越过过渡阶段，进入持续阶段
                if (this.m_bufCross >= this.m_cross)
                {
                    // Held at the motion value, also when there is no cross time to ease in.
                    Time.timeScale = this.m_scaleMotionValue;
                    // The hold time counts only frames spent in the hold phase.
                    this.m_bufDuration += Time.unscaledDeltaTime;
                }
                else
                {
                    this.m_bufCross += Time.unscaledDeltaTime;

                    // The counter is advanced before the division, so the first ease-in frame is
                    // already past the base value.
                    float currentRate = this.m_bufCross / this.m_cross;

                    currentRate = Mathf.Clamp01(currentRate);

                    Time.timeScale = Mathf.Lerp(this.m_scaleValue, this.m_scaleMotionValue, currentRate);
                }
            }
        }
    }

    #endregion
}
