// Stands in for the Unity engine: the UI and scene management namespaces.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
}
