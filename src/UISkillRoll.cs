/*
 * Drives a circular skill selector. createSkillRoll lays out marker objects on a ring under the
 * aixes child and parents each UISkillButton to a marker; Update turns drags that start near the
 * point (Screen.width, 0) into one-slot steps. Each step moves a counter the axis eases toward in
 * multiples of deadzoom degrees and shifts the selection index. When the selection reaches an end
 * button, a button is moved around the ring. The old and new selections are then restyled through
 * their tweens, and CallEvent_SelectChange fires with the new selection's family. createSkillRoll
 * must run before Update or skillStart do anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISkillRoll: MonoBehaviour {
    private static UISkillRoll g_instance = null;
    [HideInInspector]
    public int countroll = 12;
	[HideInInspector]
	public  float distanceroll = 280f;
    
    /// <summary>
    /// Angle in radians of marker 0 on the ring; setAngleOffset takes degrees and converts them.
    /// </summary>
    private float _angleOffset = 1.8325957f;
    
	private Transform rollAixes;
	
	public event EVENT_ELEMENT CallEvent_SelectChange;

	public List<UISkillButton> skillButton = new List<UISkillButton>();
	
	private UISkillButton _selected;
	

	
	private Vector3 sourcePos = Vector3.zero;
	private Vector3 targetPos = Vector3.zero;
	
    //******selected****//
    private Vector3 sourceScale = Vector3.one;
    private Vector3 selectScale = new Vector3(1.3f, 1.3f, 1.3f);
	
	/// <summary>
	/// Degrees per slot; createSkillRoll overwrites it with 360 / countroll in integer division, so
	/// 12 markers give 30 and 7 give 51.
	/// </summary>
	public int deadzoom = 30;
	
	/// <summary>
	/// _g_head and _g_end hold the button objects at the two ends of the arc; the step methods
	/// compare the selection against them to decide when to move a button.
	/// </summary>
	private GameObject _g_end;
	private GameObject _g_head;
	
	private bool m_isPress = false;
	
    private Vector3 _start_pos = new Vector3(Screen.width, 0, 0);

	private List<GameObject> markPoint;
	
	private float _source_angle;
	private float _roll_angle;

	private float _vel;
	
	/// <summary>
	/// Net step count; Update eases the axis toward _rcount * deadzoom degrees, so 3 steps with
	/// deadzoom 30 aim at 90.
	/// </summary>
	private int _rcount;
	
	private int _selectIndex;

    private bool _isCreate = false;

	/// <summary>
	/// _head_index and _end_index are marker indices, and _s_head_index and _s_end_index are button
	/// indices. All four shift by one each step and are wrapped only when an end button is reached.
	/// </summary>
	private int _end_index;
	private int _head_index;
	private int _s_end_index;
	private int _s_head_index;

	private bool _isActice = true;

    public bool IsActive   {
		get  { return _isActice; }
    }
    
    public UISkillButton Selected  {
		get  { return _selected; }
    }
    
    public bool IsPress  {
		get  { return m_isPress; }
    }
    
    /// <summary>
    /// Lazily creates a new GameObject carrying this component; an instance already placed in a
    /// scene is not stored in g_instance.
    /// </summary>
    public static UISkillRoll getInstance() {
		
		if(g_instance == null)  {
			GameObject go = new GameObject("UISkillRoll");
			g_instance = go.AddComponent<UISkillRoll>();
		}   
		
		return g_instance;
    }
    
    
    public void setSourceScale(Vector3 vec)  {
		sourceScale = vec;
    }
    public void setSelectScale(Vector3 vec)  {
		selectScale = vec;
    }
    public void setAngleOffset(float offset)  {
		_angleOffset = offset * Mathf.Deg2Rad;
    }
    
    
    
    
	void Awake()  {
		// Uses an existing child named aixes as the rotating axis or creates one, so the roll
		// rotates that child rather than this object.
		rollAixes = gameObject.transform.FindChild("aixes");
		if(rollAixes == null)  {
			GameObject go = new GameObject("aixes");
			rollAixes = go.transform;
			rollAixes.parent = this.transform;
		}
	}
	
	public void createSkillRoll(int _countroll = 12)  {
		// Fewer than 3 slots are raised to 3.
		if(_countroll < 3)  {
			countroll = 3;
		}
		else  {
			countroll = _countroll;
		}
		
		if(markPoint != null) {
			markPoint.Clear();
		}
		markPoint = new List<GameObject>();
		
		for(int i = 0; i < countroll; i++)  {
			
			
			GameObject posGO = new GameObject("markP");
			
			markPoint.Add(posGO);
			
			// Marker i sits at angle 2πi/countroll plus _angleOffset on a circle of radius
			// distanceroll in the axis's XY plane; with 12 markers, marker 3 is a quarter turn
			// past marker 0.
			float _x = distanceroll * Mathf.Cos(Mathf.PI * 2 * i / countroll + _angleOffset);
			float _z = distanceroll * Mathf.Sin(Mathf.PI * 2 * i / countroll + _angleOffset);
			
			posGO.transform.parent = rollAixes.transform;
			
			posGO.transform.localScale = sourceScale;
	
			posGO.transform.localPosition = new Vector3(_x, _z, 0);
		}

		deadzoom = 360 / countroll;


		// Button i goes on marker i, so skillButton.Count must not exceed countroll or
		// markPoint[i] throws.
		for(int i = 0; i< skillButton.Count; i++)  {
			skillButton[i].gameObject.transform.parent = markPoint[i].gameObject.transform; 
			skillButton[i].gameObject.transform.localScale = sourceScale;
			skillButton[i].gameObject.transform.localPosition = Vector3.zero;
			skillButton[i].gameObject.transform.eulerAngles = Vector3.zero;
		}
		

		
		// Selection state is set up only with at least three buttons: button 0 is the head, the
		// last is the end and button 1 starts selected.
		if(skillButton.Count >2)  {
			_g_head = skillButton[0].gameObject;
			_g_end = skillButton[skillButton.Count-1].gameObject;
			
			

			_selected = skillButton[1];//selected
			
			_selectIndex = 1;
			
			_end_index = skillButton.Count-1;
			
			_s_end_index = _end_index;
		}

        _isCreate = true;

		
	
    }
    
	public void addSkillButton(UISkillButton _sbut)  {
		if(_sbut != null)  {
			skillButton.Add(_sbut);
		}
	}
	
	
	/// <summary>
	/// Indexes skillButton with _selectIndex, so createSkillRoll must have run first.
	/// </summary>
	public void skillStart() {
		updateSelected();

		callSelectChange();
		
	}
    
	public void callSelectChange()  {
		if(CallEvent_SelectChange != null)  {
			// _selected must be set, which needs createSkillRoll with three or more buttons.
			CallEvent_SelectChange(_selected.family);
		}
	}
    
	void Update() {

        // Nothing runs until createSkillRoll has built the markers.
        if (!_isCreate)
        {
            return;
        }

        if (IsActive)
        {
            if (InputMotion.DeviceInput(0, true) && (m_isPress == false))
            {

                _start_pos = new Vector3(Screen.width, 0, 0);

                // A drag starts only within a quarter screen width of (Screen.width, 0), and the
                // axis's current z angle is stored with it.
                if (Vector3.Distance(InputMotion.TouchPosition0, _start_pos) < Screen.width / 4)
                {

                    sourcePos = InputMotion.TouchPosition0;
                    _source_angle = rollAixes.transform.localEulerAngles.z;
                    m_isPress = true;

                }
            }
        }
        else
        {
            //如果锁止转盘操作，立马复位转盘按住状况
            m_isPress = false;
        }



		if(m_isPress) {
			if(InputMotion.DeviceInput(0, true)) {

				// Touches left of the screen midline neither rotate the roll nor end the drag.
				if(InputMotion.TouchPosition0.x > Screen.width/2)  {
					
					targetPos = InputMotion.TouchPosition0;
					
					// Vector3.Angle is unsigned, between 0 and 180, so the direction comes from
					// the vertical movement checked next.
					_roll_angle= Vector3.Angle(sourcePos - _start_pos, targetPos - _start_pos);
					
					// Each crossing of deadzoom advances one slot; updateSelectChanged then moves
					// sourcePos to the current touch, so a long drag steps once per further
					// deadzoom of angle.
					if(_roll_angle > deadzoom)  {
						if(sourcePos.y - targetPos.y > 0)  {
							update_round_add(1);
						}
						else {
							update_round_redius(1);
                        }
						updateSelectChanged();
						
						callSelectChange();
						
					}
				}
				
			}
			else  {
				m_isPress = false;
			}
		}

		// The axis eases toward the step target over about 0.2 seconds with SmoothDampAngle, which
		// takes the shorter way around 360.
		rollAixes.transform.localEulerAngles  = new Vector3(0,0, Mathf.SmoothDampAngle(rollAixes.transform.localEulerAngles.z, _rcount*deadzoom, ref _vel, 0.2f));

		for(int i = 0; i < skillButton.Count; i++)  {
			// Zeroing world rotation every frame keeps the buttons upright while their markers
			// turn with the axis.
			skillButton[i].gameObject.transform.eulerAngles = Vector3.zero;
		}
	}

	
    
	public void setRollPos(int index) {
		update_round_add(index);
	}

	private void update_round_add(int num) {
		
		// A negative num becomes 0, and one larger than the button count is reduced by the count
		// once, so 7 with 5 buttons becomes 2.
		if(num <0) {
			num =  0;
		}
		else if(num > skillButton.Count) {
			num -= skillButton.Count;
		}
		
		
		_rcount += num;
		
		_selectIndex  -= num;
		
		_s_head_index -= num;
		_s_end_index  -= num;
		_head_index    -= num;
		_end_index    -= num;
		
		
		if(_selectIndex < 0) {
			_selectIndex += skillButton.Count;
		}
		
	
		// When the selection lands on the head button, the end button is moved to the marker
		// before the head. From the start with 5 buttons and 12 markers, the selection goes from 1
		// to 0, the head, and _s_head_index and _head_index go to -1 and wrap to 4 and 11. Button
		// 4 moves to marker 11 and becomes the head, and button 3 becomes the end.
		if(skillButton[_selectIndex].gameObject == _g_head) {
			
			if(_s_head_index < 0) {
				_s_head_index += skillButton.Count;
			}
			if(_s_end_index < 0) {
				_s_end_index +=skillButton.Count;
			}
			
			if(_head_index < 0) {
				_head_index += markPoint.Count;
			}
			if(_end_index < 0) {
				_end_index +=markPoint.Count;
			}
			
			
			skillButton[_s_head_index].gameObject.transform.parent = markPoint[_head_index].gameObject.transform;
			skillButton[_s_head_index].gameObject.transform.localPosition = Vector3.zero;
			
			_g_head = skillButton[_s_head_index].gameObject;
			
			_g_end = skillButton[_s_end_index].gameObject;
		}
	}
    
	private void update_round_redius(int num) {
		
		if(num <0) {
			num =  0;
		}
		else if(num > skillButton.Count) {
			num -= skillButton.Count;
		}
		
		
		_rcount -= num;
		
		_selectIndex += num;

        _s_head_index+=num;
        _s_end_index+=num;
        _head_index+=num;
        _end_index+=num;
		
		
		if(_selectIndex >= skillButton.Count) {
			_selectIndex -= skillButton.Count;
		}
		
	
		// Mirror of update_round_add: when the selection lands on the end button, the button at
		// the wrapped _s_end_index is moved to marker _end_index and both ends are recomputed.
		if(skillButton[_selectIndex].gameObject == _g_end) {
			
			if(_s_head_index >= skillButton.Count) {
				_s_head_index -= skillButton.Count;
			}
			if(_s_end_index >= skillButton.Count) {
				_s_end_index -=skillButton.Count;
			}
			
			if(_head_index >= markPoint.Count) {
				_head_index -= markPoint.Count;
			}
			if(_end_index >= markPoint.Count) {
				_end_index -= markPoint.Count;
			}
			
			
			skillButton[_s_end_index].gameObject.transform.parent = markPoint[_end_index].gameObject.transform;
			skillButton[_s_end_index].gameObject.transform.localPosition = Vector3.zero;
			
			_g_head = skillButton[_s_head_index].gameObject;
			
			_g_end = skillButton[_s_end_index].gameObject;
		}
	}
	
	private void updateSelectChanged()  {
		// Resetting the reference point means the next step needs a fresh deadzoom of drag from
		// here.
		sourcePos = targetPos;

        // The old selection fades to half alpha and back to sourceScale, and the new one goes to
        // full alpha and selectScale; ResetToBeginning restarts each tween from its start.
        _selected.talpha.to = 0.5f;
        _selected.talpha.ResetToBeginning();
        _selected.talpha.PlayForward();

        _selected.tscale.to = sourceScale;
        _selected.tscale.ResetToBeginning();
        _selected.tscale.PlayForward();


		_selected = skillButton[_selectIndex];

        _selected.talpha.to = 1.0f;
        _selected.talpha.ResetToBeginning();
        _selected.talpha.PlayForward();

        _selected.tscale.to = selectScale;
        _selected.tscale.ResetToBeginning();
        _selected.tscale.PlayForward();
	}

	private void updateSelected()  {
		// Same highlight as updateSelectChanged but without dimming a previous button.
		_selected = skillButton[_selectIndex];

        _selected.talpha.to = 1.0f;
        _selected.talpha.ResetToBeginning();
        _selected.talpha.PlayForward();

        _selected.tscale.to = selectScale;
        _selected.tscale.ResetToBeginning();
        _selected.tscale.PlayForward();
	}
	
}
