// A small working replacement for the image effects helper of the standard assets: the distortion pass.
using UnityEngine;

public static class ImageEffects
{
    /// <summary>Hands angle, center and radius to the material and blits the frame through it.</summary>
    public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
    {
        material.SetFloat("_Angle", angle);
        material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
        Graphics.Blit(source, destination, material);
    }
}
