using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part for the first level, as the Unity player would do it: the build list, the objects
/// that Scene1 holds, then frames. All that happens is done by the game's scripts.
/// </summary>
static class Program
{
    static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        // With no parent given, the object stays at the scene root.
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    static GameObject Enemy(string name, Vector3 position, GameObject muzzle)
    {
        GameObject enemy = Make(name, null, "enemy");
        enemy.transform.position = position;
        enemy.AddComponent<BoxCollider>();
        enemy.AddComponent<Animation>();
        enemy.AddComponent<AudioSource>();
        for (int i = 0; i < 7; i++) Make(name + " part " + i, enemy.transform).transform.localPosition = new Vector3(0f, 0.3f, 0f);
        EnemyAi ai = enemy.AddComponent<EnemyAi>();
        ai.anim = new AnimationClip { name = "Idle" };
        ai.fireParticles = muzzle;
        // Child index 5 is "<name> part 5". The muzzle transform and the fire position both use
        // this one object.
        ai.muzzleTransform = enemy.transform.GetChild(5);
        ai.firePosition = ai.muzzleTransform.gameObject;
        return enemy;
    }

    static void Main()
    {
        Host.Levels = new[] { "MainMenu", "GunSelection", "LevelSelection", "ObjectiveScene", "Scene1", "Scene2", "Scene3", "Scene4",
            "Scene5", "Scene6", "Scene7", "Scene8", "Scene9", "Scene10" };
        // Must follow the Levels assignment, because opening a level looks up its build index:
        // "Scene1" sits at index 4, so Application.loadedLevel becomes 4. Reset also empties the
        // scene and resources, zeroes time and sets an 800x480 screen; it does not clear
        // PlayerPrefs.
        Host.Reset("Scene1", RuntimePlatform.Android);
        PlayerPrefs.SetInt(Constants.Player_Last_Unlock, 1);
        PlayerPrefs.SetFloat("Senstivity", 1f);

        GameObject root = Make("GameController");
        root.AddComponent<AudioSource>();
        GameController game = root.AddComponent<GameController>();
        foreach (string piece in new[] { "Blast", "Player Controls", "UI", "PauseBg", "LevelCompleteBg", "LevelFailBg" }) Make(piece);
        game.minimapCamera = Make("MiniMapCam").AddComponent<Camera>();
        game.senstivitySlider = Make("Senstivity Slider").AddComponent<Slider>();
        game.senstivityPopup = Make("Setting Popup");
        game.minimapPressedAgain = Make("MiniMap Back");
        game.HudCamera = Make("Hud Camera");
        game.joyStick = Make("JoyStick");
        game.carControls = Make("Car Controls");
        game.gamepauseSound = Make("Pause Sound").AddComponent<AudioSource>();
        game.LevelFailSound = Make("Fail Sound").AddComponent<AudioSource>();
        game.LevelCompleteSound = Make("Complete Sound").AddComponent<AudioSource>();
        Make("Intro Camera").AddComponent<CameraSmoothScript>();

        GameObject player = game.Player = Make("Player", null, "Player");
        player.AddComponent<BoxCollider>();
        player.AddComponent<AudioSource>();
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.playerCam = controller.NormalCamera = Make("Main Camera", player.transform, "MainCamera").AddComponent<Camera>();
        controller.crossAir = Make("CrossHair");
        controller.crossAir.AddComponent<Image>();
        controller.messageText = Make("Message").AddComponent<Text>();
        controller.fireButton = Make("Fire Button").AddComponent<Button>();
        // Each name must be a public field of PlayerController. Otherwise GetField returns null
        // and SetValue throws a NullReferenceException.
        foreach (string field in new[] { "zoomImage", "zoomPressed", "zoomUnpressed", "fireExplosion", "fireExplosion1", "pistol", "rifle", "sniper",
            "fireSparkPrefab", "bloodPrefab", "groundHitPrefab" })
            typeof(PlayerController).GetField(field).SetValue(controller, Make(field));
        Make("Fire Position", player.transform, "fireposition");
        Make("Rifle Model", player.transform, "gun").AddComponent<Animation>();
        Make("Cube1", player.transform);
        Make("Player Target", player.transform, "FireToPlayer");
        player.SetActive(false);

        PlayerHealth health = Make("Health").AddComponent<PlayerHealth>();
        health.healthSlider = Make("Health Slider").AddComponent<Slider>();
        health.healthSlider.value = 10f;
        health.damageImage = Make("Damage Overlay").AddComponent<Image>();
        Timer timer = Make("Timer").AddComponent<Timer>();
        timer.timer = Make("Timer Text").AddComponent<Text>();

        GameObject bullet = Make("Bullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<BulletDestroyer>();
        // Registering a game object as a resource takes it out of the scene, so the bullet gets no
        // frames and can only be reached through Resources.Load("Bullet").
        Host.Resource("Bullet", bullet);
        GameObject muzzle = Make("Muzzle Flash");
        // Both enemies are handed the same muzzle object.
        GameObject robber = Enemy("Robber 1", new Vector3(0f, 0f, 25f), muzzle);
        Enemy("Robber 2", new Vector3(8f, 0f, 45f), muzzle);

        Console.WriteLine("== Scene1: the intro plays");
        // Steps at most 100 frames of 0.1 s, which is 10 s of game time at timeScale 1, and stops
        // early once Constants.anim is true.
        for (int i = 0; i < 100 && !Constants.anim; i++) Host.Frame(0.1f);
        Console.WriteLine("== the intro ended at " + Time.time.ToString("0.0") + " s; player active: " + player.activeSelf);
        // Makes at most six shots and stops as soon as Robber 1's enemyKill is set.
        for (int shot = 0; shot < 6 && !robber.GetComponent<EnemyAi>().enemyKill; shot++)
        {
            // Aims the player camera at Robber 1 before each direct Fire call; no input is
            // simulated.
            controller.playerCam.transform.LookAt(robber.transform);
            Console.WriteLine("== the player fires at Robber 1");
            controller.Fire();
            for (int i = 0; i < 3; i++) Host.Frame(0.1f);
        }
        // Lets 2.5 s more pass, so that scheduled destroys and any follow-up scripts can run
        // before the report.
        for (int i = 0; i < 25; i++) Host.Frame(0.1f);
        Console.WriteLine("== time left " + timer.timer.text + "; kills " + Constants.enemyCounter + " / " + Constants.enemyPerLevel
            + "; health " + health.startingHealth + "; Robber 1 in the scene: " + (GameObject.Find("Robber 1") != null));
    }
}
