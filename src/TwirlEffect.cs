/*
 * A full-screen distortion that renders each frame through ImageEffects.RenderDistortion with the
 * base material and the public angle, center and radius, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode, AddComponentMenu("Image Effects/Displacement/Twirl")]
public class TwirlEffect : ImageEffectBase
{
    public float angle = 50f;
    public Vector2 center = new Vector2(0.5f, 0.5f);
    public Vector2 radius = new Vector2(0.3f, 0.3f);

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        ImageEffects.RenderDistortion(base.material, source, destination, this.angle, this.center, this.radius);
    }
}
