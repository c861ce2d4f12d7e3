/*
 * Blends a named color property on this object's renderer materials from one color to another
 * along colorCure, sampled at the base class's DurationRate. onEffectPlay resets the blend,
 * onUpdate writes the blended color each frame, and onEffectEnd writes to. When no renderers were
 * assigned, onInit supplies them, leaving out particle renderers.
 */
using UnityEngine;

public class Efx_RenderColor : BaseEffect
{
    public string ColorName = "_Color";
    public Color from = Color.white;
    public Color to = Color.white;

    public AnimationCurve colorCure = AnimationCurve.Linear(0.0f, 0.0f, 1.0f, 1.0f);

    public Renderer[] m_render;

    Color m_Color = Color.white;
    float m_fCureFactor;

    protected override void onEffectPlay()
    {
        m_fCureFactor = 0.0f;
        m_Color = from;
    }

    protected override void onEffectEnd()
    {
        for (int i = 0; i < m_render.Length; ++i)
        {
            for (int j = 0; j < m_render[i].materials.Length; ++j)
            {
                m_render[i].materials[j].SetColor(ColorName, to);
            }
        }
    }

    protected override void onUpdate()
    {
        if (m_render != null)
        {
            m_fCureFactor = colorCure.Evaluate(DurationRate);
            // All four channels are blended and replace the material's color, alpha included; from
            // white, to black and a factor of 0.5 give (0.5, 0.5, 0.5, 1).
            m_Color = (1.0f - m_fCureFactor) * from + m_fCureFactor * to;
            for (int i = 0; i < m_render.Length; ++i)
            {
                for (int j = 0; j < m_render[i].materials.Length; ++j)
                {
                    m_render[i].materials[j].SetColor(ColorName, m_Color);
                }
            }
        }
    }

    protected override void onInit()
    {
        Renderer[] renders = gameObject.GetComponentsInChildren<Renderer>(true);
        if (renders != null && renders.Length > 0)
        {
            System.Collections.Generic.List<Renderer> ar = new System.Collections.Generic.List<Renderer>();
            for (int i = 0; i < renders.Length; ++i)
            {
                if (renders[i].GetType() != typeof(ParticleSystemRenderer))
                {
                    ar.Add(renders[i]);
                }
            }

            m_render = ar.ToArray();
        }
    }

    void Start()
    {
        // Renderers set in the inspector are kept; the hierarchy search runs only when the list is
        // null or empty.
        if (m_render == null || m_render.Length == 0)
        {
            onInit();
        }
    }
}
