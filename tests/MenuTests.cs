/*
 * Tests three menu screens: level selection, the objective text screen and gun selection. Each
 * screen has a builder that starts a named scene, creates the game objects it needs and wires them
 * into the screen component's public fields. The tests then advance frames, simulate clicks or key
 * presses and check PlayerPrefs, static Constants, active flags and the loaded scene name. The
 * levels array is filled by LevelSelect and read by the level-select tests, so each of those tests
 * calls the builder first.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Eleven slots, one per level; LevelSelect assigns each by reflection to a field named Level1
    /// to Level11 on PlayerActive1, so a count with no matching field makes GetField return null
    /// and SetValue throw.
    /// </summary>
    GameObject[] levels = new GameObject[11];

    PlayerActive1 LevelSelect()
    {
        Game.Start("LevelSelection");
        GameObject menu = Game.Make("LevelSelect");
        menu.AddComponent<AudioSource>();
        PlayerActive1 select = menu.AddComponent<PlayerActive1>();
        select.HUDCamera = Game.Make("HUD Camera").AddComponent<Camera>();
        select.Level = Game.Make("Levels");
        for (int i = 0; i < levels.Length; i++)
        {
            // The number string is passed as the third argument; positions step 2 units along x,
            // so index 4 sits at x = 8.
            levels[i] = Game.Make("Level" + (i + 1), select.Level.transform, (i + 1).ToString());
            levels[i].transform.position = new Vector3(2f * i, 0f, 10f);
            // The Lock child becomes child 0 of its level, which the first test reads to see
            // whether the level is still locked.
            Game.Make("Lock", levels[i].transform);
            typeof(PlayerActive1).GetField("Level" + (i + 1)).SetValue(select, levels[i]);
        }
        return select;
    }

    /// <summary>
    /// Makes a clickable object whose name and tag are the same string, placed at height y and
    /// given a BoxCollider.
    /// </summary>
    GameObject Button(string tag, float y)
    {
        GameObject button = Game.Make(tag, null, tag);
        button.transform.position = new Vector3(0f, y, 10f);
        button.AddComponent<BoxCollider>();
        return button;
    }

    [Fact]
    public void LevelSelectFirstStartUnlocksOneLevelAndPlaysMusic()
    {
        PlayerActive1 select = LevelSelect();
        // One frame lets the screen's startup code run before anything is checked.
        Host.Frame(0.02f);
        // With no stored unlock value, the first start records 1, so level 1 gets a collider and a
        // hidden lock, while level 2 keeps its lock and no collider.
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.Player_Last_Unlock));
        Assert.NotNull(levels[0].GetComponent<BoxCollider>());
        Assert.False(levels[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.Null(levels[1].GetComponent<BoxCollider>());
        Assert.True(levels[1].transform.GetChild(0).gameObject.activeSelf);
        Assert.True(select.audio.isPlaying);
    }

    [Fact]
    public void LevelSelectClickPicksAnUnlockedLevelPagesAndGoesNext()
    {
        PlayerActive1 select = LevelSelect();
        // Stored before the first frame so that levels 1 to 3 count as unlocked; the click then
        // picks level 3, which is index 2.
        PlayerPrefs.SetInt(Constants.Player_Last_Unlock, 3);
        GameObject down = Button("down", -4f), up = Button("up", 4f), next = Button("Next", -8f);
        Host.Frame(0.02f);
        Game.Click(select.HUDCamera, levels[2]);
        Assert.Equal(3, Constants.Level);
        Assert.Equal(5, Constants.enemyPerLevel);
        Assert.Equal(300f, Constants.Timing);
        Assert.Equal(5, PlayerPrefs.GetInt("score"));
        Assert.StartsWith("Drive car to safe point and Kill 8 Criminals", Constants.objectiveText);
        Game.Click(select.HUDCamera, down);
        // After one page down, index 4 is visible while indices 0 and 8 are hidden; up restores
        // index 0.
        Assert.True(levels[4].activeSelf && !levels[0].activeSelf && !levels[8].activeSelf);
        Game.Click(select.HUDCamera, up);
        Assert.True(levels[0].activeSelf && !levels[4].activeSelf);
        Game.Click(select.HUDCamera, next);
        Assert.Equal("ObjectiveScene", Application.loadedLevelName);
    }

    [Fact]
    public void LevelSelectBackAndEscapeLoadMainMenu()
    {
        PlayerActive1 select = LevelSelect();
        GameObject back = Button("Back", -4f);
        // Set beforehand so the test can see that Back clears it.
        MainMenu.hzapp = true;
        Host.Frame(0.02f);
        Game.Click(select.HUDCamera, back);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.False(MainMenu.hzapp);
        // Rebuilt because the Back click has already switched scenes.
        LevelSelect();
        Host.Frame(0.02f);
        Host.Key(KeyCode.Escape);
        Host.Frame(0.02f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    ShowObjectives Objectives(int level)
    {
        Game.Start("ObjectiveScene");
        Constants.Level = level;
        // Cleared so the text checked below is the one the screen fills in for this level.
        Constants.objectiveText = string.Empty;
        GameObject screen = Game.Make("Objectives");
        screen.AddComponent<AudioSource>();
        ShowObjectives objectives = screen.AddComponent<ShowObjectives>();
        objectives.playButton = Game.Make("Play");
        objectives.loading = Game.Make("Loading");
        objectives.text = Game.Make("Objective").AddComponent<Text>();
        return objectives;
    }

    [Fact]
    public void ObjectiveTypesOutThenPlayLoadsTheLevelsScene()
    {
        ShowObjectives objectives = Objectives(1);
        Game.Run(1f);
        // After one second, exactly the first 7 characters are shown and Play is still hidden.
        Assert.Equal(Constants.objectiveText.Substring(0, 7), objectives.text.text);
        Assert.False(objectives.playButton.activeSelf);
        // Allows 0.13 s per character, which is enough for the full text to appear and for Play to
        // show.
        Game.Run(Constants.objectiveText.Length * 0.13f);
        Assert.Equal(Constants.objectiveText, objectives.text.text);
        Assert.True(objectives.playButton.activeSelf);
        objectives.Play();
        // Loading shows at once; the scene named after the level, Scene1 for level 1, appears only
        // after the next frame.
        Assert.True(objectives.loading.activeSelf);
        Host.Frame(0.02f);
        Assert.Equal("Scene1", Application.loadedLevelName);
    }

    [Fact]
    public void ObjectiveBackAndEscapeLoadLevelSelection()
    {
        Objectives(2).Back();
        Host.Frame(0.02f);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        Objectives(2);
        Host.Key(KeyCode.Escape);
        Host.Frame(0.02f);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    GunSelection Guns()
    {
        Game.Start("GunSelection");
        GameObject picker = Game.Make("GunSelection");
        picker.AddComponent<AudioSource>();
        GunSelection guns = picker.AddComponent<GunSelection>();
        guns.guns = new[] { Game.Make("Rifle"), Game.Make("Sniper"), Game.Make("Shotgun") };
        guns.gunsModel = new[] { Game.Make("RifleModel"), Game.Make("SniperModel"), Game.Make("ShotgunModel") };
        guns.left = Game.Make("Left").AddComponent<Button>();
        guns.right = Game.Make("Right").AddComponent<Button>();
        // One frame runs startup so the arrows' enabled states are set before the builder returns.
        Host.Frame(0.02f);
        return guns;
    }

    [Fact]
    public void GunSelectPagesThroughGunsAndStoresTheChoice()
    {
        GunSelection guns = Guns();
        // The first gun is selected at start, so only the right arrow works.
        Assert.False(guns.left.enabled);
        Assert.True(guns.right.enabled);
        guns.RightPressed();
        Host.Frame(0.02f);
        guns.RightPressed();
        Host.Frame(0.02f);
        // Two presses reach the last index, 2, which disables the right arrow; one left press goes
        // back to index 1.
        Assert.False(guns.right.enabled);
        guns.LeftPressed();
        Host.Frame(0.02f);
        Assert.True(guns.guns[1].activeSelf && guns.gunsModel[1].activeSelf);
        Assert.False(guns.guns[0].activeSelf || guns.guns[2].activeSelf || guns.gunsModel[2].activeSelf);
        // The chosen index is stored under "gun" in PlayerPrefs.
        Assert.Equal(1, PlayerPrefs.GetInt("gun"));
        guns.selectGun();
        Host.Frame(0.02f);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void GunSelectBackAndEscapeLoadMainMenu()
    {
        Guns().back();
        Host.Frame(0.02f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Guns();
        Host.Key(KeyCode.Escape);
        Host.Frame(0.02f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
