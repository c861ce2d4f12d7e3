/*
 * Runs each frame through the ViewReversal shader while active, and otherwise copies it unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class IMGE_ViewReversal : IMGE_Base
{

    public bool IsActive
    {
        get
        {
            return m_isActive;
        }
        set
        {
            // This setter skips setActive's support checks, so the material is created lazily in
            // OnRenderImage instead.
            m_isActive = value;
        }
    }

    void Awake()
    {

        shaderName = "Hidden/ViewReversal";
        setActive(false);

        // A divisor of 1 makes the stored render texture size equal to the full screen.
        m_size_tmpRenderTexture = 1;
        setRenderTextureSize(size_tmpRenderTexture);

    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (m_isActive == false)
        {
            Graphics.Blit(source, destination);
            return;
        }

        if (m_Material == null)
        {
            initMaterial();
        }



        Graphics.Blit(source, destination, m_Material);
    }
}
