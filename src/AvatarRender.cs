/*
 * Controls how an avatar model looks. setModel gathers the model's skinned mesh renderers and
 * particle systems, and every later call works on these cached arrays, so setModel must run first.
 * Callers can then change textures, shaders, colors, float properties and render queue on all
 * renderers, or on one renderer picked by its GameObject name. Particle start sizes are rescaled
 * relative to the last applied size so effects follow model scaling. release clears the caches and
 * the size baseline.
 */
using UnityEngine;

[System.Serializable]
public class AvatarRender
{
    // 特殊纹理处理
    /// <summary>
    /// Starts false; scripts read and write it under the same name, m_isMultTexture.
    /// </summary>
    public bool m_isMultTexture = false;

    public string name_model = string.Empty;
    /// <summary>
    /// Select the main texture in initTexture; the alpha texture uses the same name with _alpha
    /// appended.
    /// </summary>
    public string name_texPackage = string.Empty;
    public string name_texMap = string.Empty;

    private GameObject m_Model = null;
    private SkinnedMeshRenderer[] m_Renders = null;
    private ParticleSystem[] m_ParticleSystems = null;

    /// <summary>
    /// Size last applied to the particles, used as the divisor in reSize; starts at 1, and release
    /// sets it back to 1.
    /// </summary>
    private float m_currentSize = 1.0f;
    #region method
    public void setModel( GameObject tModel , float size )
    {
        // A null model leaves the old caches in place. Particle systems are collected only while
        // none are cached, and release clears that cache.
        m_Model = tModel;
        if ( m_Model == null )
            return;

        m_Renders = m_Model.GetComponentsInChildren<SkinnedMeshRenderer>( true );
        if ( m_ParticleSystems == null )
        {
            m_ParticleSystems = m_Model.GetComponentsInChildren<ParticleSystem>( true ); 
        }
        reSize( size );
        initTexture( );
    }

    // 外部改变
    public void reSize( float size )
    {
        // Scales each start size by size divided by the previous size, then replays the system.
        // Going from 1 to 2 turns 0.5 into 1, and going back to 1 restores 0.5. An unchanged size
        // returns early.
        if ( m_currentSize == size )
            return;

        float currSize =  m_currentSize;
        m_currentSize = size;

        if ( m_ParticleSystems != null )
        {
            float preSize = 1.0f;
            for ( int i = 0 ; i < m_ParticleSystems.Length ; i++ )
            {
                if ( m_ParticleSystems[ i ] != null )
                {
                    preSize = m_ParticleSystems[ i ].startSize;
                    m_ParticleSystems[ i ].startSize = size * ( preSize/currSize );
                    m_ParticleSystems[ i ].Play();
                }
            }
        }
    }
    public void refreshEffect()
    {
        if ( m_ParticleSystems != null )
        {
            for ( int i = 0 ; i < m_ParticleSystems.Length ; i++ )
            {
                if ( m_ParticleSystems[ i ] != null )
                {
                    m_ParticleSystems[ i ].Play();
                }
            }
        }
    }
    // load from package
    private void initTexture()
    {
        // Does work only when m_isMultTexture is set. Both textures are fetched once and applied
        // to every renderer; a missing main texture logs one warning per renderer, and a missing
        // alpha texture is skipped silently.
        if ( m_Renders == null )
            return;

        Texture mainTexture = null;
        Texture alphTexture = null;
        if ( m_isMultTexture )
        {
            mainTexture = CResourceManager.getInstance( ).getPackageTexture( name_texPackage , name_texMap );
            alphTexture = CResourceManager.getInstance( ).getPackageTexture( name_texPackage , name_texMap + "_alpha" );
        }
        for ( int i = 0 ; i < m_Renders.Length ; i++ )
        {
            if ( m_isMultTexture )
            {
                if ( mainTexture != null )
                {
                    m_Renders[ i ].material.SetTexture( "_MainTex" , mainTexture );
                }
                else
                {
                    DebugConsole.LogWarn( string.Format( "No Such Texture: {0} in pacakge: {1}" , name_texMap , name_texPackage ) , 3 );
                }
                if ( alphTexture != null )
                {
                    m_Renders[ i ].material.SetTexture( "_AlphTex" , alphTexture );
                }
            }
        }
    }
    #region active avatar effect
    public void activeAvatarEffect( bool active )
    {
        if ( m_ParticleSystems != null )
        {
            for ( int i = 0 ; i < m_ParticleSystems.Length ; i++ )
            {
                if ( m_ParticleSystems[ i ] != null )
                {
                    // Toggles emission only: the systems keep running, so particles already
                    // emitted live out their lifetime.
                    m_ParticleSystems[ i ].enableEmission = active;
                }
            }
        }
    }
    #endregion
    #region onUpdate
    public void onUpdate()
    {
    }
    #endregion

