using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part for the tests: a fresh run, frames for a span of game time, and scene objects.</summary>
static class Game
{
    public static void Start(string level = "", RuntimePlatform platform = RuntimePlatform.WindowsEditor)
    {
        PlayerPrefs.DeleteAll();
        Constants.gamepause = Constants.gameover = Constants.gamecomplete = Constants.settingPressed = Constants.firing = Constants.anim = false;
        Host.Levels = new[] { "MainMenu", "GunSelection", "LevelSelection", "ObjectiveScene", "Scene1", "Scene2", "Scene3",
            "Scene4", "Scene5", "Scene6", "Scene7", "Scene8", "Scene9", "Scene10" };
        Host.Reset(level, platform);
    }

    public static void Run(float seconds, float dt = 0.02f)
    {
        for (int i = 0; i < Mathf.Floor(seconds / dt + 0.5f); i++) Host.Frame(dt);
    }

    public static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    /// <summary>A left click at the screen's centre, with the camera turned to the target.</summary>
    public static void Click(Camera camera, GameObject target)
    {
        Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f);
        camera.transform.LookAt(target.transform);
        Host.Mouse(centre, true);
        Host.Frame(0.02f);
        Host.Mouse(centre, false);
        Host.Frame(0.02f);
    }
}
