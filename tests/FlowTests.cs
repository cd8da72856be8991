/*
 * Follows the game flow across scene loads: the intro title and typed tip, the tap that starts
 * play, pausing, restarting, death and the lose screen, the menu, and next-level moves. The
 * helpers check that a world point is centred on screen and that a reload made a new scene
 * manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FlowTests
{
    /// <summary>
    /// The point must project to within 1 pixel of the screen centre on both axes.
    /// </summary>
    static void AssertCentred(Vector3 world)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        Assert.True(Mathf.Abs(p.x - Screen.width / 2) < 1 && Mathf.Abs(p.y - Screen.height / 2) < 1);
    }

    static SceneManagerScript Reloaded(SceneManagerScript old)
    {
        // One 0.1-second run lets the reload take effect before the new scene manager is looked up
        // and checked to be a different object.
        World.Run(0.1f);
        var scene = World.Get<SceneManagerScript>("SceneManager");
        Assert.NotSame(old, scene);
        return scene;
    }

    [Fact]
    public void IntroShowsTheTitleTypesTheTipAndATapStartsTheGame()
    {
        World.Load(3);
        var scene = World.Get<SceneManagerScript>("SceneManager");
        var ui = World.Get<UI>("UI");
        World.Run(World.Step);
        // Loading scene 3 must record it both as the previously played and as the top level.
        Assert.Equal(3, Levels.GetPreviouslyPlayedLevelPlayed());
        Assert.Equal(3, Levels.GetTopLevelPlayed());
        Assert.True(scene.txtWin.gameObject.activeSelf);
        Assert.Equal("Level 01", scene.txtWin.text);
        Assert.False(ui.panel_wlk.gameObject.activeSelf);

        World.Run(2);
        Assert.False(scene.txtWin.gameObject.activeSelf);
        Assert.Equal(Scenes.Tip, scene.TxtTip.text);
        AssertCentred(scene.TipLocation);
        Vector3 cam = Camera.main.transform.position;
        // After 5 more seconds the camera must have moved but still keep the tip location centred.
        World.Run(5);
        Assert.NotEqual(cam, Camera.main.transform.position);
        AssertCentred(scene.TipLocation);
        Assert.False(scene.GameStarted);

        Input.SetMouseButton(0, true);
        World.Until(() => scene.GameStarted, 0.2f);
        Assert.True(ui.panel_wlk.gameObject.activeSelf && ui.panel_gad.gameObject.activeSelf && ui.panel_cam.gameObject.activeSelf);
        Assert.False(scene.TxtTip.gameObject.activeSelf);
        AssertCentred(scene.player.transform.position);
        Assert.True(scene.GetComponent<adsdemo>().hasInterstitial());
        Assert.True(scene.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TapSkipsTheTipOnlyOnARepeatVisit()
    {
        World.Load(3);
        var scene = World.Get<SceneManagerScript>("SceneManager");
        Input.SetMouseButton(0, true);
        // On a first visit, 1.5 seconds of holding the tap must neither skip the tip nor start the
        // game.
        World.Run(1.5f);
        Assert.Equal(Scenes.Tip, scene.TxtTip.text);
        Assert.False(scene.GameStarted);

        // Setting this pref marks a repeat visit, and keepPrefs carries it into the reload. The
        // tap then starts play while the tip is still only partly typed.
        PlayerPrefs.SetInt("Level 01Tip", 1);
        World.Load(3, keepPrefs: true);
        scene = World.Get<SceneManagerScript>("SceneManager");
        Input.SetMouseButton(0, true);
        World.Until(() => scene.GameStarted, 0.2f);
        Assert.True(scene.TxtTip.text.Length < Scenes.Tip.Length);
    }

    [Fact]
    public void DeathShowsTheLoseScreenAndTheButtonsChangeScene()
    {
        var scene = World.StartLevel(4);
        var ui = World.Get<UI>("UI");
        ui.ButtonPause();
        Assert.True(Time.timeScale == 0 && scene.btnRestart.gameObject.activeSelf && !ui.panel_wlk.gameObject.activeSelf);
        ui.ButtonPause();
        Assert.True(Time.timeScale == 1 && !scene.btnRestart.gameObject.activeSelf && ui.panel_wlk.gameObject.activeSelf);
        ui.ButtonRestart();
        scene = Reloaded(scene);

        bool died = false;
        scene.GetComponent<EventsRegistry>().PlayerDiedEvent += (s, p) => died = true;
        scene.player.transform.position = new Vector3(-20, 0, -17);
        World.Until(() => !scene.player.isAlive, 8);
        // At death the animator must be off and the child rigidbody no longer kinematic. The lose
        // screen follows within 0.6 seconds.
        Assert.True(died && scene.player.Health == 0 && !scene.player.animator.enabled);
        Assert.False(scene.player.GetComponentInChildren<Rigidbody>().isKinematic);
        World.Run(0.6f);
        Assert.True(scene.txtLose.enabled && scene.txtLose.text == "You Lose!");
        Assert.True(scene.btnRestart.gameObject.activeSelf && scene.btnMenu.gameObject.activeSelf);
        World.Get<UI>("UI").ButtonRestartWhenDied();
        scene = Reloaded(scene);

        World.Until(() => scene.GameStarted, 1);
        var ads = scene.GetComponent<adsdemo>();
        Assert.True(ads.hasInterstitial());
        World.Get<UI>("UI").ButtonMenu();
        // Going to the menu must drop the loaded interstitial, and one step later the active scene
        // is build index 0.
        Assert.False(ads.hasInterstitial());
        World.Run(World.Step);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void NextLevelGoesOnAndTheLastLevelReloads()
    {
        World.Load(3);
        World.Get<UI>("UI").ButtonNextLevel();
        World.Run(0.1f);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        var scene = World.Get<SceneManagerScript>("SceneManager");
        // From scene 4 the next-level button must reload scene 4 rather than move on.
        World.Get<UI>("UI").ButtonNextLevel();
        Reloaded(scene);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }
}
