/*
 * A full-screen distortion that passes the base material, angle, center and radius to
 * ImageEffects.RenderDistortion each frame, also in edit mode. Its default radius is 0.4.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/Displacement/Vortex"), ExecuteInEditMode]
public class VortexEffect : ImageEffectBase
{
    public float angle = 50f;
    public Vector2 center = new Vector2(0.5f, 0.5f);
    public Vector2 radius = new Vector2(0.4f, 0.4f);

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        ImageEffects.RenderDistortion(base.material, source, destination, this.angle, this.center, this.radius);
    }
}
