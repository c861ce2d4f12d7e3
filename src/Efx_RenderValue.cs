/*
 * Animates a named float shader property on this object's renderer materials from from to to along
 * valueCure, sampled at the base class's DurationRate. When no renderers were assigned, onInit
 * supplies them, skipping particle renderers. There is no onEffectEnd here, so the last value
 * written by onUpdate stays on the materials.
 */
using UnityEngine;
using System.Collections.Generic;
public class Efx_RenderValue : BaseEffect
{
    public string valueName = "_Value";

    public float from = 1.0f;

    public float to = 1.0f;
    public AnimationCurve valueCure = AnimationCurve.Linear(0.0f, 0.0f, 1f, 1f);

    public Renderer[] m_render;

    float m_fCureFactor;

    protected override void onEffectPlay()
    {
        m_fCureFactor = 0f;
    }

    protected override void onUpdate()
    {
        if (m_render != null)
        {
            m_fCureFactor = valueCure.Evaluate(DurationRate);

            for (int i = 0; i < m_render.Length; ++i)
            {
                for (int j = 0; j < m_render[i].materials.Length; ++j)
                {
                    // The same blended float goes to every material; from 1, to 0 and a factor of
                    // 0.4 write 0.6.
                    m_render[i].materials[j].SetFloat(valueName, from * (1f - m_fCureFactor) + to * m_fCureFactor);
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
                // GetType compares exact types, so only renderers whose type is
                // ParticleSystemRenderer itself are left out.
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
