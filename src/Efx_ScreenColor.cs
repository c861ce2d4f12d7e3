/*
 * Tints the shared screen quad from CScreenMasker. Playing turns the quad on, puts texScreen on
 * its material and saves the current colour. Each update blends from `from` to `to` by colorCure
 * of the effect's progress, and ending restores the saved colour, removes the texture and turns
 * the quad off.
 */
using UnityEngine;

//只针对对应的shader通用 UGUI混合色shader 暂时没有
public class Efx_ScreenColor : BaseEffect
{
    public Texture2D texScreen;

    public Color from = Color.white;

    public Color to = Color.white;

    public string nameColor = "_Color";

    public AnimationCurve colorCure = AnimationCurve.Linear(0,0,1,1);

    private float m_fCureFactor;

    private Color m_Color = Color.white;

    private Material m_matScreen;

    private Color m_sourceColor = Color.white;
    
    protected override void onEffectPlay()
    {
        CScreenMasker.getInstance().setEfxScreenActive(true);
    
        m_matScreen = CScreenMasker.getInstance().getEfxScreen().material;

        m_fCureFactor = 0;

        m_Color = from;

        if (m_matScreen != null)
        {   
            m_matScreen.mainTexture = texScreen;

            // Saved so that onEffectEnd can put back whatever colour the view mask or an earlier
            // effect left.
            m_sourceColor = m_matScreen.GetColor(nameColor);
        }
    }
    protected override void onEffectEnd()
    {
        if (m_matScreen != null)
        {   m_matScreen.SetColor(nameColor, m_sourceColor);
            m_matScreen.mainTexture = null;
            m_matScreen = null;
        }

        CScreenMasker.getInstance().setEfxScreenActive(false);
        
    }
	#region public methods------------------------------>
	
	public override void stop()
	{
		base.stop();
        // Calls the end step directly, so stopping restores the material too.
        onEffectEnd();
	}

	#endregion
	
	#region fragments----------------------------------->
	protected override void onUpdate()
	{
		
        if (m_matScreen != null)
        {
            m_fCureFactor = colorCure.Evaluate(DurationRate);

            // A curve value of 0 gives `from` and 1 gives `to`. For example, 0.25 gives 0.75*from +
            // 0.25*to.
            m_Color = (1 - m_fCureFactor) * from + m_fCureFactor * to;

            m_matScreen.SetColor(nameColor,m_Color);
        }
		
	}
	#endregion
}
