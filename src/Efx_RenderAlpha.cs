/*
 * Fades the alpha of a named color property on the materials of this object's renderers, child
 * renderers included. onEffectPlay resets the curve factor. onUpdate samples alphaCure at the base
 * class's DurationRate and blends from toward to. onEffectEnd writes the to alpha outright. onInit
 * fills the renderer list from the hierarchy, skipping particle renderers, unless a list was
 * already assigned.
 */
using UnityEngine;

public class Efx_RenderAlpha : BaseEffect
{
    public string ColorName = "_Color";

    [Range(0f, 1f)]
    public float from = 1.0f;

    [Range(0f, 1f)]
    public float to = 1.0f;

    public AnimationCurve alphaCure = AnimationCurve.Linear(0.0f, 0.0f, 1f, 1f);

    public Renderer[] m_render;

    Color m_Color = Color.white;
    float m_fCureFactor;

    protected override void onEffectPlay()
    {
        m_fCureFactor = 0f;
    }

    protected override void onEffectEnd()
    {
        for (int i = 0; i < m_render.Length; ++i)
        {
            for (int j = 0; j < m_render[i].materials.Length; ++j)
            {
                m_Color = m_render[i].materials[j].GetColor(ColorName);
                m_Color.a = to;
                m_render[i].materials[j].SetColor(ColorName, m_Color);
            }
        }
    }

    protected override void onUpdate()
    {
        if (m_render != null)
        {
            // The curve output is not clamped: from 1, to 0 and a factor of 0.25 give alpha 0.75,
            // while a factor of 1.2 gives -0.2.
            m_fCureFactor = alphaCure.Evaluate(DurationRate);
            for (int i = 0; i < m_render.Length; ++i)
            {
                for (int j = 0; j < m_render[i].materials.Length; ++j)
                {
                    // Reading the color back first keeps its red, green and blue; only alpha is
                    // replaced.
                    m_Color = m_render[i].materials[j].GetColor(ColorName);
                    m_Color.a = from * (1f - m_fCureFactor) + to * m_fCureFactor;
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
        if (m_render == null || m_render.Length == 0)
        {
            onInit();
        }
    }
}
