/*
 * Wraps touch input in static queries: presses, releases, positions, swipes, two-finger motion,
 * double taps and direction keys. Most queries return false or zero while IsActive is false,
 * unless their ignore flag is set. Both double-tap detectors keep their timing in shared static
 * fields and must be polled every frame to measure the gap between taps.
 */
using UnityEngine;

public class InputMotion{

    static public float deadZoom = 0.1f;
	static public Vector2 pos_screenTouch = Vector2.zero;

  static public  float touchDeltaZoom = 20.0f;

    static float deadzoom_double_buffer = 0.3f;
    static float time_buffer = 0.0f;
    static bool ifClicked = false;
    static int click_time = 0;

    static Vector2 source_device_pos = Vector2.zero;
	
	public static float MoveDelta_touch{
		get{
			return GetMovDelta(); 
		}
	}
	
	public static float TouchDeltaUpDown()
    {
        if (Input.touchCount == 1)
        {
            // Divides by touchDeltaZoom and clamps to -1..1, so a move of 30 pixels gives 1 and a
            // move of 10 gives 0.5. The result is zero unless there is exactly one touch.
            float part = Input.touches[0].deltaPosition.y / touchDeltaZoom;

            if (part > 1 | part < -1)
            {
                return part > 0 ? 1 : -1;
            }
            else
            {
               return part;
            }
        }
        else
        {
            return 0;
        }
    }

    public static bool IsActive = true;
	
  	public static float TouchDeltaLeftRight()
    {
        if (Input.touchCount == 1)
        {
            // Same scaling and clamp as TouchDeltaUpDown, on the x axis.
            float part = Input.touches[0].deltaPosition.x / touchDeltaZoom;
            

            if (part > 1 | part < -1)
            {
                return part > 0 ? 1 : -1;
            }
            else
            {
                return part;
            }
        }
        else
        {
            return 0;
        }
    }

    public static bool TouchInput(bool ingnoreFlag = false)
    {
        if (!IsActive && !ingnoreFlag)
            return false;

        if (Input.touchCount > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each down adds to click_time and starts the timer. A second down before 0.3 seconds have
    /// built up returns true once and resets; otherwise the count is dropped. DeviceInputDown is
    /// called here without the ignore flag.
    /// </summary>
    public static bool DeviceInputDoubleDown(int _index)
    {
        if (!IsActive)
            return false;

        if (DeviceInputDown(_index))
        {
            click_time++;

            ifClicked = true;

        }

        // TouchInputDoubleDown reads and resets the same ifClicked and time_buffer, so calling
        // both methods changes each other's timing.
        if (ifClicked)
        {
            time_buffer += Time.deltaTime;
            if (time_buffer > deadzoom_double_buffer)
            {
                time_buffer = 0.0f;
                click_time = 0;
                ifClicked = false;
                return false;
            }
        }

        if (click_time > 1)
        {
            time_buffer = 0.0f; 
            click_time = 0;
            ifClicked = false; 
            return true;
        }

        return false;
    }


    public static bool TouchInputDoubleDown()
    {
        if (!IsActive)
            return false;

        bool touchDown = TouchInputDown();
        // The first tap only opens the window and returns false; the timer is not advanced on that
        // frame.
        if (touchDown && !ifClicked)
        {
            ifClicked = true;
            time_buffer = 0.0f;
            return false;
        }

        if (ifClicked)
        {
            time_buffer += Time.deltaTime;
            if (time_buffer > deadzoom_double_buffer)
            {
                time_buffer = 0.0f;
                ifClicked = false;
                return false;
            }

            else if (touchDown)
            {
                time_buffer = 0.0f; 
                ifClicked = false;
                return true;
            }
        }

        return false;
    }
	
	public static bool TouchInputDown(bool ingnoreFlag = false)
    {
        if (!IsActive && !ingnoreFlag)
            return false;

        // Only a single touch in its Began phase counts, and its position is kept for
        // TouchDownPosition.
        if (Input.touchCount == 1)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                 pos_screenTouch = Input.touches[0].position;
				source_device_pos = Input.touches[0].position;
                return true;
            }
            if(Input.touches[0].phase == TouchPhase.Ended){
				return false;
			}
            return false;
        }
        return false;
    }
	
	public static Vector3 TouchDownPosition{
		get{
			return new Vector3(pos_screenTouch.x,pos_screenTouch.y,0);
		}
	}
	
