using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class WalkTests
{
    [Fact]
    public void J5_TapOnTheGroundThenWalkTakesThePlayerThere()
    {
        var scene = World.StartLevel();
        Vector3 target = new Vector3(-6, 0, 4);
        var tap = new PointerEventData { position = Camera.main.WorldToScreenPoint(target) };
        World.Get<PlatformMarkerScript>("Plane").OnPointerDown(tap);
        World.Run(0.1f);
        Assert.True(scene.Marker.activeSelf);
        Assert.True(Vector3.Distance(target, scene.MarkerPosition.Value) < 0.01f);

        World.Get<UI>("UI").ButtonWalk();
        World.Run(4);
        Assert.True(Vector3.Distance(target, scene.player.transform.position) < 0.01f);
        Assert.True(scene.player.animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
    }
}