    // Avatar clear
    public void reset()
    {
        // Returns every renderer to render queue 2000; does nothing before a model is set.
        if ( m_Renders == null )
            return;

        #region reset render queue
        setRenderQueue( 2000 );
        #endregion
    }

    // find opportunity to do something;
    private SkinnedMeshRenderer getRenderPart( string partName )
    {
        // Returns the first cached renderer whose GameObject name matches exactly, or null if none
        // match.
        if ( m_Renders == null )
            return null;

        for ( int i = 0 ; i < m_Renders.Length ; i ++)
        {
            if ( m_Renders[ i ].gameObject.name == partName )
            {
                return m_Renders[ i ];
            }
        }
        return null;
    }

    #region set avatar texture
    public void setTexture( string packName , string textureName )
    {
        setTexture( packName , textureName , string.Empty );
    }
    public void setTexture( string packName , string textureName , string partName )
    {
        // An empty partName applies the change to every renderer, otherwise only to the named
        // part; a missing texture or part changes nothing. Reading Renderer.material gives each
        // renderer its own material instance, so the shared material is untouched.
        if ( m_Renders == null )
            return;

        if ( partName == string.Empty )
        {
            Texture nBuffer1 = CResourceManager.getInstance( ).getPackageTexture( packName , textureName );
            if ( nBuffer1 != null )
            {
                for ( int i = 0 ; i < m_Renders.Length ; i++ )
                {
                    m_Renders[ i ].material.SetTexture( "_MainTex" , nBuffer1 );
                }
            }
        }
        else
        {
            SkinnedMeshRenderer partRender = getRenderPart( partName );
            if ( partRender == null )
                return;

            Texture nBuffer = CResourceManager.getInstance( ).getPackageTexture( packName , textureName );
            if ( nBuffer != null )
            {
                partRender.material.SetTexture( "_MainTex" , nBuffer );
            }
        }
    }
    #endregion

    #region 显示和隐藏 角色
    public void displayAvatar( bool param )
    {
        // Switches rendering only; the GameObjects and particle systems stay active.
        if ( m_Model != null && m_Renders != null )
        {
            for ( int i = 0 ; i < m_Renders.Length ; i++ )
            {
                if ( m_Renders[ i ] != null )
                {
                    m_Renders[ i ].enabled = param;
                }
            }
        }
    }
    #endregion

    #region 设置渲染管线层
    // (2000背景层;2450地面层;2500升级版的2450;3000叠加层)
    public void setRenderQueue( int nValue )
    {
        if ( m_Model != null && m_Renders != null )
        {
            for ( int i = 0 ; i < m_Renders.Length ; i++ )
            {
                if ( m_Renders[ i ] != null && m_Renders[ i ].material != null )
                {
                    m_Renders[ i ].material.renderQueue = nValue;
                }
            }
        }
    }
    #endregion

