/*
 * Restarts an Animation found on this object or, failing that, in its children each time the
 * effect plays.
 */
using UnityEngine;

public class Efx_Animation : BaseEffect
{
    private Animation m_animation;

    protected override void onEffectPlay()
    {
        if (this.m_animation != null)
        {
            // Stopping first makes Play restart from the beginning instead of continuing.
            this.m_animation.Stop();
            this.m_animation.Play();
        }                
    }

    void Start() 
    {
        if (this.m_animation == null) 
        {
            if ((this.m_animation = this.gameObject.GetComponent<Animation>()) == null) 
            {
                this.m_animation = this.gameObject.GetComponentInChildren<Animation>();
            }
        }
    }
}