	public static Vector3 TouchPosition0{
		get{
			if (Input.touchCount > 0)
	        {
	            return Input.touches[0].position;
	        }
			return Vector3.zero;
		}
	}

    /// <summary>
    /// index is not used; the result is TouchInput with the same ignore-flag handling.
    /// </summary>
    public static bool DeviceInput(int index = 0, bool ingnoreFlag = false)
    {
        if (!IsActive && !ingnoreFlag)
            return false;

        return TouchInput(ingnoreFlag);
    }

    public static bool DeviceInputUp(int index, bool ingnoreFlag = false)
    {
        if (!IsActive && !ingnoreFlag)
            return false;

		// Only exactly one touch ending counts, so lifting one finger of two gives false.
		if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Ended)
        {
            return true;
        }
        return false;
    }

    public static bool DeviceInputDown(int index = 0, bool ingnoreFlag = false)
    {
        return TouchInputDown(ingnoreFlag);
    }

    public static Vector3 DeviceDeltaPosition()
    {
        if (Input.touchCount == 1)
        {
            return Input.touches[0].deltaPosition;
        }
        else
        {
            return Vector3.zero;
        }
    }

    public static Vector3 DevicePosition
    {
        get
        {
            // Unlike DeviceInputPosition and TouchPosition0, this returns zero when two or more
            // fingers are down.
            if (Input.touchCount == 1)
            {
                return Input.touches[0].position;
            }
            else
            {
                return Vector3.zero;
            }
        }
    }

    public static Vector3 DeviceInputPosition{
        get {
            if (Input.touchCount > 0)
            {
                return Input.touches[0].position;
            }

            return Vector3.zero;
        } 
    }

    /// <summary>
    /// Adds the x movement of the right-hand touch to the y movement of the upper touch, only on
    /// frames where the second touch moved. For example, touch 0 at (300,200) moving (5,2) and
    /// touch 1 at (100,400) moving (-4,6) give 5 + 6 = 11. If the first touch ended, the result is
    /// 0; if it did not move, its position and delta stay zero.
    /// </summary>
    public static float GetMovDelta()
    {
        float delta = 0.0f;
        if (Input.touchCount > 1)
        {
            Vector2 pos_t1 = new Vector2();
            Vector2 pos_t2 = new Vector2();

            Vector2 deltapos_t1 = new Vector2();
            Vector2 deltapos_t2 = new Vector2();

            for (int i = 0; i < 2; i++)
            {
                Touch touch = Input.touches[i];
                if (touch.phase == TouchPhase.Ended)
                    break;
                if (touch.phase == TouchPhase.Moved)
                {
                    if (i == 0)
                    {
                        pos_t1 = touch.position;
                        deltapos_t1 = touch.deltaPosition;
                    }
                    else
                    {
                        pos_t2 = touch.position;
                        deltapos_t2 = touch.deltaPosition;
                        
                        if (pos_t1.x > pos_t2.x)
                        {
                            delta = deltapos_t1.x;
                        }
                        else
                        {
                          delta =  deltapos_t2.x;
                        } 
                        if (pos_t1.y > pos_t2.y)
                        {
                            delta += deltapos_t1.y;
                        }
                        else
                        {
                            delta += deltapos_t2.y;
                        } 
                    }
                }
            }
        }
        return delta;
    }

    public static float DeviceGetAxisVertical
    {
        get
        {
            if (!IsActive)
                return 0;
            return Input.GetAxis("Mouse X");
        }
    }
    public static float DeviceGetAxisHorizontal
    {
        get
        {
            if (!IsActive)
                return 0;

            return Input.GetAxis("Mouse Y");
        }
    }

    public static bool DeviceKeyInputUp
    {
        get
        {
            if (!IsActive)
                return false;
            // GetKeyDown is true only on the frame the key goes down, so holding a key counts
            // once.
            return Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow);
        }
    }

    public static bool DeviceKeyInputDown
    {
        get
        {
            if (!IsActive)
                return false;
            return Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow);
        }
    }

    public static bool DeviceKeyInputLeft
    {
        get
        {
            if (!IsActive)
                return false;
            return Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow);
        }
    }


    public static bool DeviceKeyInputRight
    {
        get
        {
            if (!IsActive)
                return false;
            return Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow);
        }
    }

}
