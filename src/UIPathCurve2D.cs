/*
 * Moves target along a 2D path in its local space. x advances linearly with a rate clamped to 0–1,
 * y follows pathCurve between startCorner and endCorner, and z stays at endCorner.z. Evaluate
 * places target at once, while smoothEvaluate stores a transition that Update advances each frame
 * with scaled time. OnDrawGizmos draws the path through this component's transform. refreshEvent
 * and className only store serialized strings.
 */
using UnityEngine;
using Braleza.ce;

public class UIPathCurve2D : MonoBehaviour, IUpdateControl
{
    public Transform target;
    public Vector3 startCorner = Vector3.zero;
    public Vector3 endCorner = Vector3.zero;
    public AnimationCurve pathCurve = AnimationCurve.Linear(0, 0, 1, 1);
    public Color lineColor = Color.green;

    [SerializeField]protected string m_strRefreshEvent = string.Empty;
    [SerializeField]protected string m_className = string.Empty;

    private float mCurrentValue;
    private float mTargetValue;
    private float mSourceValue;
    private float mDuration = 0.2f;
    private float mBufDuration = 0;
    private bool mIsReach = true;



    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        updateSmoothEvaluate();
    }

    void updateSmoothEvaluate()
    {
        // Lerp clamps the rate, so the final frame lands exactly on mTargetValue before the
        // transition ends.
        if (!mIsReach)
        {
            mBufDuration += Time.deltaTime;
            float buf_rate = mBufDuration / mDuration;
            mCurrentValue = Mathf.Lerp(mSourceValue, mTargetValue, buf_rate);
            Evaluate(mCurrentValue);
            if (buf_rate >= 1.0f)
            {
                mIsReach = true;
            }
        }
    }

    public void smoothEvaluate(float target, float duration)
    {
        // Zero duration jumps at once and ends any running transition.
        if (duration == 0)
        {
            mIsReach = true;
            Evaluate(target);
            return;
        }

        mDuration = duration;
        // A new transition starts from the last applied value, so calling this mid-transition
        // continues from where target currently is.
        mSourceValue = mCurrentValue;
        mTargetValue = target;
        mIsReach = false;
        mBufDuration = 0;
    }


    public void Evaluate(float rate)
    {
        if (target != null)
        {
            target.localPosition = get_position(rate);
            // Recorded only when a target exists, so without one a transition starts from the last
            // applied value.
            mCurrentValue = rate;
        }
    }

    public Vector3 get_position(float rate)
    {
        // Example: with corners (0,0,0) and (100,50,0) and the linear curve, a rate of 0.5 gives
        // (50, 25, 0).
        float valueX = Mathf.Clamp01(rate);
        float valueY = pathCurve.Evaluate(valueX);
        var deltaPos = endCorner - startCorner;

        float x = deltaPos.x * valueX;
        float y = deltaPos.y * valueY;

        return new Vector3(x, y, deltaPos.z) + startCorner;
    }


    Vector3 getWorldPositon(float rate)
    {
        var posX = get_position(rate);
        // The inverse of worldToLocalMatrix maps the path point through this component's
        // transform.
        return transform.worldToLocalMatrix.inverse.MultiplyPoint(posX);
    }

    void OnDrawGizmos()
    {

        int precision = 200;
        var first = getWorldPositon(0);
        Gizmos.color = lineColor;
        // Joins 200 samples, from rate 0 up to 0.995, with line segments.
        for (int i = 1; i < precision; i++)
        {
            var delta = (float)i / precision;
            var value = getWorldPositon(delta);
            Gizmos.DrawLine(first, value);

            first = value;
        }

    }

    /// <summary>
    /// 刷新事件
    /// </summary>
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

    /// <summary>
    /// 刷新函数类型
    /// </summary>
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
