/*
 * Drives an on-screen virtual joystick from single-touch input. Each frame, updateInput anchors
 * the back image where a press starts inside ActiveRange. It then clamps the knob to
 * limtPointDistance around that anchor and turns the offset into VectorMove. The callbacks given
 * through the set_EventCall methods report the down, a hold inside the dead zone, movement and
 * release. ReSet tweens the knob back and clears the press; it runs on release and when IsActive
 * is set to false.
 */
using UnityEngine;


public class CJoySystem : MonoBehaviour
{
    public GameObject UIJoyPoint;
	public GameObject UIJoyBack;

    private EVENT_ELEMENT EventCall_JoyDown;
    private EVENT_ELEMENT EventCall_JoyPress;
    private EVENT_ELEMENT EventCall_JoyPressMove;
    private EVENT_ELEMENT EventCall_JoyRelease;
	private TweenAlpha ta;
	private TweenPosition tp;
    private bool m_isPress = false;
  	private UnityEngine.RaycastHit m_hit;
	public UIWidget ActiveRange;

    /// <summary>
    /// These distances are in screen pixels, since they are compared with touch positions.
    /// </summary>
    public float limtPointDistance = 150;//移动圆盘最大半径
    public float deadZoom = 20;//死点，死点小死区可模拟鼠标点击
    public float gravity = -10;//让玩家朝下的力

    bool _isActice = true; 	
	/// <summary>
	/// Setting this to false deactivates the GameObject and calls ReSet, which clears m_isPress, so
	/// a held press ends without a JoyRelease callback.
	/// </summary>
	public bool IsActive{
	 	get{ return m_isActive;}
		set{ 
			m_isActive = value;
			this.gameObject.SetActive(m_isActive);
			
			if(!m_isActive){
				ReSet();
			}
		}
	}

	private bool m_isActive = true;

    #region singlton

	public static CJoySystem getInstance()
	{
		return null;
	}
    #endregion

    public bool IsPress
    {
        get { return m_isPress; }
    }

    private Vector3 m_vecMove = Vector3.zero;
    public Vector3 VectorMove
    {
        get
        {
			return m_vecMove;
        }
    }

    void Awake()
    {
		if(UIJoyBack != null)
		{
			ta = UIJoyBack.GetComponent<TweenAlpha>();
	        if (ta == null)
	        {
	            ta = UIJoyBack.AddComponent<TweenAlpha>();
	        }
	        ta.Play(true);
		}

		if(UIJoyPoint != null)
		{
			tp = UIJoyPoint.GetComponent<TweenPosition>();
	        if (tp == null)
	        {
	            tp = UIJoyPoint.AddComponent<TweenPosition>();
	        }
		}
    }

    public void set_EventCall_JoyDown(EVENT_ELEMENT ecall)
    {
        EventCall_JoyDown = ecall;
    }
    public void set_EventCall_JoyPress(EVENT_ELEMENT ecall)
    {
        EventCall_JoyPress = ecall;
    }
    public void set_EventCall_JoyPressMove(EVENT_ELEMENT ecall)
    {
        EventCall_JoyPressMove = ecall;
    }

    public void set_EventCall_JoyRelease(EVENT_ELEMENT ecall)
    {
        EventCall_JoyRelease = ecall;
    }

    /// <summary>
    /// Takes viewport fractions: on a 1920x1080 screen, (0.2, 0.3) becomes pixel (384, 324), which
    /// UICamera.currentCamera then maps into world space.
    /// </summary>
    public void set_init_position(Vector3 viewport)
    {
        Vector3 vec = new Vector3((float)Screen.width * viewport.x, (float)Screen.height * viewport.y, 0);
        this.gameObject.transform.position = UICamera.currentCamera.ScreenToWorldPoint(vec);
    }
	
    // Update is called once per frame
    void Update()
    {
        if(!IsActive){
			return;
		}
		
		updateInput();
    }

