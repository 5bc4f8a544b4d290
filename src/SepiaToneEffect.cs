/*
 * A full-screen image effect that copies each rendered frame to the output through the base
 * class's material, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode, AddComponentMenu("Image Effects/Color Adjustments/Sepia Tone")]
public class SepiaToneEffect : ImageEffectBase
{
    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, base.material);
    }
}
