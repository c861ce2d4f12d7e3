/*
 * Turns a SkinnedMeshRenderer's current pose into a static object. create_skinMeshObj bakes a copy
 * of the mesh and builds a material from the named shader, falling back to Diffuse when
 * Shader.Find returns null, with the source texture. It then passes both to create_meshObj, which
 * wraps them in a new GameObject with a MeshFilter and a MeshRenderer.
 */
using UnityEngine;

public class MeshBaker
{
    public static GameObject create_skinMeshObj(SkinnedMeshRenderer skinRender, string shaderName, string objName = "meshObj")
    {
        // Copying the shared mesh lets BakeMesh write the pose into a new Mesh without changing
        // the asset the skinned renderer uses.
        Mesh mesh = Mesh.Instantiate(skinRender.sharedMesh) as Mesh; //需要结果释放资料
        skinRender.BakeMesh(mesh);
        Shader shader = Shader.Find(shaderName);
        if (shader == null)
        {
            shader = Shader.Find("Diffuse");
        }
        Material mat = new Material(shader); 
        // Only the main texture is carried over; other properties of the source material are not.
        mat.mainTexture = skinRender.material.mainTexture;
        return create_meshObj(mesh, mat, objName);
    }

    public static GameObject create_meshObj(Mesh mesh, Material mat, string objName = "meshObj")
    {
        GameObject meshObj = new GameObject(objName);
        MeshFilter meshFilter = meshObj.AddComponent<MeshFilter>();
        meshFilter.mesh = mesh;
        MeshRenderer meshRender = meshObj.AddComponent<MeshRenderer>();
        meshRender.material = mat;
        return meshObj;
    }
}
