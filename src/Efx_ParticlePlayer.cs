/*
 * Treats every particle system under this object as one effect. Awake collects them, unless
 * already set, and records each system's start size. play runs the base logic with emission
 * switched off. onEffectPlay turns emission on and starts each system. resize scales from the
 * recorded sizes, so repeated calls don't compound.
 */
using UnityEngine;

public class Efx_ParticlePlayer : BaseEffect
{
    /// 组件
    public ParticleSystem[] m_particleArray;

    /// m_particleArray得源平均大小
    private float[] m_sourceSize;

    /// <summary>
    /// 播放
    /// </summary>
    public override void play() 
    {
        base.play();

        if (this.m_particleArray != null)
        {
            for (int i = 0; i < this.m_particleArray.Length; i++)
            {
                if (this.m_particleArray[i] != null)
                {
                    // Emission stays off until onEffectPlay turns it back on.
                    this.m_particleArray[i].enableEmission = false;
                }
            }
        }
    }

    protected override void onEffectPlay()
    {
        if (this.m_particleArray != null) 
        {
            for (int i = 0; i < this.m_particleArray.Length; i++)
            { 
                if(this.m_particleArray[i] != null)
                {
                    this.m_particleArray[i].enableEmission = true;
                    this.m_particleArray[i].Play();
                }
            }
        }
    }

    protected override void onDestroy()
    {
        if (this.m_particleArray != null) 
        {
            for (int i = 0; i < this.m_particleArray.Length; i++)
            {
                if (this.m_particleArray[i] != null) 
                {
                    // Only the references are cleared; the array keeps its length.
                    this.m_particleArray[i] = null;
                }
            }
        }  
    }

    /// <summary>
    /// 改变大小
    /// </summary>
    /// <param name="size"></param>
    public override void resize(float size) 
    {
        if (this.m_particleArray != null)
        {
            for (int i = 0; i < this.m_particleArray.Length; i++)
            {
                if (this.m_particleArray[i] != null && this.m_sourceSize != null)
                {                                      
                    // Scales from the recorded size: size 2 on a source of 0.5 gives 1, and
                    // calling resize(2) again still gives 1.
                    m_particleArray[i].startSize = size * this.m_sourceSize[i];
                }
            }
        }    
    }

    protected override void onInit() 
    {
        this.m_particleArray = this.gameObject.GetComponentsInChildren<ParticleSystem>(true);
    }

    void OnEnable()
    {
        // With a delay pending and the effect not yet started, the object deactivates itself on
        // enable.
        if (this.delay > 0f && !this.m_bIsStart)
        {
            this.gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        if (this.m_particleArray == null || this.m_particleArray.Length == 0) 
        {
            this.onInit();
        }

        // Entries for null systems stay 0.
        this.m_sourceSize = new float[this.m_particleArray.Length];

        for (int i = 0; i < this.m_particleArray.Length; i++)
        {
            if (this.m_particleArray[i] != null) 
            {
                this.m_sourceSize[i] = this.m_particleArray[i].startSize;
            }
        }
    }
}