    #region 设置 Shader
    public void setShader( string strName )
    {
        setShader( strName , string.Empty );
    }
    public void setShader( string strName , string partName )
    {
        // Shader.Find looks the shader up by name; an unknown name returns null and changes
        // nothing.
        if ( m_Renders == null )
            return;

        Shader shader = Shader.Find( strName );
        if ( shader == null )
            return;

        if ( partName == string.Empty )
        {
            if ( shader != null )
            {
                for ( int i = 0 ; i < m_Renders.Length ; i++ )
                {
                    m_Renders[ i ].material.shader = shader;
                }
            }
        }
        else
        {
            SkinnedMeshRenderer partRender = getRenderPart( partName );
            if ( partRender == null )
                return;

            partRender.material.shader = shader;
        }
    }
    public void setShaderLevel( int level)
    {
        if ( m_Renders == null )
            return;

        // maximumLOD belongs to the Shader object itself, so it affects every material that uses
        // that shader, not only this avatar's.
        for ( int i = 0 ; i < m_Renders.Length ; i++ )
        {
            m_Renders[ i ].material.shader.maximumLOD = level;
        }
    }
    #endregion

    #region 设置avatar颜色

    public void setColor( Color color )
    {
        setColor( color , "_Color" , string.Empty );
    }
    public void setColor( Color color , string sName )
    {
        setColor( color , sName , string.Empty );
    }
    public void setColor( Color color , string sName , string partName )
    {
        // sName is the shader property, "_Color" by default; the same all-or-one-part rule as
        // setTexture applies.
        if ( m_Renders == null )
            return;

        if ( partName == string.Empty )
        {
            for ( int i = 0 ; i < m_Renders.Length ; i++ )
            {
                m_Renders[ i ].material.SetColor( sName , color );
            }
        }
        else
        {
            SkinnedMeshRenderer partRender = getRenderPart( partName );
            if ( partRender == null )
                return;

            partRender.material.SetColor( sName , color );
        }
    }
    public void setValue( string strName , float value )
    {
        setValue( strName , value , string.Empty );
    }
    public void setValue( string strName , float value , string partName )
    {
        // Sets a float shader property using the same all-or-one-part rule as setColor.
        if ( m_Renders == null )
            return;

        if ( partName == string.Empty )
        {
            for ( int i = 0 ; i < m_Renders.Length ; i++ )
            {
                m_Renders[ i ].material.SetFloat( strName , value );
            }
        }
        else
        {
            SkinnedMeshRenderer partRender = getRenderPart( partName );
            if ( partRender == null )
                return;

            partRender.material.SetFloat( strName , value );
        }
    }
    #endregion

    #region 河蟹 createAvatarEntity
    public GameObject createAvatarEntity( string shaderName )
    {
        // Builds a new holder with one baked mesh object per renderer, made with the given shader,
        // at the model's position and scale, with its X rotation 90 degrees lower. It returns null
        // without a model and an empty holder without renderers; the caller owns the result.
        if ( m_Model == null )
            return null;

        GameObject goClone = new GameObject( "clone_avatarEntity" );

        if ( m_Renders == null )
            return goClone;                              //清除效果无法完全删除，改成直接返回

        System.Collections.Generic.List<Transform> listClones = new System.Collections.Generic.List<Transform>( );
        for ( int i = 0 ; i < m_Renders.Length ; i++ )
        {
            GameObject meshObj = MeshBaker.create_skinMeshObj( m_Renders[ i ] , shaderName , "meshObj" );
            listClones.Add( meshObj.transform );
        }
        for ( int i = 0 ; i < listClones.Count ; i++ )
        {
            listClones[ i ].parent = goClone.transform;
        }
        goClone.transform.position = m_Model.transform.position;
        goClone.transform.localScale = m_Model.transform.localScale;

        Vector3 angle = m_Model.transform.eulerAngles;
        goClone.transform.eulerAngles = new Vector3( angle.x - 90 , angle.y , angle.z );

        return goClone;

    }
    #endregion
    public void release()
    {
        // Drops the cached references and resets the size baseline, so the next setModel collects
        // particles again and rescales from 1.
        m_Renders = null;
        m_ParticleSystems = null;
        m_Model = null;
        m_currentSize = 1.0f;
    }
    #endregion
}
