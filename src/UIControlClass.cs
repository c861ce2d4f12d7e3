/*
 * Drives three kinds of NGUI behaviour: button tween effects, a timed label, and setting widget
 * properties by name. CUIButtonEffect retargets one of four tweeners onto a transform and replays
 * it from the start. Once initCallBack has been run, every finished tween reports back through
 * CMessageTranslator. CUITimeLabel keeps a count of seconds in m_Time. A repeating CTimer entry,
 * held in timeID, calls updateTime, which steps the count and redraws the label; when a countdown
 * reaches zero it fires the configured event once and drops the timer. SetUIInfo maps a component
 * type name and a property name to integer codes and assigns the value through a per-type setter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//控制按键按压
public class CUIButtonEffect : MonoBehaviour
{

    /// <summary>
    /// Any of these four may be left unassigned. Both initCallBack and the matching play method
    /// skip a null tweener.
    /// </summary>
    public UITweener hoverTweener;
    public UITweener outTweener;
    public UITweener pressedTweener;
    public UITweener unPressedTweener;

    /// <summary>
    /// Has to run before any finish notification is sent. Until then the tweens play without
    /// reporting back.
    /// </summary>
    public void initCallBack()
    {
        if (hoverTweener != null)
        {
            EventDelegate.Add(hoverTweener.onFinished, finishCallBack);
        }
        if (outTweener != null)
        {
            EventDelegate.Add(outTweener.onFinished, finishCallBack);
        }
        if (pressedTweener != null)
        {
            EventDelegate.Add(pressedTweener.onFinished, finishCallBack);
        }
        if (unPressedTweener != null)
        {
            EventDelegate.Add(unPressedTweener.onFinished, finishCallBack);
        }

    }

    private void finishCallBack()
    {
        // Passes this component as the payload, so the receiver can tell which button's effect has
        // finished.
        CMessageTranslator.getInstance().passToMain("BUTTON_EFFECT_FINISH_CALL_BACK", this);
    }

    public void playHover(Transform target)
    {
        if (hoverTweener != null)
        {
            // Retargeting the tweener to the given transform lets one tweener animate different
            // buttons. ResetToBeginning then makes each call replay from the start, even if the
            // tween was stopped partway through.
            hoverTweener.changeTransform(target);
            hoverTweener.ResetToBeginning();
            hoverTweener.PlayForward();
        }
    }


    public void playOut(Transform target)
    {
        if (outTweener != null)
        {
            outTweener.changeTransform(target);
            outTweener.ResetToBeginning();
            outTweener.PlayForward();
        }
    }


    public void playPressed(Transform target)
    {
        if (pressedTweener != null)
        {
            pressedTweener.changeTransform(target);
            pressedTweener.ResetToBeginning();
            pressedTweener.PlayForward();
        }
    }


    public void playUnPressed(Transform target)
    {
        if (unPressedTweener != null)
        {
            unPressedTweener.changeTransform(target);
            unPressedTweener.ResetToBeginning();
            unPressedTweener.PlayForward();
        }
    }
}


//控制UILable的时间显示
public class CUITimeLabel : MonoBehaviour, IUpdateControl
{
    /// <summary>
    /// When null at startTime, the UILabel on the same GameObject is used instead. If neither
    /// exists, no timer is started and nothing is shown.
    /// </summary>
    public UILabel lblTime;
    //时间总数秒
    private int m_Time = 0;

    /// <summary>
    /// When true, the label shows the current local clock formatted with m_strFormat, and m_Time is
    /// neither stepped nor checked.
    /// </summary>
    [SerializeField]
    private Boolean systemTime = false;
    //定时器ID
    private int timeID = 0;
    //格式化过的时间
    private TimeSpan timeSpan;
    //到时间点后的回调
    [SerializeField]
    private UIButtonColor.SEND_TYPE callBackType = UIButtonColor.SEND_TYPE.DEFAULT;
    //调用lua的时候不主动刷新时间，改用由用主动调用
    [SerializeField]
    private bool useTimeClick = false;

    /// <summary>
    /// Counts up instead of down. Only a countdown reaches the zero check that fires the callback.
    /// </summary>
    [SerializeField]
    private bool isAddTime = false;
    //时间格式
    [SerializeField]
    private String m_strFormat = string.Empty;
    //需要触发的lua名称（参数id ）
    [SerializeField]
    private String callBackEvent = string.Empty;

    [SerializeField]
    protected String m_strRefreshEvent = string.Empty;

    /// <summary>
    /// Divisor for the periodic network call when useTimeClick is set. With 60, a call is sent
    /// whenever m_Time is a multiple of 60, carrying m_Time / 60.
    /// </summary>
    [SerializeField]
    private int timeClickRate = 1;

    [SerializeField]
    [HideInInspector]
    protected string m_className = string.Empty;// 类名 

    public String refreshEvent
    {
        set { m_strRefreshEvent = value; }
        get { return m_strRefreshEvent; }
    }

    void OnDisable()
    {
        // Removes the timer so updateTime stops running while the object is disabled. timeID keeps
        // its value, so a later startTime or stopTimer removes that same id again.
        if (timeID != 0)
        {
            CTimer.getInstance().removeTimer(timeID);
        }
    }

    //定时器式调用更新时间
    private void updateTime(object e)
    {
        // Each tick moves the count by exactly one second, whatever time has really passed between
        // ticks.
        if (!systemTime)
        {
            if (isAddTime)
            {
                m_Time = m_Time + 1;
            }
            else
            {
                m_Time = m_Time - 1;
            }
        }
        updateLabel();
    }

    //格式化投影一位数
    private string changeOneTime(int value)
    {
        // Pads to two digits: 5 gives "05", while 10 and 123 stay "10" and "123".
        if (value > 9)
        {
            return value.ToString();
        }
        return "0" + value.ToString();
    }

    private void callLua()
    {
        // DEFAULT or BOTH sends callBackEvent to the network side, and MAIN or BOTH sends it to
        // the main side. Both sends carry 0 as the parameter.
        if (callBackType == UIButtonColor.SEND_TYPE.BOTH || callBackType == UIButtonColor.SEND_TYPE.DEFAULT)
        {
            CMessageTranslator.getInstance().passToNet(callBackEvent, 0);
        }
        if (callBackType == UIButtonColor.SEND_TYPE.BOTH || callBackType == UIButtonColor.SEND_TYPE.MAIN)
        {
            CMessageTranslator.getInstance().passToMainDirect(callBackEvent, 0);
        }
    }

    //更新中
    private void updateLabel()
    {
        if (lblTime != null)
        {
            if (systemTime)
            {
                lblTime.text = DateTime.Now.ToString(m_strFormat);
            }
            else
            {
                // At zero or below, the label text is not rewritten and keeps whatever it last
                // showed.
                if (m_Time > 0)
                {
                    // Only whole multiples send. Example with rate 30: m_Time 90 sends 3, while
                    // m_Time 89 sends nothing.
                    if (useTimeClick && (m_Time % timeClickRate) == 0)
                    {
                        int param = (int)(m_Time / timeClickRate);
                        //lua 调用 刷新服务器数据
                        CMessageTranslator.getInstance().passToNet(callBackEvent, param);
                    }
                    timeSpan = new TimeSpan(0, 0, m_Time);
                    // A format containing "{3}" gets hours within the day plus a separate day
                    // count. Any other format gets the days folded into the hours.
                    if (m_strFormat.IndexOf("{3}") != -1)
                    {
                        lblTime.text = String.Format(m_strFormat, changeOneTime(timeSpan.Hours), changeOneTime(timeSpan.Minutes), changeOneTime(timeSpan.Seconds), changeOneTime(timeSpan.Days));

                    }
                    else
                    {
                        // Example: 90061 seconds is 1 day, 1 hour, 1 minute and 1 second, so the
                        // arguments are "25", "01" and "01".
                        lblTime.text = String.Format(m_strFormat, changeOneTime(24 * timeSpan.Days + timeSpan.Hours), changeOneTime(timeSpan.Minutes), changeOneTime(timeSpan.Seconds));
                    }
                }
                else
                {
                    // The timeID check makes the callback fire only once. Clearing it stops later
                    // ticks or updateLabel calls from firing again.
                    if (this.timeID != 0)
                    {
                        callLua();
                        CTimer.getInstance().removeTimer(timeID);
                        timeID = 0;
                    }
                }
            }
        }
    }

    //开始计时
    public void startTime(int value)
    {
        // A countdown that starts at zero or below fires the callback right away and starts no
        // timer. In count-up mode a value of zero still starts the timer.
        if (value <= 0 && !isAddTime)
        {
            callLua();
            return;
        }
        if (lblTime == null)
        {
            lblTime = gameObject.GetComponent<UILabel>();
        }
        // Drops any running timer first, so repeated startTime calls never leave two timers
        // ticking on this label.
        if (timeID != 0)
        {
            CTimer.getInstance().removeTimer(timeID);
            timeID = 0;
        }
        if (lblTime != null)
        {
            if (systemTime)
            {
                Debug.Log(1);
                // The clock mode passes -1 as the last argument, whereas the countdown below
                // passes its starting second count.
                timeID = CTimer.getInstance().addTimer(1, updateTime, true, -1);
            }
            else
            {

                m_Time = value;
                timeID = CTimer.getInstance().addTimer(1, updateTime, true, m_Time);
            }
            // Draws the first value right away instead of waiting one tick.
            updateLabel();
        }
    }

    //时间格式
    public void timeFormat(String value)
    {
        m_strFormat = value;
        if (lblTime != null)
        {
            // Always formats with the four-argument hour-of-day layout, using the TimeSpan from
            // the last redraw; before any redraw all four fields are "00". The next tick formats
            // again under updateLabel's rules.
            lblTime.text = String.Format(m_strFormat, changeOneTime(timeSpan.Hours), changeOneTime(timeSpan.Minutes), changeOneTime(timeSpan.Seconds), changeOneTime(timeSpan.Days));
        }
    }


    public void stopTimer()
    {
        // Stops ticking without firing the callback, unlike a countdown that runs out.
        if (timeID != 0)
        {
            CTimer.getInstance().removeTimer(timeID);
            timeID = 0;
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
}


/// <summary>
/// Sets a widget property from a type name, a property name and a boxed value. Adding a type needs
/// a key in theUITaget, a matching case in setValue, a property table and a setter, and the
/// integers in them must line up.
/// </summary>
class SetUIInfo
{
    /// <summary>
    /// The integer values here are the case labels used in setValue's switch, so renumbering one
    /// entry means changing that switch too.
    /// </summary>
    static Dictionary<string, int> theUITaget = new Dictionary<string, int>
    {
        {"UIWidget",0},
        {"UISprite",1},
        {"UILabel",2},
        {"UIButton",3},
        {"UIProgressBar",4},
        {"UISlider",5},
        {"UIToggle",6},
        {"UIInput",7},
        {"Transform",8},
        {"GameObject",9},
        {"CModelView",10},
        {"CMonDragDropItem",11}
    };

    static Dictionary<string, int> theUIWidgetPro = new Dictionary<string, int>
    {
        {"alpha",0},
        {"color",1}
    };

    static Dictionary<string, int> theUISpritePro = new Dictionary<string, int>
    {
        {"spriteName",0}
    };

    static Dictionary<string, int> theUILabelPro = new Dictionary<string, int>
    {
        {"text",0}
    };

    static Dictionary<string, int> theUIButtonPro = new Dictionary<string, int>
    {
        {"defaultColor",0},
        {"isEnabled",1},
        {"param",2}
    };

    static Dictionary<string, int> theUIProgressBarPro = new Dictionary<string, int>
    {
        {"value",0}
    };
    static Dictionary<string, int> theUISliderPro = new Dictionary<string, int>
    {
        {"value",0}
    };

    static Dictionary<string, int> theUITogglePro = new Dictionary<string, int>
    {
        {"value",0}
    };

    static Dictionary<string, int> theUIInputPro = new Dictionary<string, int>
    {
        {"enabled",0},
        {"value",1}
    };

    static Dictionary<string, int> theTransformPro = new Dictionary<string, int>
    {
        {"localPosition",0},
        {"localScale",1},
        {"localRotation",2}
    };

    static Dictionary<string, int> theGameObjectPro = new Dictionary<string, int>
    {
        {"SetActive",0}
    };

    static Dictionary<string, int> theCModelViewPro = new Dictionary<string, int>
    {
        {"modelName",0}
    };

    static Dictionary<string, int> theCMonDragDropItemPro = new Dictionary<string, int>
    {
        {"canDrag",0}
    };

    /// <summary>
    /// 刷新UI组件显示数据
    /// </summary>
    /// <param name="moTarget">groupUIitem里刷新是所有数据</param>
    /// <param name="sTargetName">要修改的UI组件名</param>
    /// <param name="sProName">属性名</param>
    /// <param name="objValue">属性值</param>
    public static void setValue(object moTarget, String sTargetName, String sProName, object objValue)
    {
        int nTarget = -1;

        if (theUITaget.ContainsKey(sTargetName))
        {
            nTarget = theUITaget[sTargetName];
        }
        // An unknown type name leaves nTarget at -1 and falls to the empty default. The setters'
        // true or false results are discarded, so failed assignments are silent.
        switch (nTarget)
        {
            case 0:
                setUIWidget(moTarget, sProName, objValue);
                break;

            case 1:
                setUISprite(moTarget, sProName, objValue);
                break;

            case 2:
                setUILabel(moTarget, sProName, objValue);
                break;

            case 3:
                setUIButton(moTarget, sProName, objValue);
                break;
            case 4:
                setUIProgressBar(moTarget, sProName, objValue);
                break;
            case 5:
                setUISlider(moTarget, sProName, objValue);
                break;
            case 6:
                setUIToggle(moTarget, sProName, objValue);
                break;
            case 7:
                setUIInput(moTarget, sProName, objValue);
                break;
            case 8:
                setTransform(moTarget, sProName, objValue);
                break;
            case 9:
                setGameObject(moTarget, sProName, objValue);
                break;
            case 10:
                setCModelView(moTarget, sProName, objValue);
                break;
            case 11:
                setCMonDragDropItem(moTarget, sProName, objValue);
                break;
            default:
                break;
        }
    }


    /**类型保护 */
    private static bool setUIWidget(object moTarget, String sProName, object objValue)
    {
        if (!(moTarget is UIWidget))
        {
            return false;
        }

        // The is test above already rejects a null reference. This null check also catches a
        // destroyed Unity object, which compares equal to null.
        UIWidget oUiWidge = (UIWidget)moTarget;

        if (oUiWidge == null)
        {
            return false;
        }

        int nPro = -1;
        if (theUIWidgetPro.ContainsKey(sProName))
        {
            nPro = theUIWidgetPro[sProName];
        }
        switch (nPro)
        {
            case 0:
                // Convert.ToSingle accepts any numeric type or a numeric string, so 1, 0.5f and
                // "0.5" all work.
                oUiWidge.alpha = Convert.ToSingle(objValue);
                break;
            case 1:
                // Unboxing only succeeds when the boxed value is exactly a Color. Any other type
                // throws InvalidCastException.
                oUiWidge.color = (Color)objValue;
                break;

            default:
                return false;
        }

        return true;
    }


    private static bool setUISprite(object moTarget, String sProName, object objValue)
    {
        if (!(moTarget is UISprite))
        {
            return false;
        }

        UISprite sprite = (UISprite)moTarget;

        if (sprite == null)
        {
            return false;
        }

        int nPro = -1;
        if (theUISpritePro.ContainsKey(sProName))
        {
            nPro = theUISpritePro[sProName];
        }
        switch (nPro)
        {
            case 0:
                sprite.spriteName = Convert.ToString(objValue);
                break;

            default:
                return false;
        }

        return true;
    }


    private static bool setUILabel(object moTarget, String sProName, object objValue)
    {
        if (!(moTarget is UILabel))
        {
            return false;
        }

        UILabel label = (UILabel)moTarget;

        if (label == null)
        {
            return false;
        }

        int nPro = -1;
        if (theUILabelPro.ContainsKey(sProName))
        {
            nPro = theUILabelPro[sProName];
        }
        switch (nPro)
        {
            case 0:
                label.text = Convert.ToString(objValue);
                break;

            default:
                return false;
        }

        return true;
    }



    private static bool setUIButton(object moTarget, String sProName, object objValue)
    {
        if (!(moTarget is UIButton))
        {
            return false;
        }

        UIButton button = (UIButton)moTarget;

        if (button == null)
        {
            return false;
        }

        int nPro = -1;
        if (theUIButtonPro.ContainsKey(sProName))
        {
            nPro = theUIButtonPro[sProName];
        }
        switch (nPro)
        {
            case 0:
                button.defaultColor = (Color)objValue;
                break;

            case 1:
                // Convert.ToBoolean accepts a bool, a number (nonzero gives true), or the strings
                // "True" and "False" in any case.
                button.isEnabled = Convert.ToBoolean(objValue);
                break;

            case 2:
                button.param = Convert.ToString(objValue);
                break;

            default:
                return false;
        }

        return true;
    }



    private static bool setUIProgressBar(object moTarget, String sProName, object objValue)
    {
        if (!(moTarget is UIProgressBar))
        {
            return false;
        }

        UIProgressBar bar = (UIProgressBar)moTarget;

        if (bar == null)
        {
            return false;
        }

        int nPro = -1;
        if (theUIProgressBarPro.ContainsKey(sProName))
        {
            nPro = theUIProgressBarPro[sProName];
        }
        switch (nPro)
        {
            case 0:
                bar.value = Convert.ToSingle(objValue);
                break;

            default:
                return false;
        }

        return true;
    }


    private static bool setUISlider(object moTarget, String sProName, object objValue)
    {
        if (!(moTarget is UISlider))
        {
            return false;
        }

        UISlider slider = (UISlider)moTarget;

        if (slider == null)
        {
            return false;
        }

        int nPro = -1;
        if (theUISliderPro.ContainsKey(sProName))
        {
            nPro = theUISliderPro[sProName];
        }
        switch (nPro)
        {
            case 0:
                slider.value = Convert.ToSingle(objValue);
                break;

            default:
                return false;
        }

        return true;
    }


    private static bool setUIToggle(object moTarget, String sProName, object objValue)
    {
        if (!(moTarget is UIToggle))
        {
            return false;
        }

        UIToggle toggle = (UIToggle)moTarget;

        if (toggle == null)
        {
            return false;
        }

        int nPro = -1;
        if (theUITogglePro.ContainsKey(sProName))
        {
            nPro = theUITogglePro[sProName];
        }
        switch (nPro)
        {
            case 0:
                toggle.value = Convert.ToBoolean(objValue);
                break;

            default:
                return false;
        }

        return true;
    }


    private static bool setUIInput(object moTarget, String sProName, object objValue)
    {
        if (!(moTarget is UIInput))
        {
            return false;
        }

        UIInput input = (UIInput)moTarget;

        if (input == null)
        {
            return false;
        }

        int nPro = -1;
        if (theUIInputPro.ContainsKey(sProName))
        {
            nPro = theUIInputPro[sProName];
        }
        switch (nPro)
        {
            case 0:
                // Turns the input component itself on or off, not the GameObject it sits on.
                input.enabled = Convert.ToBoolean(objValue);
                break;

            case 1:
                input.value= Convert.ToString(objValue);
                break;

            default:
                return false;
        }

        return true;
    }

    private static bool setTransform(object moTarget, String sProName, object objValue)
    {
        if (!(moTarget is Transform))
        {
            return false;
        }

        Transform transform = (Transform)moTarget;

        if (transform == null)
        {
            return false;
        }

        int nPro = -1;
        if (theTransformPro.ContainsKey(sProName))
        {
            nPro = theTransformPro[sProName];
        }
        switch (nPro)
        {
            case 0:
                // Position and scale must arrive as boxed Vector3, and rotation as a boxed
                // Quaternion. A Vector2 or Euler angles passed as Vector3 throw on unboxing.
                transform.localPosition = (Vector3)objValue;
                break;

            case 1:
                transform.localScale = (Vector3)objValue;
                break;

            case 2:
                transform.localRotation = (Quaternion)objValue;
                break;

            default:
                return false;
        }

        return true;
    }


    private static bool setGameObject(object moTarget, String sProName, object objValue)
    {
        if (!(moTarget is GameObject))
        {
            return false;
        }

        GameObject oGameObject = (GameObject)moTarget;

        if (oGameObject == null)
        {
            return false;
        }

        int nPro = -1;
        if (theGameObjectPro.ContainsKey(sProName))
        {
            nPro = theGameObjectPro[sProName];
        }
        switch (nPro)
        {
            case 0:
                // "SetActive" is treated as a property name, and its value is converted to the
                // active flag.
                oGameObject.SetActive(Convert.ToBoolean(objValue));
                break;

            default:
                return false;
        }

        return true;
    }


    private static bool setCModelView(object moTarget, String sProName, object objValue)
    {
        if (!(moTarget is CModelView))
        {
            return false;
        }

        CModelView cView = (CModelView)moTarget;

        if (cView == null)
        {
            return false;
        }

        int nPro = -1;
        if (theCModelViewPro.ContainsKey(sProName))
        {
            nPro = theCModelViewPro[sProName];
        }
        switch (nPro)
        {
            case 0:
                cView.modelName = Convert.ToString(objValue);
                break;

            default:
                return false;
        }

        return true;
    }


    private static bool setCMonDragDropItem(object moTarget, String sProName, object objValue)
    {
        if (!(moTarget is CMonDragDropItem))
        {
            return false;
        }

        CMonDragDropItem cItem = (CMonDragDropItem)moTarget;

        if (cItem == null)
        {
            return false;
        }

        int nPro = -1;
        if (theCMonDragDropItemPro.ContainsKey(sProName))
        {
            nPro = theCMonDragDropItemPro[sProName];
        }
        switch (nPro)
        {
            case 0:
                cItem.canDrag = Convert.ToBoolean(objValue);
                break;

            default:
                return false;
        }

        return true;
    }


}
