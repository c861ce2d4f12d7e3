/*
 * Drives the global Time.timeScale as scaleCure at the base class's DurationRate times
 * CTimeScale's getScaleValue, and puts back the plain getScaleValue when stopped.
 */
using UnityEngine;

public class Efx_TimeScale : BaseEffect
{
    public AnimationCurve scaleCure = AnimationCurve.Linear(0f, 1f, 1f, 1f);
    Transform m_transform;
    Vector3 m_tScale = Vector3.zero;

    void Start()
    {
        m_transform = gameObject.transform;
    }

    public override void stop()
    {
        Time.timeScale = CTimeScale.getInstance().getScaleValue();
        base.stop();
    }

    protected override void onUpdate()
    {
        // The default curve is flat at 1, so until it is edited the time scale just follows
        // getScaleValue.
        Time.timeScale = scaleCure.Evaluate(DurationRate) * CTimeScale.getInstance().getScaleValue();
    }
}
