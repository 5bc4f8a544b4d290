// A small working replacement for the image effects base of the standard assets: a script with a shader and its material.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;
    Material effectMaterial;

    protected Material material
    {
        get
        {
            if (effectMaterial == null) effectMaterial = new Material(shader);
            return effectMaterial;
        }
    }
}
