/*
 * Screen image effect that twists the rendered frame around center within radius. tween sets the
 * start and end angles and turns the effect on, Update moves m_angle along over the duration, and
 * OnRenderImage passes the angle to the shader each frame. While inactive, the frame is copied
 * through unchanged.
 */
using UnityEngine;

/**
 * 旋涡效果: 以屏幕中心扭转画面, 扭转角度可以补间; 补间结束后自动关闭
 */
public class IMGE_Vortex : IMGE_Base
{
    public Vector2 center = new Vector2(0.5f, 0.5f);
    public Vector2 radius = new Vector2(0.4f, 0.4f);
    public float m_angle = 0f;      // 扭转角度 (度), 补间的对象

    private bool m_isPlay = false;
    private float sourceValue;
    private float targetValue;
    private float duration = 0.5f;
    private float current_time = 0f;
    private int m_showMode;

    void Awake()
    {
        shaderName = "Hidden/Vortex";
        // Starting inactive makes OnRenderImage a plain copy until tween is called.
        setActive(false);
    }

    public void tween(float fFrom, float fTo, float fDuration, int tMode)
    {
        setActive(true);

        sourceValue = fFrom;
        targetValue = fTo;
        duration = fDuration;

        m_angle = fFrom;
        current_time = 0f;
        m_showMode = tMode;
        m_isPlay = true;
    }

    void Update()
    {
        if (m_isActive == true && m_isPlay == true)
        {
            current_time += Time.deltaTime;
            // A duration of zero or less gives a ratio of 1, so the tween finishes on its first
            // Update.
            float current_ratio = duration > 0 ? current_time / duration : 1f;
            // Mode 1 swings out and back: sin(pi*ratio) reaches the target at half time and
            // returns to the start. For example, with duration 0.5, the angle equals the target at
            // 0.25 s. Lerp clamps, so an overshooting last frame settles on source in mode 1 and
            // on target otherwise.
            if (m_showMode == 1)
                m_angle = Mathf.Lerp(sourceValue, targetValue, Mathf.Sin(Mathf.PI * current_ratio));
            else
                m_angle = Mathf.Lerp(sourceValue, targetValue, current_ratio);

            if (current_ratio >= 1f)
            {
                // Once the effect is inactive, m_angle keeps its last value until the next tween.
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

        m_Material.SetFloat("_Angle", m_angle);
        m_Material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));

        Graphics.Blit(source, destination, m_Material);
    }
}