	/// <summary>
	/// With no ActiveRange every point counts. Otherwise the test builds a rect centred on the
	/// widget's screen position and uses the widget's width and height directly as pixels.
	/// </summary>
	bool checkIfInActiveRange(Vector3 point){
		if(ActiveRange == null)
			return true;
		
		Vector3 tmp  = new Vector3(ActiveRange.transform.position.x,ActiveRange.transform.position.y,0);
	
		Vector3 uiPos = UICamera.currentCamera.WorldToScreenPoint(tmp);//摄像机很少使用到z轴，全部置为0，防止特殊摄像机显示bug
		
		return new Rect(uiPos.x - (ActiveRange.width/2),uiPos.y - (ActiveRange.height/2),ActiveRange.width,ActiveRange.height).Contains(point);
	}
	
	Vector3 m_sourcePos = Vector3.zero;
    Vector3 m_targetPos = Vector3.zero;
    Vector3 m_vel = Vector3.zero;
	
	void updateInput(){
		
		// DeviceInput is called with the ignore flag, so the joystick keeps working while
		// InputMotion.IsActive is false. With two or more touches, DevicePosition reads as
		// Vector3.zero.
		if(InputMotion.DeviceInput(0,true))
        {
			if(checkIfInActiveRange(InputMotion.DevicePosition))
			{  
				if(InputMotion.DeviceInputDown(0,true)){
					if(EventCall_JoyDown != null)
					{
						EventCall_JoyDown(InputMotion.DevicePosition);
					}
				}
				
				// Only the first in-range frame of a press sets the anchor. A touch that starts
				// outside ActiveRange never sets m_isPress, while one that starts inside keeps
				// being tracked after it leaves.
				if(!m_isPress)
	            {  
                	if(ta != null) 
                		ta.Play(false);
	                m_sourcePos = InputMotion.DevicePosition;

                    if (UIJoyBack != null)
                    {
                        UIJoyBack.transform.position = UICamera.currentCamera.ScreenToWorldPoint(m_sourcePos);
                    }
	            }

	            m_isPress = true;
			}

            if (m_isPress)
            {
                m_targetPos = InputMotion.DevicePosition;
                // len is the unclamped distance. For example, anchor (100,100) and finger
                // (400,500) give len 500, so the knob is pulled back along that line to (190,220),
                // 150 pixels from the anchor.
                float len = Vector3.Distance(m_sourcePos,m_targetPos);
                if (len > limtPointDistance)
                {
                    m_targetPos = m_sourcePos + (m_targetPos - m_sourcePos).normalized * limtPointDistance;
                }

                if (UIJoyPoint != null)
                    UIJoyPoint.transform.position = UICamera.currentCamera.ScreenToWorldPoint(m_targetPos);



				// The screen direction's x and y become the move vector's x and z, with gravity as
				// a constant y.
				Vector3 newMV = CMathX.Direction(m_targetPos,m_sourcePos);
				
                if (len > deadZoom)
                {
                    m_vecMove = new Vector3(newMV.x, gravity, newMV.y);

					if(EventCall_JoyPressMove != null){
						EventCall_JoyPressMove(m_vecMove);
					}
                }else{
					// Inside the dead zone m_vecMove is not updated, so VectorMove keeps its last
					// value, also after release.
					if(EventCall_JoyPress != null)
						EventCall_JoyPress(null);
				}
            }
        }else{
			// Release fires once, on the first untouched frame after a press, after ReSet has
			// cleared m_isPress.
			if(m_isPress){
				ReSet();
				
				if(EventCall_JoyRelease != null)
					EventCall_JoyRelease(null);
			}
		}
	}
	
	void ReSet(){
		if(ta!= null)
		 ta.Play(true);

        if (tp != null)
        {
            // The knob tweens from wherever it was left back to local zero.
            tp.from = UIJoyPoint.gameObject.transform.localPosition;
            tp.to = Vector3.zero;
            tp.ResetToBeginning();
            tp.Play();
        }

		m_isPress = false;
	}
}
