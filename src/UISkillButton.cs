/*
 * Drives the fill of uiMask, exposed as Value in the range 0 to 1. setToValue either sets it at
 * once or animates it in Update using unscaled time, so changing Time.timeScale does not slow the
 * animation. Awake gets or adds the button and tween components on this GameObject and falls back
 * to its sprite for uiBoard.
 */
using UnityEngine;


public class UISkillButton : MonoBehaviour
{
    public int family;
    public UIButton uiButton;
    public UISprite uiMask;
    public UISprite uiBoard;
    public TweenAlpha talpha;
    public TweenScale tscale;

    public string skillName = string.Empty;
    public string typeFamily = string.Empty;
    private float m_targetValue;
    private float m_sourceValue;
    private float m_duration;
    private float buf_duration;
    private bool m_isLerp;

    public float Value
    {
        get
        {
            return uiMask.fillAmount;
        }
    }

    void Awake()
    {
        uiButton = gameObject.GetComponent<UIButton>();
        if (uiButton == null)
        {
            uiButton = gameObject.AddComponent<UIButton>();
        }
        if (uiBoard == null)
        {
            uiBoard = gameObject.GetComponent<UISprite>();
            // Assigns a fixed sprite name to the fallback sprite.
            uiBoard.spriteName = "ABC";
        }
        talpha = gameObject.GetComponent<TweenAlpha>();
        if (talpha == null)
        {
            talpha = gameObject.AddComponent<TweenAlpha>();
        }
        tscale = gameObject.GetComponent<TweenScale>();
        if (tscale == null)
        {
            tscale = gameObject.AddComponent<TweenScale>();
        }
    }

    public void setToValue(float target, float duration)
    {
        // Clamped first, so the unchanged-value check compares values within 0 to 1.
        target = Mathf.Clamp01(target);

        if (uiMask == null)
        {
            return;
        }

        //有改变才刷新
        if (target == uiMask.fillAmount)
        {
            return;
        }

        // A zero or negative duration sets the fill immediately and stops any running animation.
        if (duration > 0)
        {
            m_sourceValue = uiMask.fillAmount;
            buf_duration = 0;
            m_isLerp = true;
        }
        else
        {
            m_sourceValue = target;
            uiMask.fillAmount = target;
            m_isLerp = false;
        }
        m_targetValue = target;
        m_duration = duration;
    }

    /// <summary>
    /// 设置按钮点击的事件id
    /// </summary>
    public void setButtonEventID(string strID)
    {
        if (uiButton != null)
        {
            uiButton.eventID = strID;
        }
    }

    void Update()
    {
        if (m_isLerp)
        {
            if (uiMask == null)
            {
                return;
            }

            buf_duration += Time.unscaledDeltaTime;

            // Example: animating from 1 to 0 over 2 seconds, after 1 second the rate and fill are
            // both 0.5. Once the rate passes 1, the fill snaps to the target.
            float rate = buf_duration / m_duration;
            if (rate > 1.0f)
            {
                m_isLerp = false;
                uiMask.fillAmount = m_targetValue;
            }
            else
            {
                uiMask.fillAmount = Mathf.Lerp(m_sourceValue, m_targetValue, rate);
            }
        }
    }

}
