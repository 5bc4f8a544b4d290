// Stands in for the Unity engine: time, input, screen, application, preferences, resources, logging and assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android }
    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int fingerId { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static bool down, held, up;
        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// Only button 0 is modelled here, so any other button gives false, whereas Unity also
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        internal static void EndFrame()
        {
            keys.Clear();
            touches.Clear();
            down = up = false;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get; internal set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) { Host.nextLevel = name; }
        public static void LoadLevel(int index) { Host.nextLevel = Host.Levels[index]; }
    }

    /// <summary>Kept in memory; a null key is one key.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string Key(string key) { return key ?? string.Empty; }
        public static bool HasKey(string key) { return values.ContainsKey(Key(key)); }
        public static int GetInt(string key) { object v; return values.TryGetValue(Key(key), out v) && v is int ? (int)v : 0; }
        public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(Key(key), out v) && v is float ? (float)v : defaultValue; }
        public static void SetInt(string key, int value) { values[Key(key)] = value; }
        public static void SetFloat(string key, float value) { values[Key(key)] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Resources
    {
        public static Object Load(string path) { Object asset; return Host.resources.TryGetValue(path, out asset) ? asset : null; }
        public static Object Load(string path, Type type) { Object asset = Load(path); return type.IsInstanceOfType(asset) ? asset : null; }
    }

    /// <summary>Logs to standard output; there is no screen to draw on.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
    }

    /// <summary>There is no device to vibrate.</summary>
    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class ExecuteInEditMode : Attribute { }

    public class AnimationClip : Object { }
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Shader : Object { }

    /// <summary>Keeps the clip that plays; no bone moves.</summary>
    public class Animation : Behaviour
    {
        string playing;
        /// <summary>
        /// Always returns true and accepts any name, unlike Unity, where Play returns false when
        /// there is no clip to play.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public void Stop() { playing = null; }
        public bool IsPlaying(string name) { return playing == name; }
    }

    /// <summary>Keeps whether it is playing; nothing sounds.</summary>
    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Stays true after Play until Stop is called, whereas in Unity it turns false once the
        /// clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices, normals;
        public Vector2[] uv;
        public int[] triangles;
        /// <summary>
        /// Fixed at 1 here, and GetTriangles ignores its argument and returns the whole array,
        /// while Unity keeps one index list per submesh.
        /// </summary>
        public int subMeshCount { get { return 1; } }
        public int[] GetTriangles(int submesh) { return triangles; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[1];
        /// <summary>
        /// Returns the first material itself, while Unity's getter gives this renderer its own
        /// copy.
        /// </summary>
        public Material material { get { return materials[0]; } set { materials = new Material[] { value }; } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
}
