/*
 * Two static material helpers. resetShader walks every Renderer under a GameObject and gives each
 * shared material the shader that Shader.Find returns for its current shader's name. setShaderLOD
 * caps the maximum LOD of one shader found by name and does nothing if none is found.
 */
using UnityEngine;

/// <summary>
/// 处理材质相关的操作
/// </summary>
public class RenderTools {

    /// <summary>
    /// 刷新shader,逻辑上只对根节点
    /// </summary>
    public static void resetShader(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        // GetComponentsInChildren includes the root and skips inactive children, so renderers
        // under inactive objects keep their shaders.
        Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
        if (renderers == null)
        {
            return;
        }
        for (int i = 0; i < renderers.Length; i++)
        {
            // sharedMaterials are the material assets themselves, so the change reaches every
            // renderer using them, not only this hierarchy.
            Material[] materials = renderers[i].sharedMaterials;
            if (materials != null)
            {
                for (int j = 0; j < materials.Length; j++)
                {
                    if (materials[j] != null)
                    {
                        materials[j].shader = Shader.Find(materials[j].shader.name);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 设置Shader级别
    /// </summary>
    /// <param name="shaderName">Shader name.</param>
    /// <param name="Lod">Lod.</param>
    public static void setShaderLOD(string shaderName, int Lod)
    {
        Shader shader = Shader.Find(shaderName);
        if (shader == null)
        {
            return;
        }
        // Subshaders with a LOD above this value are skipped for this shader only;
        // Shader.globalMaximumLOD is not changed.
        shader.maximumLOD = Lod;//最大LOD    
    }

}
