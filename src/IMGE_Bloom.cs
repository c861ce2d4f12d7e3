/*
 * Applies a bloom image effect on this camera and can tween its intensity over time. tween turns
 * the effect on and starts the animation. Update advances it each frame and fires the callback
 * once at the end. OnRenderImage runs the shader passes through temporary buffers, a quarter of
 * the screen size taken in Awake by default. The effect stays active after a tween ends.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class IMGE_Bloom : IMGE_Base
{

    public float intensity_bloom = 0.25f;

    public float Intensity
    {
        get
        {
            return intensity_bloom;
        }
        set
        {
            intensity_bloom = value;
        }
    }

    private bool m_isPlay = false;
    private float sourceValue;
    private float targetValue;
    private float duration = 0.5f;
    private float current_time = 0f;
    private EVENT_ELEMENT callback;
    private int m_showMode;

    void Awake()
    {
        // shaderName must be set before any setActive(true), which turns the effect off while the
        // name is empty.
        shaderName = "Hidden/Bloom";

        sourceValue = intensity_bloom;
        targetValue = intensity_bloom;
        setActive(false);
        setRenderTextureSize(size_tmpRenderTexture);
    }

    public void tween(float fFrom, float fTo, float fDuration)
    {
        tween(fFrom, fTo, fDuration, 0, null);
    }

    public void tween(float fFrom, float fTo, float fDuration, int tMode, EVENT_ELEMENT cb = null)
    {
        setActive(true);

        sourceValue = fFrom;
        targetValue = fTo;
        intensity_bloom = fFrom;
        duration = fDuration;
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
            float current_ratio = current_time / duration;
            if (m_showMode == 1)
            {
                // Mode 1 goes up and back: sin(pi * ratio) is 0 at ratio 0, 1 at 0.5 and 0 again
                // at 1, so the intensity returns to sourceValue. Mathf.Lerp clamps its t, so a
                // last-frame ratio past 1 still gives sourceValue.
                intensity_bloom = Mathf.Lerp(sourceValue, targetValue, Mathf.Sin(Mathf.PI * current_ratio));
            }
            else
            {
                intensity_bloom = Mathf.Lerp(sourceValue, targetValue, current_ratio);
            }

            if (current_ratio >= 1f)
            {
                if (callback != null)
                    callback(null);

                callback = null;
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

        RenderTexture buffer = RenderTexture.GetTemporary(renderTexture_width, renderTexture_height, 0, rtFormat);
        RenderTexture buffer2 = RenderTexture.GetTemporary(renderTexture_width, renderTexture_height, 0, rtFormat);

        // The shader receives one minus the intensity; the default 0.25 sends 0.75.
        m_Material.SetFloat("_Parameter", 1.0f - intensity_bloom);

        // Passes 1, 2 and 3 run in turn between the two buffers and leave the result in buffer.
        // Pass 0 then reads that result as _Bloom while drawing source to destination.
        Graphics.Blit(source, buffer, m_Material, 1);
        Graphics.Blit(buffer, buffer2, m_Material, 2);
        Graphics.Blit(buffer2, buffer, m_Material, 3);

        m_Material.SetTexture("_Bloom", buffer);
        Graphics.Blit(source, destination, m_Material, 0);

        RenderTexture.ReleaseTemporary(buffer);
        RenderTexture.ReleaseTemporary(buffer2);
    }
}
