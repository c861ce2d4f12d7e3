/*
 * Holds a serialized array of textures and returns the first non-null one whose name matches
 * exactly, or null.
 */
using UnityEngine;

public class TexturePackage : MonoBehaviour
{
    public Texture[] lstTexture;

    public Texture getTexture(string texName)
    {
        if (lstTexture == null)
            return null;
        for (int i = 0; i < lstTexture.Length; i++)
        {
            if (lstTexture[i] != null && lstTexture[i].name == texName)
                return lstTexture[i];
        }
        return null;
    }
}
