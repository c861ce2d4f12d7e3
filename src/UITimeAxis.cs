/*
 * Provides time-driven interpolation. InterValueNode lerps a float from a start to a target over a
 * duration, optionally out and back, and hands each frame's value to a callback until time runs
 * out. CMotion is a singleton created on first getInstance, and its Update advances a list of
 * MotionNode entries. Each entry moves a Transform's position (optionally raised on an arc and
 * turned through CMathX.EularAngle), local scale or Euler angles linearly to a target. It then
 * snaps to the target, invokes its callback with the stored parameter and is removed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// As a struct, its state advances only on the stored instance; calling onUpdate on a copy read
/// from a list or property leaves the original unchanged.
/// </summary>
struct  InterValueNode   {
	private int m_id;
	public int ID  {
		get  { return m_id; }
	}
	
	
	private float m_source;
	private float m_target;
	
	private float m_current;
	
	private float m_duration;
	
	private float m_buf_timer;
	
	private EVENT_ELEMENT m_callback;
	
	private bool m_isOver;
    public bool IsOver  {
		get  { return m_isOver; }
	}
    
	private bool m_ignoreTimeScale;
	
	private bool m_PongPong;
	
	/// <summary>
	/// form is the start value; init resets the timer and the over flag, so a node can be reused.
	/// </summary>
	public void init(int id, float form, float to, float duration, EVENT_ELEMENT callback, bool ignoreTS, bool isPPong)  {
		m_id = id;
		m_source = form;
		m_current = form;
		m_target = to;
		
		m_buf_timer = 0;
		
		m_duration = duration;
		
		m_callback = callback;
		
		m_ignoreTimeScale = ignoreTS;
		
		m_PongPong = isPPong;
		
		m_isOver = false;
	}
	
	public void onUpdate()  {
        
		if(m_isOver)   {
			return;
		}
		
		// ignoreTS makes the node run on unscaled time, so it keeps going while Time.timeScale is
		// 0.
		if(m_ignoreTimeScale)  {
			m_buf_timer += Time.unscaledDeltaTime;
		}
		else  {
			m_buf_timer += Time.deltaTime;
		}
        
		float delt = 0;
		if(m_PongPong)  {
			// In ping-pong mode the value goes from source to target and back over one duration;
			// delt reaches 1 at the halfway point, and the node ends once the full duration
			// has passed.
			delt = Mathf.Sin(Mathf.PI * m_buf_timer / m_duration);
		}
		else  {
			// delt passes 1 on the last frame, but Mathf.Lerp clamps its t to 0..1, so m_current
			// never overshoots the target.
			delt = m_buf_timer / m_duration;
		}
        
		m_current = Mathf.Lerp(m_source, m_target, delt);
        
		if(m_callback != null)   {
			m_callback(m_current);
		}
        
		// The final frame's value still reaches the callback before it is dropped; in ping-pong
		// mode a frame past the duration gives a negative sine, which Lerp clamps, so the last
		// value is the source.
		if(m_buf_timer >= m_duration)  {
			m_isOver = true;
			m_callback = null;
		}
        
	}
	
}


struct InterVector3DNode  {
    private Vector3 m_source;
	private Vector3 m_target;
	
	private Vector3 m_current;
	
	private float m_duration;
	
	public void onUpdate()  {
	}
}

public class CInterpolation : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
}


public class CMotion : MonoBehaviour  {
	private static CMotion g_instance;
	/// <summary>
	/// Captures its start value from the Transform when constructed: local scale, world Euler
	/// angles or world position, by mode. A second motion started on the same transform mid-flight
	/// therefore begins wherever the first has moved it.
	/// </summary>
	private class MotionNode  {
		private float duration;
		
		private Transform gTransform;
		
		private Vector3 sourceDirection;
		private Vector3 targetDirection;
		private Vector3 currentDirection;
		
		private float rad_height;
		
		private float current_rad_height;
		
		private float buf_time = 0;
		
		private EVENT_ELEMENT callBack = null;
		
		private object param = null;
		public bool isOver;
		public bool isScale = false;
		public bool isEuler = false;
		
		public bool parabola = false;
		
		public MotionNode(Transform t, Vector3 v, float d, EVENT_ELEMENT c, object p, float rad, bool scale, bool euler = false)
		{
			duration = d;
			gTransform = t;
			targetDirection = v;
			rad_height = rad;
			callBack = c;
			param = p;
			
			isScale = scale;
			isEuler = euler;
			
			if(isScale)  {
				sourceDirection = t.localScale;
			}
			else if(isEuler)  {
				sourceDirection = t.eulerAngles; 
			}
			else {
				sourceDirection = t.position; 
			}
		}
		
		public void onUpdate() {
			if(!isOver)
			{
				buf_time += Time.deltaTime;
				// A duration of 0 or less finishes on the first update; on finishing, the target
				// is written exactly, the callback gets param and references are dropped.
				if(buf_time >= duration) {
					if(isScale) {
						gTransform.localScale = targetDirection; 
					}
					else if(isEuler) {
						gTransform.eulerAngles = targetDirection; 
					}
					else {
						gTransform.position = targetDirection; 
					}
					if(callBack != null) {
						callBack(param);
					}
					
					release();
					
					isOver = true;
				}
				else
				{
					float ddt = Mathf.Clamp01(buf_time/duration);
					
					currentDirection.x = Mathf.Lerp(sourceDirection.x, targetDirection.x, ddt);
					currentDirection.z = Mathf.Lerp(sourceDirection.z, targetDirection.z, ddt);
					currentDirection.y = Mathf.Lerp(sourceDirection.y, targetDirection.y, ddt);
					
					if(isScale) {
						gTransform.localScale = currentDirection; 
					}
					else if(isEuler) {
						// Euler angles are lerped per component, so 350 to 10 passes through 180
						// rather than wrapping.
						gTransform.eulerAngles = currentDirection; 
					}
					else {
						// Position mode adds an arc: y rises by rad_height * sin(π·ddt), so rad 2
						// lifts the object 2 units at the halfway point and 0 at both ends.
						current_rad_height =  rad_height * Mathf.Sin(Mathf.PI * ddt);
						currentDirection.y = currentDirection.y + current_rad_height;
						
						
						if(parabola)  {
							// The angle is computed from the position before this frame's move and
							// the new point, so it must come before the position is written.
							gTransform.eulerAngles = CMathX.EularAngle(gTransform.position, currentDirection);
						}
						
						
						gTransform.position = currentDirection; 
					}
				}
			}
		}
		public void release()
		{
			gTransform = null;
			callBack = null;
			param = null;
		}
	}
	
	
	List<MotionNode> m_lstPosMotion = new List<MotionNode>();
	
	
	public static CMotion getInstance()
	{
		if(g_instance == null)
		{
			GameObject go = new GameObject("CMotion");
			// The instance is created under CRoot on first use.
			CRoot.AddChild(go);
			g_instance = go.AddComponent<CMotion>();
		}
		return g_instance;
	}
	
	public void addPositionMotion(Transform t, Vector3 direction, float fDuration) {
		addPositionMotion(t, direction, fDuration, 0, null, null);
	}
	
	public void addPositionMotion(Transform t, Vector3 direction, float fDuration, float rad) {
		addPositionMotion(t, direction, fDuration, rad, null, null);
	}
	
	
	public void addPositionMotion(Transform t, Vector3 direction, float fDuration, float rad, EVENT_ELEMENT callback) {
		addPositionMotion(t, direction, fDuration, rad, callback, null);
	}
	
	public void addPositionMotion(Transform t,  Vector3 direction, float fDuration, float rad, EVENT_ELEMENT callback, object param) {
		// A null transform is ignored without queuing anything.
		if(t != null) {
			m_lstPosMotion.Add(new MotionNode(t, direction, fDuration, callback, param, rad, false));
		}
	}
	
	public void addParabolaMotion(Transform t, Vector3 direction, float fDuration, float rad, EVENT_ELEMENT callback) {
		if(t != null) {
			MotionNode mNode = new MotionNode(t, direction, fDuration, callback, null, rad, false);
			mNode.parabola = true;
			m_lstPosMotion.Add(mNode);
		}
	}
	
	
	
	public void addScaleMotion(Transform t, Vector3 dt,  float fDuration) {
		addScaleMotion(t, dt, fDuration, null, null);
	}
	
	public void addScaleMotion(Transform t, Vector3 dt,  float fDuration, EVENT_ELEMENT callback) {
		addScaleMotion(t, dt, fDuration, callback, null);
	}
	
	
	public void addScaleMotion(Transform t, Vector3 dt,  float fDuration, EVENT_ELEMENT callback, object param) {
		if(t != null) {
			m_lstPosMotion.Add(new MotionNode(t, dt, fDuration, callback, param, 0, true));
		}
	}
	
	
	public void addEulerMotion(Transform t, Vector3 dt,  float fDuration, EVENT_ELEMENT callback) {
		if(t != null) {
			MotionNode mNode = new MotionNode(t, dt, fDuration, callback, null, 0, false, true);
			
			mNode.parabola = false;
			mNode.isScale  = false;
			mNode.isEuler  = true;
			
			m_lstPosMotion.Add(mNode);
		}
	}
	
    public void clear() {
        // Releasing drops transform and callback references, so callbacks of cleared motions never
        // fire.
        for (int i = 0; i < m_lstPosMotion.Count; i++)
        {
            m_lstPosMotion[i].release();
        }
        m_lstPosMotion.Clear();   
    }
	
	private void updatePositionMotion() {
		if(m_lstPosMotion.Count > 0) {
			for(int n = 0; n < m_lstPosMotion.Count; n++) {
				// Callbacks run inside this loop and the count is read on every pass, so a motion
				// added from a callback is updated in the same frame.
				m_lstPosMotion[n].onUpdate();
				if(m_lstPosMotion[n].isOver)  {
					MotionNode node = m_lstPosMotion[n];
					node.release();
					m_lstPosMotion.RemoveAt(n);
					
					// Stepping back after RemoveAt keeps the element that slid into slot n from
					// being skipped.
					n--;
				}
			}
		}
	}
	void Update() {
		updatePositionMotion();
	}
}
