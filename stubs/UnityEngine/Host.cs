// Stands in for the Unity player around the scripts: the frame loop, messages, scene loads and what the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The build list of scene names, by build index.</summary>
        public static string[] Levels = new string[0];
        internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static string nextLevel;
        internal static int frame;

        /// <summary>Empties the scene, time and input, and opens the named level on the given platform.</summary>
        public static void Reset(string level = "", RuntimePlatform platform = RuntimePlatform.WindowsEditor)
        {
            foreach (GameObject go in GameObject.scene.ToArray()) go.Remove();
            doomed.Clear();
            resources.Clear();
            Input.EndFrame();
            Input.held = false;
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            ScreenSize(800, 480);
            Application.platform = platform;
            Open(level);
        }

        static void Open(string level)
        {
            Application.loadedLevelName = level;
            Application.loadedLevel = System.Array.IndexOf(Levels, level);
            nextLevel = null;
        }

        public static void ScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>Puts an asset under a Resources path; a game object there leaves the scene, as a prefab.</summary>
        public static void Resource(string path, Object asset)
        {
            if (asset is GameObject) GameObject.scene.Remove((GameObject)asset);
            resources[path] = asset;
        }

        public static void Key(KeyCode key) { Input.keys.Add(key); }

        /// <summary>The mouse at a screen point with the left button held or not; a press or release lasts one frame.</summary>
        public static void Mouse(Vector3 position, bool button)
        {
            Input.mousePosition = position;
            Input.down = button && !Input.held;
            Input.up = !button && Input.held;
            Input.held = button;
        }

        public static void Touch(Touch touch) { Input.touches.Add(touch); }

        /// <summary>Sends a message such as OnApplicationPause to every active script.</summary>
        public static void Send(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>()) b.Call(message, args);
        }

        /// <summary>One frame: engine work, Awake, Start, Update, invokes and coroutines, LateUpdate, cameras, then destroys and a level load.</summary>
        public static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Component c in Live<Component>()) c.Step(Time.deltaTime);
            List<MonoBehaviour> scripts = Live<MonoBehaviour>();
            foreach (MonoBehaviour b in scripts)
                if (Running(b) && !b.awoken)
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
            foreach (MonoBehaviour b in scripts)
                if (Running(b) && !b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
            foreach (MonoBehaviour b in scripts)
                if (Running(b) && b.started) b.Call("Update");
            foreach (MonoBehaviour b in Live<MonoBehaviour>()) b.Tick();
            foreach (MonoBehaviour b in scripts)
                if (Running(b) && b.started) b.Call("LateUpdate");
            foreach (Camera cam in Live<Camera>())
                if (cam.enabled) cam.Render(frame);
            foreach (KeyValuePair<Object, float> d in doomed.ToArray())
            {
                if (d.Value > Time.time) continue;
                doomed.Remove(d);
                Component c = d.Key as Component;
                if (d.Key is GameObject) ((GameObject)d.Key).Remove();
                else if (c != null && c.gameObject.components.Remove(c)) c.destroyed = true;
            }
            if (nextLevel != null)
            {
                foreach (GameObject go in GameObject.scene.ToArray()) go.Remove();
                doomed.Clear();
                Open(nextLevel);
            }
            Input.EndFrame();
        }

        static bool Running(Behaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

        internal static List<T> Live<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.scene.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is T) found.Add((T)c);
            return found;
        }
    }
}
