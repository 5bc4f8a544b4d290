/*
 * Builds the scene objects the tests run against. Build restarts the run through Game.Start for
 * SceneN and sets Constants.Level. It then makes a GameController and wires the objects its
 * inspector fields expect. Player builds on Build, adds a PlayerController and fills its
 * GameObject fields by reflection with bare objects named after each field. Enemy and Health make
 * a target box and a health bar that tests place or size themselves.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>A level's scene as SceneN holds it: the GameController with the HUD pieces it finds by name and its inspector fields.</summary>
static class Level
{
    public static GameController Build(int level)
    {
        Game.Start("Scene" + level);
        Constants.Level = level;
        GameObject root = Game.Make("GameController");
        root.AddComponent<AudioSource>();
        GameController game = root.AddComponent<GameController>();
        // These objects are made before any frame runs; the tests always call Host.Frame after
        // Build.
        foreach (string piece in new[] { "Blast", "Player Controls", "UI", "PauseBg", "LevelCompleteBg", "LevelFailBg" }) Game.Make(piece);
        game.minimapCamera = Game.Make("MiniMapCam").AddComponent<Camera>();
        game.senstivitySlider = Game.Make("Slider").AddComponent<Slider>();
        game.senstivityPopup = Game.Make("SettingPopup");
        game.minimapPressedAgain = Game.Make("MiniMapBack");
        game.Player = Game.Make("Player", null, "Player");
        game.HudCamera = Game.Make("Hud Camera");
        game.joyStick = Game.Make("JoyStick");
        game.carControls = Game.Make("Car Controls");
        game.gamepauseSound = Game.Make("PauseSound").AddComponent<AudioSource>();
        game.LevelFailSound = Game.Make("FailSound").AddComponent<AudioSource>();
        game.LevelCompleteSound = Game.Make("CompleteSound").AddComponent<AudioSource>();
        return game;
    }

    public static Button Button(string name)
    {
        return Game.Make(name).AddComponent<Button>();
    }

    /// <summary>The player of a level: PlayerController with its camera, crosshair, guns, zoom images, fire button and message.</summary>
    public static PlayerController Player(int level)
    {
        GameObject player = Build(level).Player;
        player.AddComponent<AudioSource>();
        PlayerController p = player.AddComponent<PlayerController>();
        // One camera serves as both playerCam and NormalCamera, so zoom tests read the field of
        // view of the camera the shots are aimed with.
        p.playerCam = p.NormalCamera = Game.Make("Main Camera", player.transform, "MainCamera").AddComponent<Camera>();
        // GetField returns null for a misspelt name, and SetValue then throws. Each name must be a
        // public field that takes a GameObject.
        foreach (string field in new[] { "crossAir", "zoomImage", "zoomPressed", "zoomUnpressed", "fireExplosion", "fireExplosion1", "pistol", "rifle", "sniper",
            "fireSparkPrefab", "bloodPrefab", "groundHitPrefab" })
            typeof(PlayerController).GetField(field).SetValue(p, Game.Make(field));
        // The crosshair needs an Image because the tests read its colour.
        p.crossAir.AddComponent<Image>();
        p.messageText = Game.Make("Message").AddComponent<Text>();
        p.fireButton = Button("FireButton");
        // The tags fireposition and gun let these children be found by tag; the reload test finds
        // the gun that way and checks its Animation.
        Game.Make("FirePosition", player.transform, "fireposition");
        Game.Make("Gun", player.transform, "gun").AddComponent<Animation>();
        return p;
    }

    /// <summary>An enemy as the levels hold it: a tagged box with seven parts, kinematic body, animation and a soldier script, here switched off.</summary>
    public static GameObject Enemy(string tag, Vector3 position)
    {
        GameObject enemy = Game.Make("Enemy", null, tag);
        enemy.transform.position = position;
        enemy.AddComponent<BoxCollider>();
        enemy.AddComponent<Rigidbody>().isKinematic = true;
        enemy.AddComponent<Animation>();
        enemy.AddComponent<AudioSource>();
        // EnemyAi starts disabled so the enemy does nothing on its own; soldier tests switch it on
        // when needed.
        enemy.AddComponent<EnemyAi>().enabled = false;
        // Seven children, Part0 to Part6, each 0.3 above the box. Tests index GetChild(4) and
        // GetChild(5) and count children, so the number matters.
        for (int i = 0; i < 7; i++) Game.Make("Part" + i, enemy.transform).transform.localPosition = new Vector3(0f, 0.3f, 0f);
        return enemy;
    }

    public static PlayerHealth Health(int points)
    {
        PlayerHealth health = Game.Make("Health").AddComponent<PlayerHealth>();
        health.healthSlider = Game.Make("HealthSlider").AddComponent<Slider>();
        // The slider's value is the starting health, so Health(10) starts the player at 10.
        health.healthSlider.value = points;
        health.damageImage = Game.Make("Damage").AddComponent<Image>();
        return health;
    }
}
