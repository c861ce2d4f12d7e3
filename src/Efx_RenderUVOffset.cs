/*
 * Scrolls the main texture offset of every material on this object's renderers from from to to
 * along uvCure, sampled at the base class's DurationRate.
 */
using UnityEngine;

public class Efx_RenderUVOffset : BaseEffect
{
    public AnimationCurve uvCure = AnimationCurve.Linear(0.0f, 0.0f, 1f, 1f);
    public Vector2 from;
    public Vector2 to;

    float m_fCureFactor;

    public Renderer[] m_render;

    public Vector2 m_offset = Vector2.zero;

    protected override void onEffectPlay()
    {
        m_fCureFactor = 0.0f;
        m_offset = from;
    }

    protected override void onUpdate()
    {
        if (m_render != null)
        {
            m_fCureFactor = uvCure.Evaluate(DurationRate);
            // A factor of 0.5 with from (0, 0) and to (1, 0) gives an offset of (0.5, 0).
            m_offset = (1.0f - m_fCureFactor) * from + m_fCureFactor * to;
            for (int i = 0; i < m_render.Length; ++i)
            {
                for (int j = 0; j < m_render[i].materials.Length; ++j)
                {
                    m_render[i].materials[j].mainTextureOffset = m_offset;
                }
            }
        }
    }

    protected override void onInit()
    {
        // Unlike the other renderer effects, particle renderers are not filtered out here.
        m_render = gameObject.GetComponentsInChildren<Renderer>(true);
    }

    void Start()
    {
        if (m_render == null || m_render.Length == 0)
        {
            onInit();
        }
    }
}
