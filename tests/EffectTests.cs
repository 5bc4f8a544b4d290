/*
 * Checks that sepia, twirl and vortex effects stacked on one camera each pass a frame on through a
 * material of their own. A FrameSpy is added after each effect, records the texture it receives
 * and blits it onward. After one frame the test compares the recorded frames' names, shader and
 * material settings.
 */
using UnityEngine;
using Xunit;

public class EffectTests
{
    class FrameSpy : MonoBehaviour
    {
        public RenderTexture seen;

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            // Keeps the frame so the test can read its name and material after Host.Frame returns.
            seen = source;
            Graphics.Blit(source, destination, source.material);
        }
    }

    [Fact]
    public void SepiaTwirlAndVortexPassEachFrameThroughTheirMaterials()
    {
        Game.Start("Scene1");
        GameObject view = Game.Make("Main Camera");
        view.AddComponent<Camera>();
        Shader shader = new Shader();
        view.AddComponent<SepiaToneEffect>().shader = shader;
        // Each spy is added right after its effect, so it records the frame that effect has just
        // handled.
        FrameSpy sepia = view.AddComponent<FrameSpy>();
        view.AddComponent<TwirlEffect>().shader = shader;
        FrameSpy twirl = view.AddComponent<FrameSpy>();
        view.AddComponent<VortexEffect>().shader = shader;
        FrameSpy vortex = view.AddComponent<FrameSpy>();
        Host.Frame(0.02f);
        Assert.StartsWith("Main Camera frame", vortex.seen.name);
        Assert.True(sepia.seen.name == vortex.seen.name && twirl.seen.name == vortex.seen.name);
        Assert.Same(shader, sepia.seen.material.shader);
        Assert.Equal(50f, twirl.seen.material.GetFloat("_Angle"));
        Assert.Equal(new Vector4(0.5f, 0.5f, 0.3f, 0.3f), twirl.seen.material.GetVector("_CenterRadius"));
        Assert.Equal(new Vector4(0.5f, 0.5f, 0.4f, 0.4f), vortex.seen.material.GetVector("_CenterRadius"));
        // Distinct materials show that each effect keeps its own rather than sharing one.
        Assert.NotSame(sepia.seen.material, twirl.seen.material);
        Assert.NotSame(twirl.seen.material, vortex.seen.material);
    }
}
