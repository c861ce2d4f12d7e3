/*
 * Start-screen component that registers the first instance as a global and destroys its object in
 * Close. It can also fade its panel's alpha to zero over a given number of seconds and then
 * destroy the object.
 */
using UnityEngine;
using System.Collections;

public class CGameUIStartView : MonoBehaviour
{
    #region Static Field
    static CGameUIStartView g_instance = null;
    #endregion

    #region Public Field
    #endregion
	 

    #region Private Field
    UIPanel panel;
    #endregion

    #region  Getter and Setter 
    #endregion

    public static CGameUIStartView getInstance()
    {
        return g_instance;
    }

    #region MonoBehaviour Method
    // Use this for initialization
    void Awake()
    { 
        if (null == g_instance)
        {
            g_instance = this;
        }
    }
    #endregion
    #region Public Method
    public void Close() 
    {
        g_instance = null;
        DestroyImmediate(this.gameObject);
    }
    #endregion

    #region Private Method
    IEnumerator panel_alpha_falloff(float hf)
    {
        float curret = 0f;
        // Uses unscaled time, so with hf = 0.5 the alpha is 0.5 after 0.25 s even when timeScale
        // is 0.
        while (curret < hf)
        {
            curret += Time.unscaledDeltaTime;
            panel.alpha = 1f - curret / hf;
            yield return null;
        }
        DestroyImmediate(this.gameObject);
    }
    #endregion
}
