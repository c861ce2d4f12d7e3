/*
 * Animates a number label counting from a start value by an amount in equal steps, then raises an
 * event. startCount sets the values and step size and enters START. Each Update adds frame time to
 * one timer, which waits out delay, then applies one step every duration seconds. Once the amount
 * is used up, the timer holds for finishShow seconds, then sends eventID to the network, the main
 * handler or both according to sendType and returns to NOT_START.
 */
using UnityEngine;

public class CNumChangeExf : MonoBehaviour,IUpdateControl
{

    /// <summary>
    /// NOT_START is idle; Update walks through START, PLAY and FINISH and then back to NOT_START.
    /// </summary>
    private enum PLAY_STATE      //动画状态
    {
        NOT_START,
        START,
        PLAY,
        FINISH
    }

    

    public UILabel startNumLbl;          //开始显示的数字label
    public UILabel addNumLbl;            //增加数量的label

    /// <summary>
    /// Seconds between steps; it also divides time to give the step count.
    /// </summary>
    [SerializeField]
    private float duration = 0.2f;          //一次改变的时间
    [SerializeField]
    private float time;                 //整个动画需要的时间
    [SerializeField]
    private float delay = 0;                //延迟时间
    /// <summary>
    /// Smallest step size; negative amounts use its negative.
    /// </summary>
    [SerializeField]
    private int minCdVaule = 1;            //最小的增加数值
    public float finishShow;           //改变完成后显示的时间
    /// <summary>
    /// When true, the timer advances with CTimer.RealDelta instead of Time.deltaTime.
    /// </summary>
    [SerializeField]
    public bool ingoreTimeScale = false;

    [SerializeField]
    public string eventID = string.Empty;

    private int m_startValue;    
    /// <summary>
    /// Amount still to add; reaching 0 ends PLAY.
    /// </summary>
    private int m_addValue;     
    /// <summary>
    /// Signed amount applied per step.
    /// </summary>
    private int m_cdValue;                    //计算得到的每次需要增加的数量
    private PLAY_STATE playState = PLAY_STATE.NOT_START;
    private float m_timedelta = 0.0f;

    protected float m_fBufCount = 0.0f;             // 用来存放计时器的累加和

    [SerializeField]
    public UIButtonColor.SEND_TYPE sendType;

    [SerializeField]
    protected string m_strRefreshEvent = string.Empty;
    [HideInInspector]
    [SerializeField]
    protected string m_className = string.Empty;

	private void updateLabel()
    {
        if (startNumLbl != null)
        {
            startNumLbl.text = m_startValue.ToString();
        }
        if (addNumLbl != null)
        {
            addNumLbl.text = m_addValue.ToString();
        }
    }


    private void updateNum()
    {
        if (m_addValue > 0)
        {
            // Steps toward the target without overshooting: with 5 left and a step of 9, only 5 is
            // added. Once nothing is left, the next tick switches to FINISH, one duration after
            // the last change.
            int tmp = Mathf.Min(m_addValue, m_cdValue);
            m_startValue += tmp;
            m_addValue -= tmp;
            updateLabel();
        }
        else if (m_addValue < 0)
        {
            int tmp = Mathf.Max(m_addValue, m_cdValue);
            m_startValue += tmp;
            m_addValue -= tmp;
            updateLabel();
        }
        else if (m_addValue == 0)
        {
            playState = PLAY_STATE.FINISH;
            updateLabel();
        }
    }

	// Update is called once per frame
	void Update () 
    {
        if (playState != PLAY_STATE.NOT_START)
        {
            m_timedelta = ingoreTimeScale ? CTimer.RealDelta : Time.deltaTime;
            // One timer serves all states and is reset at each change, so time left over in PLAY
            // is dropped rather than carried into the next step.
            m_fBufCount += m_timedelta;

            switch (playState)
            {
                case PLAY_STATE.START:
                    if (m_fBufCount >= delay)
                    {
                        playState = PLAY_STATE.PLAY;
                        m_fBufCount = 0.0f;
                    }
                    break;

                case PLAY_STATE.PLAY:
                    if (m_fBufCount >= duration)
                    {
                        m_fBufCount = 0.0f;
                        updateNum();
                    }
                    break;

                case PLAY_STATE.FINISH:
                    if (m_fBufCount >= finishShow)
                    {
                        playState = PLAY_STATE.NOT_START;
                        m_fBufCount = 0.0f;

                        // 发送事件
                        if(sendType == UIButtonColor.SEND_TYPE.BOTH || sendType == UIButtonColor.SEND_TYPE.NET)
                        {
                            CMessageTranslator.getInstance().passToNet(eventID, string.Empty);
                        }
                        if (sendType == UIButtonColor.SEND_TYPE.BOTH || sendType == UIButtonColor.SEND_TYPE.MAIN)
                        {
                            CMessageTranslator.getInstance().passToMain(eventID, string.Empty);
                        }
                    }
                    break;

                default:
                    break;
            }
        }
	}

    public void startCount(int startValue, int addValue)
    {
        // Both labels fall back to a UILabel on this object. If both end up as the same label,
        // updateLabel writes the remaining amount last, so that is what it shows. Without a start
        // label nothing starts.
        if (startNumLbl == null)
        {
            startNumLbl = gameObject.GetComponent<UILabel>();
        }
        if (addNumLbl == null)
        {
            addNumLbl = gameObject.GetComponent<UILabel>();
        }
        if (startNumLbl != null)
        {
            m_startValue = startValue;
            m_addValue = addValue;

            // The step count is time/duration, truncated, and at least 1. For example, time 2 and duration 0.2
            // give 10 steps. Adding 95 then gives 95/10 = 9 per step, which is integer division,
            // raised to minCdVaule if smaller.
            int times = Mathf.Max(1, (int)(time / duration));
            m_cdValue = Mathf.CeilToInt(m_addValue / times);

            // For a negative amount, -3 over 10 steps gives 0, which minCdVaule 1 pushes to -1, so
            // the label counts down one per step. An amount of 0 still gets a step of 1 and
            // finishes on the first tick.
            if (m_addValue < 0)
            {
                m_cdValue = Mathf.Min(m_cdValue, -minCdVaule);
            }
            else
            {
                m_cdValue = Mathf.Max(m_cdValue, minCdVaule);
            }
            updateLabel();
            playState = PLAY_STATE.START;
            m_fBufCount = 0;
        }
    }

    public string refreshEvent
    {
        get
        {
            return m_strRefreshEvent;
        }
        set
        {
            m_strRefreshEvent = value;
        }
    }

    public string className
    {
        get
        {
            return m_className;
        }
        set
        {
            m_className = value;
        }
    }

    public void Start()
    {
        
    }
}
