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
}
