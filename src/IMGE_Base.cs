/*
 * Base for camera image effects. It builds a hidden material from the shader named in shaderName,
 * switches the effect on or off through setActive, and sizes temporary render textures as a
 * fraction of the screen. setActive(true) checks support, then creates the material through
 * initMaterial when needed; setActive(false) destroys it. Subclasses read m_Material, m_isActive,
 * rtFormat and the render texture size when rendering.
 */
using UnityEngine;

public class IMGE_Base : MonoBehaviour
{

    protected Material m_Material;

    public string shaderName = string.Empty;

    //Image Effects MATERIAL 사용 여부
    public bool m_isActive = false;

    protected int m_size_tmpRenderTexture = 4;
    protected int renderTexture_height = 256;
    protected int renderTexture_width = 256;

    protected RenderTextureFormat rtFormat = RenderTextureFormat.Default;

    public int size_tmpRenderTexture
    {
        get
        {
            return m_size_tmpRenderTexture;
        }
        set
        {
            m_size_tmpRenderTexture = value;
            setRenderTextureSize(m_size_tmpRenderTexture);
        }
    }

    public void initMaterial()
    {
        // Disable if we don't support image effects
        Shader sd = Shader.Find(shaderName);
        // Shader.Find gives null for an unknown name, so a wrong shaderName also disables the
        // effect.
        if (sd == null || !sd.isSupported)
        {
            enabled = false;
            return;
        }

        // Create new instance of shader
        m_Material = new Material(sd);
        // HideAndDontSave keeps the material out of the hierarchy and out of saved scenes, so it
        // has to be destroyed by hand, as setActive(false) does.
        m_Material.hideFlags = HideFlags.HideAndDontSave;
    }

    public void setActive(bool bol)
    {
        // Disable if we don't support image effects
        if (!CheckSupport())
        {
            enabled = false;
            m_isActive = false;
            return;
        }

        if (shaderName == string.Empty)
        {
            enabled = false;
            m_isActive = false;
            return;
        }

        if (bol == true)
        {
            // After DestroyImmediate, Unity's null check treats the material as null, so a later
            // setActive(true) builds a new one.
            if (m_Material == null)
            {
                initMaterial();
                if (m_Material == null)
                {
                    enabled = false;
                    m_isActive = false;
                    return;
                }
            }

            enabled = true;
            m_isActive = true;
        }
        else
        {
            if (m_Material)
            {
                DestroyImmediate(m_Material);
            }

            m_isActive = false;
            enabled = false;
        }
    }



    // Render Texture 사이즈 설정
    public void setRenderTextureSize(int size)
    {
        // Integer division: size 4 on a 1920 by 1080 screen gives 480 by 270; size must not be
        // zero.
        renderTexture_height = Screen.height / size;
        renderTexture_width = Screen.width / size;
    }



    protected bool CheckSupport()
    {
        // Reports no support only when image effects are unsupported while render textures are
        // supported. Otherwise rtFormat becomes RGB565 when available, or Default.
        if (!SystemInfo.supportsImageEffects && SystemInfo.supportsRenderTextures)
        {
            return false;
        }

        rtFormat = SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.RGB565) ? RenderTextureFormat.RGB565 : RenderTextureFormat.Default;

        return true;

    }
}
