/*
 * Scrolls texScreen across CScreenMasker's shared screen quad by moving the material's texture
 * offset from `from` to `to` along uvCure of the effect's progress. It leaves the quad's enabled
 * state to others. Ending removes the texture and leaves the last offset on the material.
 */
using UnityEngine;

public class Efx_ScreenUVOffset : BaseEffect
{
    public Texture2D texScreen;

    public Vector2 from;

    public Vector2 to;

    public AnimationCurve uvCure = AnimationCurve.Linear(0,0,1,1);

    public Vector2 m_offset = Vector2.zero;

    private float m_fCureFactor;

    private Material m_matScreen;

    protected override void onEffectPlay()
    {
        m_matScreen = CScreenMasker.getInstance().getEfxScreen().material;
        
        m_fCureFactor = 0;

        m_offset = from;

        if (m_matScreen != null)
        {   
            m_matScreen.mainTexture = texScreen;
        }
    }

    protected override void onEffectEnd()
    {
        if (m_matScreen != null)
        {   
            m_matScreen.mainTexture = null;
            m_matScreen = null;
        }
    }

    

    protected override void onUpdate()
    {
        if (m_matScreen != null)
        {
            m_fCureFactor = uvCure.Evaluate(DurationRate);

            m_offset = (1 - m_fCureFactor) * from + m_fCureFactor * to;
            
            m_matScreen.mainTextureOffset = m_offset;
        }


    }
}
