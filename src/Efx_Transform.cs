/*
 * Three effects that animate this object's transform along a curve sampled at the base class's
 * DurationRate: Euler angles, position and local scale. Each one caches the transform in Start,
 * snaps to from in onEffectPlay and blends from toward to in onUpdate. Position and scale also
 * snap to to in onEffectEnd, while the rotation effect keeps its last blended angles.
 */
using UnityEngine;

public class Efx_TramsEular : BaseEffect
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;

    public bool spaceWorld = true;
    public AnimationCurve eularCure = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);

    Transform m_transform;
    float m_fCureFactor;

    Vector3 m_tEular = Vector3.zero;

    /// <summary>
    /// m_transform is only assigned here, so onEffectPlay and onUpdate rely on Start having run
    /// first.
    /// </summary>
    void Start()
    {
        m_transform = gameObject.transform;
    }

    protected override void onEffectPlay()
    {
        m_fCureFactor = 0f;
        m_tEular = from;
        // spaceWorld picks world eulerAngles, or localEulerAngles relative to the parent.
        if (spaceWorld)
        {
            m_transform.eulerAngles = m_tEular;
        }
        else
        {
            m_transform.localEulerAngles = m_tEular;
        }
    }

    protected override void onUpdate()
    {
        m_fCureFactor = eularCure.Evaluate(DurationRate);
        // Angles are blended per component rather than as rotations, so from (0, 0, 0) to (0, 360,
        // 0) gives a full turn, and a factor of 0.5 gives (0, 180, 0).
        m_tEular = m_fCureFactor * to + (1f - m_fCureFactor) * from;
        if (spaceWorld)
        {
            m_transform.eulerAngles = m_tEular;
        }
        else
        {
            m_transform.localEulerAngles = m_tEular;
        }
    }
}

public class Efx_TramsPosition : BaseEffect
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;

    public bool spaceWorld = true;
    public AnimationCurve positionCure = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);

    Transform m_transform;
    float m_fCureFactor;

    Vector3 m_tPosition = Vector3.zero;

    void Start()
    {
        m_transform = gameObject.transform;
    }

    protected override void onEffectEnd()
    {
        // The end value is set in the same space the effect moves in.
        if (spaceWorld)
        {
            m_transform.position = to;
        }
        else
        {
            m_transform.localPosition = to;
        }
    }

    protected override void onEffectPlay()
    {
        m_fCureFactor = 0f;
        m_tPosition = from;
        if (spaceWorld)
        {
            m_transform.position = m_tPosition;
        }
        else
        {
            m_transform.localPosition = m_tPosition;
        }
    }

    protected override void onUpdate()
    {
        m_fCureFactor = positionCure.Evaluate(DurationRate);
        // A factor of 0.25 with from (0, 0, 0) and to (4, 0, 0) places the object at (1, 0, 0).
        m_tPosition = m_fCureFactor * to + (1f - m_fCureFactor) * from;
        if (spaceWorld)
        {
            m_transform.position = m_tPosition;
        }
        else
        {
            m_transform.localPosition = m_tPosition;
        }
    }
}

public class Efx_TramsScale : BaseEffect
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;

    public AnimationCurve scaleCure = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);

    Transform m_transform;
    float m_fCureFactor;
    Vector3 m_tScale = Vector3.zero;

    void Start()
    {
        m_transform = gameObject.transform;
    }
    protected override void onEffectPlay()
    {
        m_fCureFactor = 0f;
        // from and to both default to zero, so an instance left unconfigured sets the object's
        // scale to zero.
        m_tScale = from;
        m_transform.localScale = m_tScale;
    }

    protected override void onEffectEnd()
    {
        m_transform.localScale = to;
    }

    protected override void onUpdate()
    {
        m_fCureFactor = scaleCure.Evaluate(DurationRate);
        m_tScale = m_fCureFactor * to + (1f - m_fCureFactor) * from;
        m_transform.localScale = m_tScale;
    }
}
