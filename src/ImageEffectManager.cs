/*
 * Keeps image effects on the main camera. getInstance finds or adds this component on Camera.main
 * and caches it. Awake adds bloom, vortex, radial blur and view reversal components to the main
 * camera and switches each off with setActive(false). blur is not created here.
 */
using UnityEngine;

/**
 * This script controls the images effects of game
 */

[RequireComponent(typeof(Camera))]
public class ImageEffectManager : MonoBehaviour 
{
	public IMGE_Bloom bloom;        // 光晕
	
	public IMGE_Vortex vortex;      // 旋涡
	
	public IMGE_Blur blur;          // 模糊   

	public IMGE_RadialBlur radialBlur;      // 径向模糊

    public IMGE_ViewReversal viewReveral;      // 视角逆向

    private static ImageEffectManager g_instance;
	
	public static ImageEffectManager getInstance()
	{
		if (g_instance == null)
		{
			// The component is looked up once and cached in the static.
			g_instance = Camera.main.gameObject.GetComponent<ImageEffectManager>();
			if (g_instance == null)
			{
				g_instance = Camera.main.gameObject.AddComponent<ImageEffectManager>();
			}
		}
		
		return g_instance;
	}
	
	void Awake()
	{
        GameObject mainCam = Camera.main.gameObject;

        // Effects go on Camera.main's object, not on this object's own camera, and start inactive.
        this.bloom			        = mainCam.AddComponent<IMGE_Bloom>();
        this.bloom.setActive(false);

        this.vortex			        = mainCam.AddComponent<IMGE_Vortex>();
        this.vortex.setActive(false);
		
        this.radialBlur             = mainCam.AddComponent<IMGE_RadialBlur>();
        this.radialBlur.setActive(false);

        this.viewReveral            = mainCam.AddComponent<IMGE_ViewReversal>();
        this.viewReveral.setActive(false);
	}
}
