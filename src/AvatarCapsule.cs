/*
 * Holds the capsule dimensions for an avatar and turns them into a trigger CapsuleCollider added
 * to a GameObject. It keeps a copy of the base dimensions so that reSize can scale the collider by
 * a uniform factor. onAwake creates the collider and records the current fields as that base,
 * while init sets the live and base values together. The active flag is remembered before any
 * collider exists and applied when one is created.
 */
using UnityEngine;

[System.Serializable]
public class AvatarCapsule
{
    #region avatar cpasule

    private Collider m_capsuleController;
    private bool m_isActive = true;
    
    public Vector3 center = Vector3.zero;
    public float radius = 0.5f;
    public float height = 1f;
    public float boundRadius = 0.5f;

    /// <summary>
    /// The last scale applied. reSize skips a call that repeats it.
    /// </summary>
    private float m_size = 1;
    private float m_source_radius = 0.5f;
     private float m_source_boundRadius = 0.5f;
     private float m_source_height = 0.5f;
    private Vector3 m_source_center=Vector3.zero;

    public Collider capsuleController
    {
        get
        {
            return this.m_capsuleController;
        }
    }

    /// <summary>
    /// The top of the capsule: with center.y 1 and height 2 it is 2.
    /// </summary>
    public float getTopHeight()
    {
        return height * 0.5f + center.y;
    }

    public float getCenterHeight()
    {
        return center.y;
    }

    /// <summary>
    /// Only the first call adds a collider; later calls return, so the collider keeps the
    /// dimensions it had at creation.
    /// </summary>
    public void setCapsuleController(GameObject gameObject)
    {
        if (m_capsuleController != null)
        {
            return;
        }

        {
            CapsuleCollider cap_c = gameObject.AddComponent<CapsuleCollider>();
            cap_c.height = height;
            cap_c.center = center;
            cap_c.radius = radius;
            cap_c.isTrigger = true;
            m_capsuleController = cap_c;
        }
        m_capsuleController.enabled = this.m_isActive;
        
    }

    public void setCapsuleController(string cType, GameObject gameObject)
    {
        setCapsuleController(gameObject);

    }

    public void onAwake(GameObject gameObject) 
    {
        setCapsuleController(gameObject);
        m_source_radius = radius;
        m_source_height = height;
        m_source_boundRadius = boundRadius;
        m_source_center = center;
    }

    public void release()
    {

        m_capsuleController = null;
    }
    public void init(float rad, float heig, float bRad, Vector3 cent)
    {
        this.radius = m_source_radius = rad;
        this.height = m_source_height = heig;
        this.boundRadius = m_source_boundRadius = bRad;
        this.center = m_source_center = cent;
    }

    /// <summary>
    /// Copies the four dimensions only. The copy has no collider, and its base values, scale and
    /// active flag stay at their defaults.
    /// </summary>
    public AvatarCapsule Copy()
    {
        AvatarCapsule o = new AvatarCapsule();

        o.center = this.center;
        o.radius = this.radius;
        o.height = this.height;
        o.boundRadius = this.boundRadius;
        return o;

    }

    /// <summary>
    /// set cpasule avtive
    /// </summary>
    /// <param name="isActive"></param>
    public void setActive(bool isActive) 
    {
        m_isActive = isActive;
        if (m_capsuleController == null) 
        {
            return;
        }
        m_capsuleController.enabled = m_isActive;
    }

    /// <summary>
    /// Scales from the base values rather than the current ones, so calls do not compound: with a
    /// base radius of 0.5, reSize(2) gives 1 and then reSize(3) gives 1.5.
    /// </summary>
    public void reSize(float r_size)
    {
        if (m_size == r_size)
            return;
        m_size = r_size;

        radius = m_size * m_source_radius;
        height = m_size * m_source_height;
        boundRadius = m_size * m_source_boundRadius;
        center = m_size * m_source_center;
        if (m_capsuleController != null)
        {
            CapsuleCollider tmpCap = m_capsuleController as CapsuleCollider;
            tmpCap.height = height;
            tmpCap.center = center;
            tmpCap.radius = radius;
        }
    }

    /// <summary>
    /// Only reactivates the capsule; its size is left unchanged.
    /// </summary>
    public void reset() 
    {
        setActive(true);
    }
   

    #endregion avatar cpasule
}
