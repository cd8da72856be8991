/*
 * Follows one teleport charge. The first button press places one teleporter and half-fills the
 * timer, and the second press places its partner. Stepping onto the first teleporter moves the
 * player to the second, and the pair is removed once TeleportTime runs out.
 */
using UnityEngine;
using Xunit;

public class TeleportTests
{
    [Fact]
    public void ATeleporterPairMovesThePlayerAcrossUntilTeleportTime()
    {
        var scene = World.StartLevel(4);
        Player player = scene.player;
        var related = player.GetComponent<PlayerRelated>();
        var ui = World.Get<UI>("UI");
        var pair = World.Get<Teleports>("ParentTeleports");
        World.Place("CollectibleTeleport");
        ui.ButtonTeleporter();
        World.Run(0.5f);
        Assert.Equal(1, pair.transform.childCount);
        Assert.Equal(0, related.TeleportPointCount);
        Assert.Equal(0.5f, pair.TeleportTimerImage.fillAmount);

        player.transform.position = new Vector3(12, 0, -2);
        player.transform.rotation = Quaternion.Euler(0, 180, 0);
        ui.ButtonTeleporter();
        World.Run(0.5f);
        Assert.Equal(2, pair.transform.childCount);
        Assert.Equal(new Vector3(12, 0, -2), player.transform.position);
        Assert.True(pair.TeleportTimerImage.fillAmount > 0.95f);

        Vector3 far = pair.transform.GetChild(1).position;
        player.transform.position = pair.transform.GetChild(0).position;
        World.Run(0.5f);
        Assert.Equal(far, player.transform.position);
        // Counting from the second placement, TeleportTime minus 1 s has passed here, which leaves
        // the fill between 0.01 and 0.1. 1.5 s more passes the limit and both teleporters are
        // removed.
        World.Run(pair.TeleportTime - 2);
        Assert.Equal(2, pair.transform.childCount);
        Assert.InRange(pair.TeleportTimerImage.fillAmount, 0.01f, 0.1f);
        World.Run(1.5f);
        Assert.Equal(0, pair.transform.childCount);
        Assert.Equal(0, pair.TeleportTimerImage.fillAmount);
    }
}
