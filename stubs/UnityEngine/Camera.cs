// Stands in for the Unity engine: cameras and the renderer, which runs no shader and copies frames through materials.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get
            {
                foreach (Camera c in Host.Live<Camera>())
                    if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        /// <summary>A perspective ray from the camera through a screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f), aspect = (float)Screen.width / Screen.height;
            Vector3 local = new Vector3((2f * position.x / Screen.width - 1f) * tan * aspect, (2f * position.y / Screen.height - 1f) * tan, 1f);
            return new Ray(transform.position, transform.TransformDirection(local));
        }

        /// <summary>Hands the frame through each script's OnRenderImage on this camera, in order.</summary>
        internal void Render(int frame)
        {
            RenderTexture source = new RenderTexture { name = name + " frame " + frame };
            foreach (Component c in gameObject.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || !b.enabled) continue;
                RenderTexture destination = new RenderTexture();
                if (b.Call("OnRenderImage", source, destination) != null) source = destination;
            }
        }
    }

    public class RenderTexture : Object
    {
        /// <summary>The material the last blit into this texture went through.</summary>
        public Material material { get; internal set; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { return floats[propertyName]; }
        public void SetVector(string propertyName, Vector4 value) { vectors[propertyName] = value; }
        public Vector4 GetVector(string propertyName) { return vectors[propertyName]; }
    }

    public static class Graphics
    {
        /// <summary>Copies source into destination through the material; no shader runs.</summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
            dest.name = source.name;
            dest.material = mat;
        }
    }
}
