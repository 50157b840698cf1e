/*
 * Drives the game's scripts through the example's scenes and checks what the player would see:
 * which objects are shown, which buttons can be pressed, the values stored in PlayerPrefs and the
 * lines written to the console. xUnit builds a new GameTests for each test, so the constructor
 * resets the engine's static state before each one and leaves the main menu loaded. Waits use
 * Engine.Run, whose frames are 0.02 s of real time, while the game's own waits count game time
 * scaled by Time.timeScale. The helpers search Engine.Objects, which holds only the current scene,
 * so each check sees the last scene loaded.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/JOBS.md, through src/'s classes in the example's scenes, then the
/// rules that the jobs rest on.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Receives everything written to the console, so Contains matches any line written since the
    /// test began, not only the latest.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Progress is kept in PlayerPrefs.txt in the working directory; without the delete it
        // would carry over from one test to the next, and every GetInt would not start at 0.
        File.Delete("PlayerPrefs.txt");
        Console.SetOut(output);
        // timeScale is static, and the level intro sets it to 0.7 and 0.3, so it has to be reset
        // here.
        Time.timeScale = 1;
        Input.touches = new Touch[0];
        Input.axes.Clear();
        Input.keyHeld = KeyCode.None;
        // Destroys whatever an earlier test left and builds the main menu; no frame has run yet,
        // so no Start has been called.
        Scenes.Start();
    }

    /// <summary>
    /// Includes inactive objects; First throws if no object has that name.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
    static bool Shown(string name) => Engine.Objects.Any(o => o.name == name && o.activeInHierarchy);
    static bool Pressable(string name) => Find(name).GetComponent<Button>().interactable;
    /// <summary>
    /// The first component of T in order of creation, for example the bullet count, the only Text
    /// in a level, or the loading bar, the only Image in level selection.
    /// </summary>
    static T Get<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    static Touch Finger(float x, float y) => new Touch { position = new Vector2(x, y), phase = TouchPhase.Moved };

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Each axis may differ by up to 0.01.
        Assert.Equal(expected.x, actual.x, 0.01);
        Assert.Equal(expected.y, actual.y, 0.01);
        Assert.Equal(expected.z, actual.z, 0.01);
    }

    /// <summary>From level selection into that level, past the mission statement.</summary>
    static Player Play()
    {
        Engine.Load(1);
        Scenes.Click("Level 1");
        // Ten frames: the async load climbs 0.3 a frame to 0.9 and then loads the level.
        Engine.Run(0.2f);
        // 3.3 s in all passes the 3.2 s after which the intro test sees the mission statement.
        Engine.Run(3.1f);
        Scenes.Click("OK");
        return Get<Player>();
    }

    [Fact]
    public void MainMenuAsksForAdsAndOpensRateUsOnTheThirdVisitOnly()
    {
        // One frame runs the menu's Start, which makes the ad calls and raises RateUs to 1.
        Engine.Frame();
        Assert.Contains("Ad: banner for scene 0", output.ToString());
        Assert.Contains("Ad: interstitial for scene 0", output.ToString());
        Assert.Contains("Ad: screen logged: Main menu start", output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.False(Shown("RateUsDialog"));
        // A load followed by a frame is a new visit: the scene is rebuilt and Start runs again,
        // while the count survives in the prefs file. Visits 1 and 2 show no dialog, visit 3 shows
        // it and visit 4 does not.
        Engine.Load(0);
        Engine.Frame();
        Assert.False(Shown("RateUsDialog"));
        Engine.Load(0);
        Engine.Frame();
        Assert.True(Shown("RateUsDialog"));
        Engine.Load(0);
        Engine.Frame();
        Assert.False(Shown("RateUsDialog"));
    }

    [Fact]
    public void PlayLoadsLevelSelection()
    {
        // Play loads the scene at once, so no further frame is needed before LevelSelection is
        // shown.
        Scenes.Click("Play");
        Assert.Contains("Sound: click", output.ToString());
        Assert.True(Shown("LevelSelection"));
        Assert.False(Shown("MainMenu"));
    }

    [Fact]
    public void RateNowAndNeverPassTheTriggerAndLaterResetsTheCount()
    {
        Scenes.Click("Rate Us");
        Assert.True(Shown("RateUsDialog"));
        Scenes.Click("Rate Now");
        Assert.Contains("Open URL: market://details?id=com.example.shooter", output.ToString());
        Assert.False(Shown("RateUsDialog"));
        Assert.Equal(4, PlayerPrefs.GetInt("RateUs"));
        foreach (var (answer, count) in new[] { ("Later", 0), ("Never", 4) })
        {
            // RateUs is set back to 2 before each answer, so the stored value comes from that
            // answer alone: Later leaves 0 and Never leaves 4.
            PlayerPrefs.SetInt("RateUs", 2);
            Scenes.Click("Rate Us");
            Scenes.Click(answer);
            Assert.False(Shown("RateUsDialog"));
            Assert.Equal(count, PlayerPrefs.GetInt("RateUs"));
        }
    }

    [Fact]
    public void MoreFunOpensTheMoreGamesPage()
    {
        Scenes.Click("More Fun");
        Assert.Contains("Open URL: market://search?q=pub:Example", output.ToString());
    }

    [Fact]
    public void LevelSelectionSetsUpProgressAndLocksTheLevelsNotReached()
    {
        Engine.Load(1);
        // On first entry, with no prefs stored, the selection's Start sets both CompletedLevel and
        // level to 1.
        Engine.Frame();
        Assert.Contains("Ad: interstitial for scene 1", output.ToString());
        Assert.Contains("Ad: screen logged: Level selection", output.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("CompletedLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.True(Shown("Panel1"));
        Assert.False(Shown("Panel2"));
        Assert.False(Shown("Lock 1"));
        Assert.True(Shown("Lock 2"));
        Assert.True(Pressable("Level 1"));
        Assert.False(Pressable("Level 2"));
        Assert.DoesNotContain(Engine.Objects, o => o.name.StartsWith("Completed") && o.activeSelf);

        // With CompletedLevel 4 and level 12, level reads back as 10, Completed 1 to 3 are on and
        // Completed 4 is off, while Level 5 and Level 10 still can't be pressed.
        PlayerPrefs.SetInt("CompletedLevel", 4);
        PlayerPrefs.SetInt("level", 12);
        Engine.Load(1);
        Engine.Frame();
        Assert.Equal(10, PlayerPrefs.GetInt("level"));
        Assert.False(Shown("Lock 5"));
        Assert.True(Pressable("Level 4"));
        Assert.False(Pressable("Level 5"));
        Assert.False(Pressable("Level 10"));
        Assert.True(Find("Completed 3").activeSelf);
        Assert.False(Find("Completed 4").activeSelf);
    }

    [Fact]
    public void ALevelButtonStoresTheLevelAndLoadsItWhileTheBarFills()
    {
        PlayerPrefs.SetInt("level", 4);
        Engine.Load(1);
        // Click's frame runs the selection's Start before Level 1 is pressed; the press stores
        // SelectedLevel 1 and leaves level at 4.
        Scenes.Click("Level 1");
        Assert.True(Shown("LoadingImage"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.Equal(4, PlayerPrefs.GetInt("level"));
        // Three frames take the async progress through 0.3, 0.6 and 0.9, where it holds; the bar
        // already reads full while the old scene is still shown.
        Engine.Run(0.06f);
        Assert.Equal(1, Get<Image>().fillAmount);
        Assert.True(Shown("LevelSelection"));
        // The next frame lets the load through, so five more frames end with the level built.
        Engine.Run(0.1f);
        Assert.True(Shown("Player"));
        Assert.False(Shown("LevelSelection"));
    }

    [Fact]
    public void SelectStoresTheIndexPlusOneAndPlayLevelTheNumberItself()
    {
        Engine.Load(1);
        Engine.Frame();
        // Select takes the button index 0 to 9 and stores index plus one; PlayLevel stores the
        // number as given.
        Get<LevelSelection>().Select(6);
        Assert.Equal(7, PlayerPrefs.GetInt("SelectedLevel"));
        Get<LevelSelection>().PlayLevel(6);
        Assert.Equal(6, PlayerPrefs.GetInt("SelectedLevel"));
        Engine.Run(0.2f);
        Assert.True(Shown("Player"));
    }

    [Fact]
    public void NextAndPreviousSwapThePanels()
    {
        Engine.Load(1);
        Scenes.Click("Next");
        Assert.True(Shown("Panel2"));
        Assert.False(Shown("Panel1"));
        Assert.False(Pressable("Next"));
        Scenes.Click("Previous");
        Assert.True(Shown("Panel1"));
        Assert.False(Shown("Panel2"));
        Assert.False(Pressable("Previous"));
        Assert.True(Pressable("Next"));
    }

    [Fact]
    public void BackReturnsToTheMainMenu()
    {
        Engine.Load(1);
        Scenes.Click("Back");
        Assert.Contains("Sound: click", output.ToString());
        Assert.True(Shown("MainMenu"));
    }

    [Fact]
    public void TheIntroFlipsInSlowTimeThenShowsTheMission()
    {
        Engine.Load(1);
        Scenes.Click("Level 1");
        Engine.Run(0.2f);
        // While the scale is 0.7, each 0.02 s frame adds only 0.014 s of game time, so a 1 s game
        // wait takes about 1.43 s of Run.
        Assert.Equal(0.7f, Time.timeScale);
        Assert.True(Get<Animation>().IsPlaying("stylish_flip"));
        Engine.Run(2.7f);
        Assert.False(Shown("MissionStatement"));
        Engine.Run(0.3f);
        Assert.True(Shown("MissionStatement"));
        Assert.Equal(0.3f, Time.timeScale);
        Scenes.Click("OK");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("MissionStatement"));
        Assert.True(Shown("Target"));
    }

    [Fact]
    public void TheJoystickWalksRunsAndRestsIntoIdle()
    {
        Play();
        var anim = Get<Animation>();
        // With Vertical at 0.3 the player walks, at 0.6 it runs, and at -0.5 it walks again.
        // IsPlaying stays true for 1 s of game time after the last CrossFade.
        Input.axes["Vertical"] = 0.3f;
        Engine.Run(1.1f);
        Assert.True(anim.IsPlaying("walk_inPlace"));
        Assert.False(anim.IsPlaying("standard_run_inPlace"));
        Input.axes["Vertical"] = 0.6f;
        Engine.Frame();
        Assert.True(anim.IsPlaying("standard_run_inPlace"));
        Input.axes["Vertical"] = 0;
        Engine.Run(0.5f);
        // Idle has not started half a second after stopping, but it has after 1.1 s.
        Assert.False(anim.IsPlaying("ready_idle"));
        Engine.Run(0.6f);
        Assert.True(anim.IsPlaying("ready_idle"));
        // No shot has been fired, so the magazine still reads 8.
        Assert.Equal("8", Get<Text>().text);
        Input.axes["Vertical"] = -0.5f;
        Engine.Frame();
        Assert.True(anim.IsPlaying("walk_inPlace"));
    }

    [Fact]
    public void AShotKillsTheEnemyAtTheCentreAndTheButtonComesBackLater()
    {
        var player = Play();
        Scenes.Click("Shoot");
        // The button is disabled at once. It comes back after more than 0.72 s but by 0.84 s,
        // counting the frames of Click and Frame.
        Assert.False(Pressable("Shoot"));
        Engine.Frame();
        var enemy = Find("Enemy");
        Assert.False(enemy.GetComponent<BoxCollider>().enabled);
        Assert.True(enemy.GetComponent<EnemyScript>()._Edead);
        Assert.True(enemy.GetComponent<Animator>().GetBool("hit"));
        // One kill is counted, and one round spent leaves 7.
        Assert.Equal(1, player.gm.enemiesCount);
        Assert.Equal("7", Get<Text>().text);
        Engine.Run(0.7f);
        Assert.False(Pressable("Shoot"));
        Engine.Run(0.12f);
        Assert.True(Pressable("Shoot"));
        Assert.True(Shown("MuzzleFlash(Clone)"));
        Assert.Contains("Sound: shot", output.ToString());
        // The flash clone is gone within another 0.22 s.
        Engine.Run(0.22f);
        Assert.False(Shown("MuzzleFlash(Clone)"));
    }

    [Fact]
    public void TheMagazineRefillsAfterEightAndNoRoundIsSpentWhileWalking()
    {
        Play();
        // Each 0.82 s wait outlasts the button's lockout. The count reads 7 down to 1, then 8
        // after the eighth shot refills the magazine.
        for (int shot = 1; shot <= 8; shot++)
        {
            Scenes.Click("Shoot");
            Engine.Run(0.82f);
            Assert.Equal(shot == 8 ? "8" : (8 - shot).ToString(), Get<Text>().text);
        }
        // Shooting while walking spends no round, and the button stays pressable.
        Input.axes["Vertical"] = 0.3f;
        Scenes.Click("Shoot");
        Engine.Run(0.82f);
        Assert.Equal("8", Get<Text>().text);
        Assert.True(Pressable("Shoot"));
    }

    [Fact]
    public void ReachingThePickUpCompletesTheLevelAndUnlocksTheNext()
    {
        Play();
        // The player touches the Goal box, the only trigger tagged PickUp.
        Scenes.Enter("PickUp");
        Assert.True(Shown("LevelComplete"));
        // Completing level 1 stores 2 in both level and CompletedLevel, so Level 2 opens, Level 3
        // stays shut and Completed 1 turns on.
        Engine.Load(1);
        Engine.Frame();
        Assert.False(Shown("Lock 2"));
        Assert.True(Pressable("Level 2"));
        Assert.False(Pressable("Level 3"));
        Assert.True(Find("Completed 1").activeSelf);
    }

    [Fact]
    public void CompletingNeverLowersTheProgressNorPassesTen()
    {
        // Playing level 1 would store 2, which is below the stored 5, so neither value changes.
        PlayerPrefs.SetInt("CompletedLevel", 5);
        PlayerPrefs.SetInt("level", 5);
        Play();
        Scenes.Enter("PickUp");
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
        Assert.Equal(5, PlayerPrefs.GetInt("CompletedLevel"));
        // CompletedLevel 10 makes Level 10 pressable; Mathf.Min(10 + 1, 10) keeps both values at
        // 10.
        PlayerPrefs.SetInt("CompletedLevel", 10);
        Engine.Load(1);
        // Level 10 sits on Panel2, so without Next, Click would find no shown button and throw.
        Scenes.Click("Next");
        Scenes.Click("Level 10");
        // Covers the load and the intro; Enter needs no OK press.
        Engine.Run(3.3f);
        Scenes.Enter("PickUp");
        Assert.Equal(10, PlayerPrefs.GetInt("level"));
        Assert.Equal(10, PlayerPrefs.GetInt("CompletedLevel"));
    }

    [Fact]
    public void FallingPlaysTheDeathOnceAndFailsTwoSecondsLater()
    {
        var anim = Play().GetComponent<Animation>();
        Scenes.Enter("Fall");
        Assert.True(anim.IsPlaying("dying"));
        Engine.Run(0.5f);
        // A second fall at about half a second does not restart the death: by about 1 s after the
        // first fall it has stopped playing, whereas another CrossFade would have kept it playing
        // until about 1.5 s.
        Scenes.Enter("Fall");
        Engine.Run(0.5f);
        Assert.False(anim.IsPlaying("dying"));
        // The fail screen appears between about 1.9 s and 2 s after the first fall.
        Engine.Run(0.9f);
        Assert.False(Shown("LevelFailed"));
        Engine.Run(0.1f);
        Assert.True(Shown("LevelFailed"));
    }

    [Fact]
    public void JumpPlaysTheJump()
    {
        Play();
        Scenes.Click("Jump");
        Assert.True(Get<Animation>().IsPlaying("jump"));
    }

    [Fact]
    public void ZoomStepsADegreeWithinOneAndSixty()
    {
        // The field of view starts at 60. Zoom In takes it to 59, and the second Zoom Out stops at
        // 60; at 1, Zoom In leaves it at 1.
        var camera = Play().MainCamera;
        Scenes.Click("Zoom In");
        Assert.Equal(59, camera.fieldOfView);
        Scenes.Click("Zoom Out");
        Scenes.Click("Zoom Out");
        Assert.Equal(60, camera.fieldOfView);
        camera.fieldOfView = 1;
        Scenes.Click("Zoom In");
        Assert.Equal(1, camera.fieldOfView);
    }

    [Fact]
    public void OrbitCamTurnsOnlyForADragHighEnoughAndWithinItsLimits()
    {
        Play();
        var camera = Camera.main.transform;
        Input.axes["Mouse X"] = 10;
        Input.axes["Mouse Y"] = 10;
        // A finger at pixel height 300 leaves the camera facing +z; at 330 the same drag turns it
        // to Euler(-20, 60, 0).
        Input.touches = new[] { Finger(100, 300) };
        Engine.Run(0.2f);
        Near(new Vector3(0, 0, 1), camera.rotation * new Vector3(0, 0, 1));
        Input.touches = new[] { Finger(100, 330) };
        Engine.Run(0.2f);
        Near(Quaternion.Euler(-20, 60, 0) * new Vector3(0, 0, 1), camera.rotation * new Vector3(0, 0, 1));
    }

    [Fact]
    public void TouchCameraPansTurnsAndZoomsKeepingThePointUnderTheFingers()
    {
        Engine.Load(2);
        var camera = Find("Map Camera").GetComponent<Camera>();
        // Maps a pixel to the world point under it for an orthographic camera: the offset from the
        // screen centre times world units per pixel (2·size / height), turned by the camera's
        // rotation. With size 5 and height 720 that is 10 / 720 ≈ 0.0139 a pixel.
        Vector3 Under(Vector2 pixel) => camera.transform.position
            + camera.transform.TransformDirection((pixel - new Vector2(Screen.width, Screen.height) / 2) * (2 * camera.orthographicSize / Screen.height));

        // The first frame grabs the point under the finger; after the finger moves to (500, 300),
        // that same point must be under it.
        Input.touches = new[] { Finger(600, 400) };
        Engine.Frame();
        var grabbed = Under(new Vector2(600, 400));
        Input.touches = new[] { Finger(500, 300) };
        Engine.Frame();
        Near(grabbed, Under(new Vector2(500, 300)));

        // The midpoint moves from (500, 300) to (500, 400), and the spread doubles from 200 to
        // 400, so the size halves from 5 to 2.5. The pair turns from horizontal to vertical, a
        // quarter turn, so the camera's x axis ends at world -z.
        Input.touches = new[] { Finger(400, 300), Finger(600, 300) };
        Engine.Frame();
        grabbed = Under(new Vector2(500, 300));
        Input.touches = new[] { Finger(500, 200), Finger(500, 600) };
        Engine.Frame();
        Near(grabbed, Under(new Vector2(500, 400)));
        Assert.Equal(2.5f, camera.orthographicSize, 0.001);
        Near(new Vector3(0, 0, -1), camera.transform.rotation * new Vector3(1, 0, 0));
    }

    [Fact]
    public void HoldingCWritesAScreenshotAtFourTimesTheScreenEachFrame()
    {
        Input.keyHeld = KeyCode.C;
        Engine.Load(2);
        // Two frames with C held write ScreenShot1 and ScreenShot2; releasing the key stops a
        // third. Four times 1280 × 720 gives 5120 × 2880.
        Engine.Run(0.04f);
        Input.keyHeld = KeyCode.None;
        Engine.Frame();
        Assert.True(File.Exists("ScreenShot1.png"));
        Assert.True(File.Exists("ScreenShot2.png"));
        Assert.False(File.Exists("ScreenShot3.png"));
        Assert.Contains("Screenshot ScreenShot2.png: 5120x2880", output.ToString());
        // The images are written to the working directory, so they are removed so they don't
        // linger.
        File.Delete("ScreenShot1.png");
        File.Delete("ScreenShot2.png");
    }
}
