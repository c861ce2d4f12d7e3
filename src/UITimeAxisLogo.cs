/*
 * Slides its GameObject along local x by a value kept between 0 and 1, at x = value * weightBoard
 * and y = m_sourceHeight plus an optional hop. setToValue jumps at once when the duration is 0 and
 * otherwise starts a linear slide. boundToValue starts a slide that also hops by up to
 * boundHeight. Update advances the slide on unscaled time and writes the position while
 * setActive(true) holds. addSprite and getSprite keep child components by name in an ObjectList.
 */
using UnityEngine;


public class UITimeAxisLogo : MonoBehaviour {

	public int weightBoard = 100;
	public float boundHeight = 50;
    
	public float boundSpeed = 8;
	public float boundSmooth = 0.3f;
    
	private ObjectList spriteList = new ObjectList();
	public ObjectList Sprites  {
		get  { return spriteList;}
	}
    
	public Object addSprite(string str_name, string type)  {
		Transform tsf = this.transform.Find(str_name);
		if(tsf != null)  {
			// Transform.Find searches direct children or a path, and GetComponent takes the type
			// by name; a component is cached only when found, and null is returned otherwise.
			Object spr = tsf.gameObject.GetComponent(type);
			if(spr != null)  {
				spriteList.add(str_name, spr);
			}
			return spr;
		}
		return null;
	}
	
	public Object addSprite(string str_name)  {
		return addSprite(str_name, "UISprite");
	}
	
	public Object getSprite(string str_name)  {
		return spriteList.get(str_name);
	}
	
	private float m_sourceHeight = 0;
	
	private float m_currentHeight = 0;
	
	private bool m_isBound = false;
	
	private float m_currentValue = 0;
	
	private float m_vel = 0f;
	
	private bool m_isActive = true;
    
	public void setActive(bool active)  {
		m_isActive = active;
	}
	
	
	public void setGOActive(bool active) {
		this.gameObject.SetActive(active);
	}
    
    
	public float getValue()  {
		return m_currentValue;
	}
	
	public void setValue(float value) {
		// Only stores the value; Update clamps it and moves the object on its next active frame.
		m_currentValue = value;
	}
	
	
	
	public void setSourceHeight(float _height)  {
		m_sourceHeight = _height;
	}
    
	public void setBoundHeight(float _height)  {
		boundHeight = _height;
	}
	
	private float m_sourceValue;
	private float m_targetToValue;
	
	private float m_duration;
	
	private float m_buf_duration;
	
	private bool m_isReach = false;
	
	
	public void boundToValue(float btarget)  {
		boundToValue(btarget, 1);
	}
	
	public void boundToValue(float btarget, float duration)  {
		// The target is clamped here, and the slide starts from the current value with the hop
		// enabled.
		btarget = Mathf.Clamp01(btarget);
		
		m_targetToValue = btarget;
		m_sourceValue = m_currentValue;
		
		m_duration = duration;
		m_buf_duration = 0;
		
		m_isReach = false;
        
		m_isBound = true;
	}
    

	public void setToValue(float value)  {
		setToValue(value, 1);
	}
	
	public void setToValue(float value, float duration) {
		// A duration of exactly 0 jumps at once: the value is clamped, the position is written and
		// any hop is cancelled.
		if(duration == 0)  {
			m_currentValue = value;
			
			m_currentValue = Mathf.Clamp01(m_currentValue);
			
			m_targetToValue = m_currentValue;
			
			m_sourceValue = m_currentValue;
	
	        
			this.gameObject.transform.localPosition = new Vector3( m_currentValue * weightBoard, m_sourceHeight, 0);
		
			m_duration = 0;
			
			m_buf_duration = 0;
            
			m_isReach = true;

			m_currentHeight = 0;

			m_isBound = false;
		}
		else  {
			m_currentValue = Mathf.Clamp01(m_currentValue);
			m_sourceValue = m_currentValue;
			// The target is not clamped here, but Update clamps every frame, so sliding from 0
			// toward 1.5 reads 1 from two thirds of the duration on. m_isBound is left as it was,
			// so a hop started by boundToValue continues.
			m_targetToValue = value;
            
			m_duration = duration;
            
			m_buf_duration = 0;
            
			m_isReach = false;
		}
	}
	// Update is called once per frame
	void Update () {
		// setActive(false) freezes both the timer and the position.
		if(m_isActive)  {
			if(!m_isReach)  {
				// Unscaled time keeps the slide running while Time.timeScale is 0.
				m_buf_duration += Time.unscaledDeltaTime;
				// On the frame the timer passes the duration, the value snaps to the target and
				// the hop drops to 0.
				if(m_buf_duration > m_duration)  {
					m_currentValue = m_targetToValue;
					
					m_sourceValue = m_currentValue;
					
					m_currentHeight = 0;
					
					m_buf_duration = 0;
					
					m_isReach = true;

					m_isBound =  false;
				}
				else  {
					float ddt = m_buf_duration/m_duration;
					if(m_isBound)  {
						// The hop follows half a sine wave: with boundHeight 50 the object is 50
						// units above m_sourceHeight at the midpoint and level with it at both
						// ends.
						m_currentHeight = Mathf.Sin(Mathf.Lerp(0, Mathf.PI, ddt)) * boundHeight;
					}
					m_currentValue = Mathf.Lerp(m_sourceValue, m_targetToValue, ddt);
				}
			}
			
			m_currentValue = Mathf.Clamp01(m_currentValue);

	        
			// The position is written every active frame, even after the target is reached; a
			// value of 0.25 with weightBoard 100 gives x = 25.
			this.gameObject.transform.localPosition = new Vector3(
				m_currentValue * weightBoard,
				m_sourceHeight + m_currentHeight,
				0);
		}
	}


}
