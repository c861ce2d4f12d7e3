/*
 * Applies a radial blur image effect and tweens its sample strength over time. tween turns the
 * effect on and sets the start value, and Update advances the strength each frame. At the end
 * Update calls the callback once and switches the effect off, which destroys the material.
 * OnRenderImage sends the sample distance and strength to the shader.
 */
using UnityEngine;

public class IMGE_RadialBlur : IMGE_Base
{
    public float m_distSmaple = 0.5f;

    public float DistSample
    {
        get
        {
            return m_distSmaple;
        }
        set
        {
            m_distSmaple = value;
        }
    }

    public float m_sampleStrength;

    private bool m_isPlay = false;
    private float sourceValue;
    private float targetValue;
    private float duration = 0.5f;
    private float current_time = 0f;

    private EVENT_ELEMENT callback;
    private int m_showMode;

    void Awake()
    {

        shaderName = "Hidden/RadialBlur";

        sourceValue = m_distSmaple;
        targetValue = m_distSmaple;

        setActive(false);

    }

    public void tween(float fFrom, float fTo, float fDuration)
    {
        tween(fFrom, fTo, fDuration, 0, null);
    }

    /// <summary>
    /// The tween drives m_sampleStrength; m_distSmaple keeps whatever was set through DistSample.
    /// </summary>
    public void tween(float fFrom, float fTo, float fDuration, int tMode, EVENT_ELEMENT cb = null)
    {
        setActive(true);

        sourceValue = fFrom;
        targetValue = fTo;
        duration = fDuration;

        m_sampleStrength = fFrom;
        current_time = 0f;
        m_showMode = tMode;
        callback = cb;
        m_isPlay = true;
    }


    void Update()
    {
        if (m_isActive == true && m_isPlay == true)
        {
            current_time += Time.deltaTime;
            // With duration 0.5 and a 0.1 second frame, the ratio after the first frame is 0.2,
            // which in linear mode puts the strength one fifth of the way from fFrom to fTo.
            float current_ratio = current_time / duration;
            if (m_showMode == 1)
            {
                m_sampleStrength = Mathf.Lerp(sourceValue, targetValue, Mathf.Sin(Mathf.PI * current_ratio));
            }
            else
            {
                m_sampleStrength = Mathf.Lerp(sourceValue, targetValue, current_ratio);
            }

            if (current_ratio >= 1f)
            {

                if (callback != null)
                    callback(null);

                callback = null;
                // Turning the effect off here makes OnRenderImage pass frames through unchanged
                // until the next tween.
                setActive(false);
                m_isPlay = false;
            }

        }

    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (m_isActive == false)
        {
            Graphics.Blit(source, destination);
            return;
        }

        if (m_Material == null)
        {
            initMaterial();
        }

        m_Material.SetFloat("_fDistSample", m_distSmaple);
        m_Material.SetFloat("_fSampleStrength", m_sampleStrength);

        Graphics.Blit(source, destination, m_Material);
    }


}
