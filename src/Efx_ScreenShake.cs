/*
 * Shakes the camera vertically through TCameraController's position offset. Each time shakeRate
 * seconds pass, the sign flips and the size shrinks by attenuation. Ending zeroes the offset.
 */
using UnityEngine;

public class Efx_ScreenShake : BaseEffect
{
    public float shakeRange = 0.2f;
    public float shakeRate = 0.02f;
    public float attenuation = 0.02f;
    
    private float buf_timeShakeRate = 0;
    private float buf_shakeRange;

    private Vector3 buf_vectorShake = Vector3.zero;

    public override void play()
    {
        base.play();
        buf_shakeRange = shakeRange;
    }

    protected override void onEffectEnd()
    {
        TCameraController.getInstance().posOffset = Vector3.zero;
        buf_timeShakeRate = 0;
    }

    protected override void onUpdate()
    {
        buf_timeShakeRate += m_timedelta;
        if (buf_timeShakeRate > shakeRate)
        {
            // With range 0.2 and attenuation 0.02, successive ticks give 0.18, -0.16, 0.14 and so
            // on, until the clamp holds it at 0.
            buf_shakeRange -= attenuation;

            buf_shakeRange = Mathf.Clamp(buf_shakeRange, 0, shakeRange);

            m_padd = -m_padd;
            buf_vectorShake.y = m_padd * buf_shakeRange;
            TCameraController.getInstance().posOffset.y = buf_vectorShake.y;
            buf_timeShakeRate = 0;
        }
    }

    private float m_padd = -1;
}
