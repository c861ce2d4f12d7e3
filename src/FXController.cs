/*
 * Runs a group of BaseEffect components as one timed effect. Awake collects them and can start at
 * once. play activates the object, plays each effect, resets the timer and stores the callback.
 * Update accumulates scaled time and calls Run on each effect. Once the duration is passed, Update
 * invokes the callback and stops. stop stops each effect, moves this object under CEfxManager and
 * deactivates it.
 */
using UnityEngine;

public class FXController : MonoBehaviour
{
    /// <summary>
    /// 这个会覆盖掉 IsPlay 的值
    /// </summary>
    public bool AlwaysDone = false; 

    /// <summary>
    /// 播放效果的持续时间。time &lt; 0 为无限。
    /// </summary>
    public float duration = 2.0F;

    /// <summary>
    /// Scaled time since the last play.
    /// </summary>
    private float m_flifeTime_buf;

    public bool PlayOnStart = true;

    public bool PlayOnActive = true;

    public BaseEffect[] efxSet;


    private bool m_bIsPlay = false;

    public bool IsPlay
    {
        get 
        {
            if (AlwaysDone) 
            {
                return false;
            }
            return m_bIsPlay;
        }
    }

    private bool m_bIsOver = true;

    public bool IsOver
    {
        get
        {
            return m_bIsOver;
        }
    }

    /// <summary>
    /// 效果特效播放结束的回调
    /// </summary>
    private EVENT_ELEMENT m_callBack;

    /// <summary>
    /// 改变特效大小
    /// </summary>
    private float size = 1f;

    /// <summary>
    /// 返回特效的缩放值
    /// </summary>
    /// <returns></returns>
    public float getSize()
    {
        return this.size;
    }

    /// <summary>
    /// 改变特效的缩放值
    /// </summary>
    /// <param name="tsize"></param>
    public void reSize(float tsize)
    {
        // Negative or unchanged sizes are ignored. Zero is accepted and collapses the scale.
        if (tsize < 0f || tsize == this.size)
        {
            return;
        }

        this.size = tsize;

        // Scales the object uniformly and also tells each effect, e.g. for particle sizes.
        this.gameObject.transform.localScale = new Vector3(this.size, this.size, this.size);

        if (this.efxSet != null)
        {
            for (int i = 0; i < this.efxSet.Length; i++)
            {
                if (this.efxSet[i] != null)
                {
                    this.efxSet[i].resize(size);
                }
            }
        }
    }

    private void playEffect()
    {
        if (this.efxSet != null) 
        {
            // 逐个播放
            for (int i = 0; i < this.efxSet.Length; i++)
            {
                if (this.efxSet[i] != null) 
                {
                    this.efxSet[i].play();
                }
            }
        }                   
    }

    private void resetEffect()
    {
        if (this.efxSet != null)
        {
            for (int i = 0; i < this.efxSet.Length; i++)
            {
                if (this.efxSet[i] != null)
                {
                    this.efxSet[i].stop();
                }
            }
        }
    }

    public void setIsPlay()
    { 
        this.m_bIsPlay = true;
    }

    public void play()
    {
        play(null);
    }

    public void play(EVENT_ELEMENT eCall)
    {
        // If the object was inactive, SetActive fires OnEnable, which with PlayOnActive runs
        // play(null) first. This call then plays the effects again and sets the callback.
        if (!this.gameObject.activeSelf) 
        {
            this.gameObject.SetActive(true);
        }

        this.playEffect();

        this.m_callBack = eCall;
        this.m_flifeTime_buf = 0f;

        this.m_bIsPlay = true;
        this.m_bIsOver = false;     
    }

    public void play(Vector3 vecPosition)
    {
        play(vecPosition, null);
    }

    public void play(Vector3 vecPosition, EVENT_ELEMENT eCall)
    {
        this.gameObject.transform.localPosition = vecPosition;
        play(eCall);
    }

    public void play(Vector3 vecPosition, Vector3 vecEular)
    {
        play(vecPosition, vecEular, null);
    }

    public void play(Vector3 vecPosition, Vector3 vecEular, EVENT_ELEMENT eCall)
    {
        this.gameObject.transform.localPosition = vecPosition;
        this.gameObject.transform.localEulerAngles = vecEular;
        play(eCall);
    }

    public void setParent(GameObject go)
    {
        if (go != null)
        {
            this.transform.parent = go.transform;
        }
    }

    public void stop()
    {
        if (this.efxSet != null) 
        {
            // 逐个停止
            for (int i = 0; i < this.efxSet.Length; i++)
            {
                if (this.efxSet[i] != null)
                {
                    this.efxSet[i].stop();
                }
            }
        }

        this.m_callBack = null;

        // Moves this object under CEfxManager's transform before deactivating it.
        CEfxManager.getInstance().AddChild(this.transform);

        this.gameObject.SetActive(false);

        this.m_bIsPlay = false;
        this.m_bIsOver = true;
    }

    public BaseEffect getBaseEffect(string strName)
    {
        if (this.efxSet != null)
        {
            for (int i = 0; i < this.efxSet.Length; i++)
            {
                // Returns the first effect whose NameEffect matches.
                if (this.efxSet[i].NameEffect == strName)
                {
                    return this.efxSet[i];
                }
            }
        }

        return null;
    }

    public BaseEffect getBaseEffect(int nIndex)
    {
        if (this.efxSet != null && nIndex >= 0)
        {
            // An index past the end returns the last effect: with 3 effects, index 5 gives element
            // 2. A negative index returns null.
            if (nIndex > this.efxSet.Length - 1)
            { 
                return this.efxSet[this.efxSet.Length - 1];
            }else
            if (nIndex < 0)
            {
                return this.efxSet[0];
            }

            return this.efxSet[nIndex];
        }

        return null;
    }

    void OnEnable()
    {
        if (this.PlayOnActive)
        {
            this.play(null);
        }
    }

    void Awake() 
    {
        if (this.efxSet == null || this.efxSet.Length == 0) 
        {
            // 自动寻找当前的符合条件的组件
            this.efxSet = this.gameObject.GetComponentsInChildren<BaseEffect>(true);
        }

        // Plays in Awake, not Start.
        if (this.PlayOnStart) 
        {
            this.play(null);
        }
    }

    void Update()
    {
        if (!this.m_bIsOver) 
        {
            this.m_flifeTime_buf += Time.deltaTime;

            // A negative duration never expires, so the effect runs until stop is called.
            if (this.duration >= 0f && this.m_flifeTime_buf > this.duration)
            {
                this.m_bIsPlay = false;
                this.m_bIsOver = true;

                if (this.m_callBack != null) 
                {
                    Debug.Log("--->" + this.name);
                    // The callback fires before stop, which would clear it anyway.
                    this.m_callBack.Invoke(null);
                    this.m_callBack = null;
                }

                this.stop();

                return;
            }

            // 逐个播放
            for (int i = 0; i < this.efxSet.Length; i++)
            {
                if (this.efxSet != null && this.efxSet[i] != null)
                {
                    this.efxSet[i].Run();
                }
            }
        }      
    }
}
