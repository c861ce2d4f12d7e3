/*
 * Times one effect through a delay phase and then a play phase. An outside caller drives it by
 * calling Run once per frame; Unity's Update does not. play resets the timers and flags. Run adds
 * frame time until it exceeds delay, then activates the GameObject and calls onEffectPlay, then
 * adds time until it exceeds duration. A Once effect then calls onEffectEnd and goes idle, while a
 * Loop effect calls play again and waits out delay anew.
 */
using UnityEngine;

/// <summary>
/// 特效接口
/// </summary>
public class BaseEffect : MonoBehaviour,  IEffect
{
    /// <summary>
    /// 特效播放方式类型
    /// </summary>
    public enum ModeType 
    { 
        /// <summary>
        /// 自毁不可复用
        /// </summary>
        Once,
        /// <summary>
        /// 不会销毁可复用
        /// </summary>
        Loop
    }

    ///播放方式类型
    public ModeType modeType;
    /// 名称
    public string NameEffect = "effect";
    /// 特效播放持续时间
    public float duration = 2.0f;
    /// 延迟
    public float delay=0.0f;
    ///是否使用不受否TimeScale控制
    public bool ingoreTimeScale = false;

    /// <summary>
    /// Frame step for Run. It comes from unscaled time when ingoreTimeScale is set, so the effect
    /// keeps advancing while Time.timeScale is zero.
    /// </summary>
    protected float m_timedelta=0.0f;
    /// <summary>
    /// Seconds accumulated in the delay phase and in the play phase. play resets both to zero.
    /// </summary>
    protected float m_fDelayBuf = 0.0f;
    protected float m_fDurationBuf = 0.0f;
    protected bool m_bIsPlay=false;
    /// <summary>
    /// False while delay is being waited out, and true from the frame onEffectPlay is called.
    /// </summary>
    protected bool m_bIsStart = false;
    /// <summary>
    /// While set, Run returns at once. stop and the end of a Once effect set it, and play clears
    /// it.
    /// </summary>
    protected bool m_bIsOver = false;

    public bool IsPlay
    {
        get
        {
            return m_bIsPlay;
        }
    }

    public float DurationRate
    {
        get 
        {
            // Play progress clamped to 0..1. For example, 1.5 s into a 2 s duration gives 0.75.
            return Mathf.Clamp01(m_fDurationBuf / duration);
        }
    }
    public float durationRate
    {
        get
        {
            // The same ratio without clamping. A finished Once effect whose buffer passed duration
            // during its last frame reads slightly above 1, e.g. 2.016 / 2 = 1.008.
            return m_fDurationBuf / duration;
        }
    }

    #region IEffect接口相关
    /// <summary>
    /// 播放
    /// </summary>
    public virtual void play()
    {
        m_bIsPlay = true;
        m_bIsStart = false;
        m_bIsOver = false;
        m_fDelayBuf = 0;
        m_fDurationBuf = 0;
    }
    /// <summary>
    /// 停止
    /// </summary>
    public virtual void stop()
    {
        m_bIsPlay = false;
        m_bIsOver = true;
        m_bIsStart = false;
    }
    /// <summary>
    /// 样子改变接口
    /// </summary>
    /// <param name="size">大小指数</param>
    public virtual void resize(float size)
    { 
    
    
    }
    #endregion

    #region 子类覆盖

    protected virtual void onEffectPlay()
    {
    }
    /// <summary>
    /// 结束
    /// </summary>
    protected virtual void onEffectEnd()
    { 
    
    }
    /// <summary>
    /// 更新
    /// </summary>
    protected virtual void onUpdate()
    { 
    
    }
    /// <summary>
    /// 销毁
    /// </summary>
    protected virtual void onDestroy()
    { 
    
    }
    /// <summary>
    /// 初始化
    /// </summary>
    protected virtual void onInit()
    { 
    
    }

    #endregion
    #region 外部驱动
    /// <summary>
    /// 初始化接口
    /// </summary>
    public void Init()
    {
        onInit();
    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    public void Run()
    {
       
        //我还在休息
        if (m_bIsOver)
        {
            return;
        }

        //每帧叠加时间
        m_timedelta = ingoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        
        if (m_bIsStart)
        {
            if (m_bIsPlay)
            {
                m_fDurationBuf += m_timedelta;

                //超过播放时间
                if (m_fDurationBuf > duration)
                {
                    if (modeType == ModeType.Once)
                    {
                        m_bIsPlay = false;
                        onEffectEnd();
                        m_bIsOver = true;
                        m_bIsStart = false;
                    }
                    else if (modeType == ModeType.Loop)
                    {
                        // play clears m_bIsStart, so each new cycle waits out delay again before
                        // onEffectPlay fires.
                        play();
                    }
                }
                else
                {
                    onUpdate();
                }
            }
        }
        else
        {
            m_fDelayBuf += m_timedelta;

            // Example: with delay 0.5 at 60 fps, this passes around the 31st frame. Duration only
            // starts counting on the following Run call.
            if (m_fDelayBuf > delay)
            {
                m_bIsStart = true;
                //如果该GameObject不活跃
                if (!gameObject.activeSelf)
                {
                      // Reactivates the object before onEffectPlay, so the hook always runs with
                      // the GameObject active.
                      gameObject.SetActive(true);
                }
                onEffectPlay();
            }
        }
    }

    /// <summary>
    /// 销毁
    /// </summary>
    void OnDestroy()
    {
        onDestroy();
    }

    #endregion

}
