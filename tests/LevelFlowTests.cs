/*
 * Runs a level's flow through GameController and its helpers: start-up settings, pause and resume,
 * scene changes, completion and failure timing, minimap, sensitivity, intro, timer, head-shot
 * text, health and analytics sessions. Each test first rebuilds the scene with Level.Build, which
 * resets PlayerPrefs and the shared Constants flags. Prefs that start-up must read are set before
 * the first Host.Frame. Timed results are checked just before and just after their expected
 * moment, using 0.02 s frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests
{
    [Fact]
    public void SetUpTakesTheLevelsCountTimeAndSensitivityAndHidesTheHud()
    {
        GameController game = Level.Build(7);
        PlayerPrefs.SetFloat("Senstivity", 0.7f);
        Host.Frame(0.02f);
        // Level 7 is expected to set 14 enemies, a 500 s timer, and car controls with the minimap
        // shown.
        Assert.Equal(14, Constants.enemyPerLevel);
        Assert.Equal(500f, Constants.Timing);
        Assert.Equal(0.7f, Constants.senstivity);
        Assert.True(game.carControls.activeSelf && game.minimap.activeSelf);
        foreach (GameObject hidden in new[] { game.UI, game.PlayerControls, game.joyStick, game.PauseDialogue, game.LevelFailDialogue, game.LevelCompleteDialogue, game.blast, game.senstivityPopup })
            Assert.False(hidden.activeSelf);
        // Rebuilding clears prefs, so level 1 falls back to sensitivity 1 and hides the car
        // controls.
        game = Level.Build(1);
        Host.Frame(0.02f);
        Assert.False(game.carControls.activeSelf);
        Assert.Equal(1f, Constants.senstivity);
    }

    [Fact]
    public void PauseStopsTimeAndResumeGivesBackTheControls()
    {
        GameController game = Level.Build(7);
        Host.Frame(0.02f);
        Host.Key(KeyCode.Escape);
        Host.Frame(0.02f);
        Assert.True(Constants.gamepause && game.PauseDialogue.activeSelf && !game.minimap.activeSelf);
        // Escape pauses the game and sets timeScale to 0.
        Assert.Equal(0f, Time.timeScale);
        game.ButtonPressed(Level.Button("ResumButton"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(!Constants.gamepause && game.PlayerControls.activeSelf && game.UI.activeSelf && !game.PauseDialogue.activeSelf);
        game.ButtonPressed(Level.Button("PauseButton"));
        Assert.True(Constants.gamepause && !game.carControls.activeSelf && !game.PlayerControls.activeSelf);
        // With carActive set, resuming is expected to bring back the car controls instead of the
        // player controls.
        Constants.carActive = true;
        game.ButtonPressed(Level.Button("ResumButton"));
        Assert.True(game.carControls.activeSelf && !game.PlayerControls.activeSelf);
    }

    [Fact]
    public void HomeRetryAndNextLoadTheirLevels()
    {
        // Maps each way out of the level to the scene it should load: Home to MainMenu, Retry to
        // Scene7 again, Next to LevelSelection.
        Dictionary<System.Action<GameController>, string> buttons = new Dictionary<System.Action<GameController>, string>
        {
            { g => g.ButtonPressed(Level.Button("HomeButton")), "MainMenu" }, { g => g.Home(), "MainMenu" },
            { g => g.ButtonPressed(Level.Button("RetryButton")), "Scene7" }, { g => g.Retry(), "Scene7" }, { g => g.Next(), "LevelSelection" },
        };
        foreach (KeyValuePair<System.Action<GameController>, string> button in buttons)
        {
            GameController game = Level.Build(7);
            Host.Frame(0.02f);
            // Pausing first sets timeScale to 0, so every exit except a retry is checked for
            // putting it back to 1.
            game.ButtonPressed(Level.Button("PauseButton"));
            button.Key(game);
            if (button.Value != "Scene7") Assert.Equal(1f, Time.timeScale);
            // The new scene name is checked after one more frame.
            Host.Frame(0.02f);
            Assert.Equal(button.Value, Application.loadedLevelName);
        }
    }

    [Fact]
    public void LevelCompleteShowsAfter3SecondsAndUnlocksTheNextLevelOnce()
    {
        GameController game = Level.Build(1);
        // Finishing level 1 with unlock 1 raises it to 2. With unlock already 2 it stays 2, so it
        // moves only when the finished level is the highest unlocked.
        PlayerPrefs.SetInt(Constants.Player_Last_Unlock, 1);
        Host.Frame(0.02f);
        game.LevelComplete();
        // The completion dialog is hidden at 2.9 s and shown at 3.1 s.
        Game.Run(2.9f);
        Assert.True(Constants.gamecomplete && !game.UI.activeSelf && !game.LevelCompleteDialogue.activeSelf);
        Game.Run(0.2f);
        Assert.True(game.LevelCompleteDialogue.activeSelf && !game.HudCamera.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt(Constants.Player_Last_Unlock));
        game = Level.Build(1);
        PlayerPrefs.SetInt(Constants.Player_Last_Unlock, 2);
        Host.Frame(0.02f);
        game.LevelComplete();
        Game.Run(3.1f);
        Assert.Equal(2, PlayerPrefs.GetInt(Constants.Player_Last_Unlock));
    }

    [Fact]
    public void GameFailAndGameOverShowTheFailDialogAfterTheirTime()
    {
        GameController game = Level.Build(2);
        Host.Frame(0.02f);
        game.GameFail();
        // GameFail shows the fail dialog between 1.9 s and 2.1 s, then freezes time.
        Game.Run(1.9f);
        Assert.True(Constants.gameover && !game.LevelFailDialogue.activeSelf);
        Game.Run(0.2f);
        Assert.True(game.LevelFailDialogue.activeSelf && !game.PlayerControls.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Escape while the fail dialog is up must not open the pause dialog.
        Host.Key(KeyCode.Escape);
        Host.Frame(0.02f);
        Assert.False(game.PauseDialogue.activeSelf);
        game = Level.Build(2);
        Host.Frame(0.02f);
        // gameOver waits the seconds it is given, so with 1 it shows the dialog between 0.9 s and
        // 1.1 s.
        game.StartCoroutine(game.gameOver(1f));
        Game.Run(0.9f);
        Assert.False(game.LevelFailDialogue.activeSelf);
        Game.Run(0.2f);
        Assert.True(game.LevelFailDialogue.activeSelf);
    }

    [Fact]
    public void MinimapEnlargesAndRestores()
    {
        GameController game = Level.Build(4);
        game.minimapCamera.rect = new Rect(0.7f, 0.7f, 0.3f, 0.3f);
        game.minimapCamera.transform.position = new Vector3(5f, 100f, 20f);
        Host.Frame(0.02f);
        game.MiniMapPressed();
        Assert.True(game.minimapPressedAgain.activeSelf);
        // From the small corner view the pressed map takes these rect values, and z moves from 20
        // to 231. The subway variant moves it to 211 instead.
        Assert.Equal(new Rect(0.03f, 0.06f, 3.41f, 4.61f), game.minimapCamera.rect);
        Assert.Equal(new Vector3(5f, 100f, 231f), game.minimapCamera.transform.position);
        game.MiniMapPressedAgain();
        Assert.Equal(new Rect(0.7f, 0.7f, 0.3f, 0.3f), game.minimapCamera.rect);
        Assert.Equal(new Vector3(5f, 100f, 20f), game.minimapCamera.transform.position);
        // Restoring puts back the rect and position that were there before pressing, and sets
        // orthographic size 178.
        Assert.Equal(178f, game.minimapCamera.orthographicSize);
        game.MiniMapPressedSubway();
        Assert.Equal(211f, game.minimapCamera.transform.position.z);
        game.MiniMapPressedAgainSubway();
        Assert.True(!game.minimapPressedAgain.activeSelf && game.minimapCamera.transform.position.z == 20f);
    }

    [Fact]
    public void SensitivityPopupShowsSavesAndCloses()
    {
        GameController game = Level.Build(3);
        PlayerPrefs.SetFloat("Senstivity", 0.5f);
        Host.Frame(0.02f);
        game.SettingPressed();
        Assert.True(Constants.settingPressed && game.senstivityPopup.activeSelf);
        // The popup's slider opens at the saved 0.5. Changing it to 0.9 saves both the pref and
        // Constants.senstivity.
        Assert.Equal(0.5f, game.senstivitySlider.value);
        game.senstivitySlider.value = 0.9f;
        game.Senstivitychange();
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("Senstivity", 0f));
        Assert.Equal(0.9f, Constants.senstivity);
        game.CancelButtonPressed();
        Assert.False(Constants.settingPressed || game.senstivityPopup.activeSelf);
    }

    [Fact]
    public void IntroFadesInThenTurnsOnThePlayerAndHudAfter6Seconds()
    {
        GameController game = Level.Build(1);
        // Player and HUD camera start off so the intro's end can be seen turning them on.
        game.Player.SetActive(false);
        game.HudCamera.SetActive(false);
        GameObject intro = Game.Make("Intro Camera");
        intro.AddComponent<CameraSmoothScript>();
        Host.Frame(0.02f);
        Image fade = GameObject.Find("iTween Camera Fade").GetComponent<Image>();
        // The fade image starts at alpha 0.4 and falls to between 0.1 and 0.3 after 0.5 s. It
        // reaches 0 before the intro ends.
        Assert.Equal(0.4f, fade.color.a, 2);
        Game.Run(0.5f);
        Assert.InRange(fade.color.a, 0.1f, 0.3f);
        Game.Run(5.4f);
        Assert.True(intro.activeSelf && !Constants.anim && !game.Player.activeSelf && !game.joyStick.activeSelf);
        Assert.Equal(0f, fade.color.a);
        // Between 5.92 s and 6.12 s the intro switches itself off, sets Constants.anim and turns
        // on the player and HUD.
        Game.Run(0.2f);
        Assert.True(Constants.anim && !intro.activeSelf);
        foreach (GameObject shown in new[] { game.Player, game.UI, game.HudCamera, game.minimap, game.PlayerControls, game.joyStick })
            Assert.True(shown.activeSelf);
    }

    [Fact]
    public void TimerShowsMinutesAndSecondsAndFailsTheLevelOnceWhenOut()
    {
        GameController game = Level.Build(1);
        Timer timer = Game.Make("Timer").AddComponent<Timer>();
        timer.timer = Game.Make("TimerText").AddComponent<Text>();
        Host.Frame(0.02f);
        Constants.Timing = 125.72f;
        Host.Frame(0.02f);
        // 125.72 s gives 02:05: 125 = 2 × 60 + 5, with the fraction dropped.
        Assert.Equal("02:05", timer.timer.text);
        Constants.Timing = 1f;
        // With 1 s left, the level has not failed at 0.5 s and has failed by 0.7 s. Failing also
        // hides the UI and clears the steering flag.
        Game.Run(0.5f);
        Assert.False(Constants.gameover);
        Game.Run(0.2f);
        Assert.True(Constants.gameover && !game.UI.activeSelf && !Constants.Steering_Flag);
        // UI turned back on stays on, so failing happens only once.
        game.UI.SetActive(true);
        Game.Run(0.5f);
        Assert.True(game.UI.activeSelf);
    }

    [Fact]
    public void HeadShotCounterShowsMadeOverTotal()
    {
        Game.Start("Scene1");
        HeadShotCounter counter = Game.Make("HeadShots").AddComponent<HeadShotCounter>();
        counter.killText = Game.Make("HeadShotText").AddComponent<Text>();
        Constants.headShotsCounter = 1;
        Constants.headShots = 0;
        Host.Frame(0.02f);
        // The text is made over required head shots, here 1 / 0.
        Assert.Equal("1 / 0", counter.killText.text);
    }

    [Fact]
    public void EachHitTakesOneHealthFlashesAndTheLastFailsTheLevel()
    {
        GameController game = Level.Build(1);
        PlayerHealth health = Level.Health(3);
        health.damageImage.color = Color.clear;
        Host.Frame(0.02f);
        // Each TakeDamage takes one point off the slider and flashes the damage image in this
        // colour. Within 1 s the image has faded to near transparent.
        PlayerHealth.Instance.TakeDamage();
        Host.Frame(0.02f);
        Assert.Equal(2f, health.healthSlider.value);
        Assert.Equal((Color)new Color32(255, 1, 1, 200), health.damageImage.color);
        Game.Run(1f);
        Assert.True(health.damageImage.color.a < 0.01f);
        PlayerHealth.Instance.TakeDamage();
        Host.Frame(0.02f);
        Assert.Equal(1f, health.healthSlider.value);
        Assert.False(Constants.gameover);
        // The last point fails the level inside TakeDamage itself, with no frame run in between.
        PlayerHealth.Instance.TakeDamage();
        Assert.Equal(0f, health.healthSlider.value);
        Assert.True(Constants.gameover);
    }

    /// <summary>
    /// On Android, resuming opens a session and pausing or quitting closes it. On iPhone, resuming
    /// leaves it closed.
    /// </summary>
    static void Analytics<T>() where T : MonoBehaviour, new()
    {
        Game.Start("Scene1", RuntimePlatform.Android);
        Game.Make("Script").AddComponent<T>();
        Host.Send("OnApplicationPause", false);
        Assert.True(AGameUtils.sessionOpen);
        Host.Send("OnApplicationPause", true);
        Assert.False(AGameUtils.sessionOpen);
        Host.Send("OnApplicationPause", false);
        Host.Send("OnApplicationQuit");
        Assert.False(AGameUtils.sessionOpen);
        Game.Start("Scene1", RuntimePlatform.IPhonePlayer);
        Game.Make("Script").AddComponent<T>();
        Host.Send("OnApplicationPause", false);
        Assert.False(AGameUtils.sessionOpen);
    }

    [Fact]
    public void AnalyticsCloseOnPauseAndQuitAndReopenOnAndroidResume()
    {
        // Each of these four scripts must handle the pause and quit messages in the same way.
        Analytics<GameController>();
        Analytics<GunSelection>();
        Analytics<PlayerActive1>();
        Analytics<ShowObjectives>();
    }
}
