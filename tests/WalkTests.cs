/*
 * Checks tap-to-walk. A tap on the ground plane sets a marker, and ButtonWalk moves the player
 * toward it. ButtonStop halts him and leaves a line from the marker to him, and walking again
 * finishes the trip. A tap before the game has started only starts the game and sets no marker.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class WalkTests
{
    [Fact]
    public void TapOnTheGroundThenWalkTakesThePlayerThere()
    {
        // Loads the level by hand with one frame, instead of World.Load's two, and rescales the
        // plane before more frames run. The camera bounds are read after that.
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Input.Reset();
        SceneManager.LoadScene(4);
        Engine.Frame(World.Step);
        GameObject.Find("Plane").transform.localScale = new Vector3(1000, 3000, 1);
        World.Run(0.2f);
        var cam = Camera.main.GetComponent<CameraScript>();
        Assert.Equal(new[] { -10f, 10, -30, 30 }, new[] { cam.Camera_Movement_Min_x, cam.Camera_Movement_Max_x, cam.Camera_Movement_Min_z, cam.Camera_Movement_Max_z });

        var scene = World.Get<SceneManagerScript>("SceneManager");
        Vector3 target = new Vector3(-6, 0, 4);
        World.Tap(target);
        Assert.True(scene.Marker.activeSelf && Vector3.Distance(target, scene.MarkerPosition.Value) < 0.01f);

        var ui = World.Get<UI>("UI");
        Transform player = scene.player.transform;
        ui.ButtonWalk();
        World.Run(1);
        ui.ButtonStop();
        World.Run(0.2f);
        Vector3 stopped = player.position, lift = new Vector3(0, 0.1f, 0);
        World.Run(0.5f);
        Assert.True(stopped == player.position && Vector3.Distance(stopped, target) > 1);
        var line = player.GetComponent<LineRenderer>();
        // Both line ends sit 0.1 above their ground points. The texture's x scale equals the line
        // length, so a 3-unit line gets a scale of 3.
        Assert.True(line.GetPosition(0) == target + lift && line.GetPosition(1) == stopped + lift);
        Assert.Equal(Vector3.Distance(stopped, target), line.material.mainTextureScale.x, 3);

        // A second ButtonWalk resumes toward the same marker, and the player ends in Idle on it.
        ui.ButtonWalk();
        World.Run(4);
        Assert.True(Vector3.Distance(target, player.position) < 0.01f);
        Assert.True(scene.player.animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
    }

    [Fact]
    public void TapOnTheGroundBeforeTheGameStartsSetsNoMarker()
    {
        World.Load(4);
        var scene = World.Get<SceneManagerScript>("SceneManager");
        Assert.False(scene.GameStarted);
        var tap = new PointerEventData { position = Camera.main.WorldToScreenPoint(new Vector3(-6, 0, 4)) };
        World.Get<PlatformMarkerScript>("Plane").OnPointerDown(tap);
        World.Run(0.5f);
        Assert.True(scene.GameStarted);
        Assert.Null(scene.MarkerPosition);
        Assert.False(scene.Marker.activeSelf);
    }
}
