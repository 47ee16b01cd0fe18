/*
 * Play-mode tests that drive the game through the Play base class. Start or StartGamePlay boots
 * the game, Frames advances it, and Do runs scripted steps such as clicks, key presses, screen
 * resizes and frame waits. The tests then check the active scene, Time.timeScale, counts of shown
 * items, or the printed log.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The splash, home and pause screens, their buttons, and the camera.</summary>
public class ScreenTests : Play
{
    /// <summary>
    /// Reads the active scene's name fresh on each use, so every assert sees the scene as it stands
    /// after the frames just run.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void SplashOpensHomeAfterTwoSecondsAndItsSingletonsOutliveEverySceneLoad()
    {
        Start();
        Frames(100);
        // After 100 frames the first scene is still showing, and 30 frames later home is active,
        // so the switch falls between those two points.
        Assert.Equal(Scenes.First, Scene);
        Frames(30);
        Assert.Equal("HomeScreen", Scene);
        CoinController coins = CoinController.instance;
        BGSound music = BGSound.instance;

        // This round trip loads gameplay and then home again; the checks below confirm that no
        // persistent object was duplicated and that the cached coin and music instances are the
        // same objects.
        Do("click playButton", "frames 2", "click pauseButton", "click homeButton", "frames 2");
        Assert.Equal("HomeScreen", Scene);
        Assert.Same(coins, Assert.Single(Object.FindObjectsOfType<CoinController>()));
        Assert.Single(Object.FindObjectsOfType<HighScoreController>());
        Assert.Single(Object.FindObjectsOfType<CharacterSave>());
        Assert.Single(Object.FindObjectsOfType<myAdController>());
        Assert.Same(music, Assert.Single(Object.FindObjectsOfType<BGSound>()));
        Assert.NotNull(music.BG);
    }

    [Fact]
    public void HomeShowsTheSavedCoinsAndItsButtonsPlayAndRate()
    {
        PlayerPrefs.SetInt(CoinController.COIN, 75);
        Start();
        Do("frames 130", "show", "click openAppURL");
        // The 75 saved before Start must appear exactly once in coin_Text.
        Assert.Equal(1, Count("text coin_Text: 75"));
        Assert.Contains("OpenURL market://details?id=", printed.ToString());

        Do("click playButton", "frames 1");
        Assert.Equal(C_HomeScreenController.gameplay, Scene);
    }

    [Fact]
    public void BackgroundFitsTheScreenAspect()
    {
        Start();
        Frames(131);
        Assert.True(GameObject.Find("BG169") != null && GameObject.Find("BG43") == null);
        // At the default screen size BG169 is active; resizing to 1536 by 2048 swaps it for BG43
        // within one frame.
        Do("screen 1536 2048", "frames 1");
        Assert.True(GameObject.Find("BG43") != null && GameObject.Find("BG169") == null);
    }

    [Fact]
    public void PauseStopsTimeAndShowsAnAdOnceThenResumeRestoresTime()
    {
        StartGamePlay();
        // Pause is clicked twice, yet the panel and the ad must each appear only once while time
        // stays at 0.
        Do("click pauseButton", "frames 1", "click pauseButton", "frames 1", "show");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Count("panel pausePanel"));
        Assert.Equal(1, Count("ShowAD"));

        Do("click resumeButton", "frames 1", "show");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, Count("panel pausePanel"));
        // Resume must make the pause button clickable again.
        Assert.True(C_GamePlayController.instance.pause.interactable);
    }

    [Fact]
    public void RestartReloadsGamePlayAndHomeOpensHomeAtNormalTime()
    {
        StartGamePlay();
        C_GamePlayController first = C_GamePlayController.instance;
        Do("click pauseButton", "click restartButton", "frames 2");
        Assert.Equal(C_HomeScreenController.gameplay, Scene);
        // Unity's null check is true for a destroyed object, so this proves the scene was reloaded
        // rather than kept.
        Assert.True(first == null && C_GamePlayController.instance != null);
        Assert.Equal(1, Time.timeScale);

        Do("frames 1", "click pauseButton", "click homeButton", "frames 1");
        Assert.Equal("HomeScreen", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RateOpensTheStorePageAndEscapeAsksTheAdControllerToExit()
    {
        StartGamePlay();
        Do("click pauseButton", "click rateButton");
        Assert.Contains("OpenURL market://details?id=", printed.ToString());
        Do("key Escape", "frames 1");
        Assert.Contains("exit", printed.ToString());
    }

    [Fact]
    public void CameraFollowsThePlayersHeight()
    {
        Start();
        Do("frames 130", "click playButton", "frames 2");
        Vector3 camera = Camera.main.transform.position, player = C_Player.instance.transform.position;
        Frames(40);
        Vector3 risen = C_Player.instance.transform.position;
        Assert.True(risen.y - player.y > 1);
        // The camera's y must equal the player's y plus FollowPlayer.temp.y to 3 decimal places,
        // while its x stays unchanged.
        Assert.Equal(risen.y + Camera.main.GetComponent<FollowPlayer>().temp.y, Camera.main.transform.position.y, 3);
        Assert.Equal(camera.x, Camera.main.transform.position.x);
    }
}
