/*
 * Casts rays from the main camera through the touch or mouse position and passes each hit to the
 * subscribers of EventCall_RayHit. A press fires at once, and while the input stays held it fires
 * again each time the unscaled timer passes ratePressTouch, stopping once the input is released.
 */
using UnityEngine;

public class CRayCastManager : MonoBehaviour
{
    private RaycastHit     m_hit ;
	//为了让其他管理类调用射线碰到的结果,提供这个事件
	public EVENT_ELEMENT EventCall_RayHit;
	
    //rayDistance ：射线的长度，默认为100m
    //ratePressTouch ：射线触发的时间间隔，每隔一段时间触发一次
    public float rayDistance = 100.0f;
	public float ratePressTouch = 0.3f;

    public bool IsActive = true;
    /// <summary>
    /// The first call creates a GameObject under CRoot and adds this component to it; later calls
    /// return that component.
    /// </summary>
    public static CRayCastManager getInstance()
    {
        if (RayCastMgr == null)
        {
            GameObject m_raycast = new GameObject("CRayCastManager");
            CRoot.AddChild(m_raycast);
            RayCastMgr = m_raycast.AddComponent<CRayCastManager>();
        }
        return RayCastMgr;
    }

    //为了让其他管理类调用射线碰到的结果,提供这个方法添加事件
    public void addEventCall_RayHit(EVENT_ELEMENT ecall)
    {
        // Passing null replaces the whole delegate with null, removing every subscriber.
        if (ecall == null)
        {
            EventCall_RayHit = ecall;
        }
        else
        {
            EventCall_RayHit += ecall;
        }
    }

    //此方法使检测碰撞求出的碰撞点可以作为参数传递
    //因为UNity类的对象有自己的生命周期,函数调用完其对象所指向的内存就释放了
    //自定义的CallBack 被多个模块引用的时候,所以只能在当前对象缓存数据,让他们自己检测碰撞
    //return the ray hit point if point to somewhere ,or return null;
    public object getRayHit(Vector3 screenPoint)
    {
        // Returns the hit as a boxed copy of the shared m_hit, or null when nothing lies within
        // rayDistance.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(screenPoint), out m_hit, rayDistance))
        {
            return m_hit;
        }
        else
        {
            return null;
        }
    }
	
	void LateUpdate () 
    {
        if (this.IsActive)
        {
            if (InputMotion.DeviceInputDown())
            {
                if (Physics.Raycast(Camera.main.ScreenPointToRay(InputMotion.DevicePosition), out m_hit, rayDistance))
                {
                    if (EventCall_RayHit != null)
                    {
                        EventCall_RayHit(m_hit);
                    }
                }
                m_ispress = true;
            }
            if (m_ispress)//此功能是为了滑动连续出拳,若不需要可以删除，实际使用中可以根据情况重新设定间隔时间
            {
                if (buf_time_touch > ratePressTouch)
                {
                    if (InputMotion.DeviceInput())
                    {
                        if (Physics.Raycast(Camera.main.ScreenPointToRay(InputMotion.DevicePosition), out m_hit, rayDistance))
                        {
                            if (EventCall_RayHit != null)
                            {
                                EventCall_RayHit(m_hit);
                            }
                        }
                    }
                    else
                    {
                        m_ispress = false;
                    }
                    buf_time_touch = 0;
                }
                // Unscaled time keeps the repeat rate independent of Time.timeScale; at 60 frames
                // per second and a rate of 0.3, the timer passes 0.3 after roughly 19 frames,
                // fires, and restarts from 0.
                buf_time_touch += Time.unscaledDeltaTime;
            }
        }
	}
    private static CRayCastManager RayCastMgr;

    private float buf_time_touch = 0f;
    private bool m_ispress = false;
}
