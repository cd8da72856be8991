/*
 * Checks that a ghost charge turns the player into a ghost with the ghost material and no damage
 * for GhostTime seconds, then back again, and that pressing the button with no charge changes
 * nothing.
 */
using UnityEngine;
using Xunit;

public class GhostTests
{
    [Fact]
    public void GhostButtonMakesThePlayerAGhostForGhostTime()
    {
        var scene = World.StartLevel(4);
        Player player = scene.player;
        var related = player.GetComponent<PlayerRelated>();
        var ghost = player.GetComponent<GhostSwitcher>();
        var body = player.GetComponentInChildren<SkinnedMeshRenderer>();
        // Placing the collectible gives one charge, which the press uses, leaving the counter text
        // at "0".
        World.Place("CollectibleGhost");
        World.Get<UI>("UI").ButtonGhost();
        World.Run(0.1f);
        Assert.True(player.isGhost);
        Assert.Equal("0", related.txtGhost.text);
        Assert.Same(player.GhostMaterial, body.sharedMaterial);

        player.transform.position = new Vector3(-40, 0, -30);
        World.Run(2);
        Assert.Equal(100, player.Health);
        // With the 0.1 and 2 seconds already run, this reaches 0.1 seconds past GhostTime, by
        // which point the ghost state and material must be gone.
        World.Run(ghost.GhostTime - 2);
        Assert.False(player.isGhost);
        Assert.NotSame(player.GhostMaterial, body.sharedMaterial);
    }

    [Fact]
    public void AGhostPressWithNoChargeLeftChangesNothing()
    {
        var scene = World.StartLevel(4);
        var related = scene.player.GetComponent<PlayerRelated>();
        var body = scene.player.GetComponentInChildren<SkinnedMeshRenderer>();
        World.Get<UI>("UI").ButtonGhost();
        World.Run(0.1f);
        Assert.False(scene.player.isGhost);
        Assert.Equal(0, related.GhostCount);
        Assert.NotSame(scene.player.GhostMaterial, body.sharedMaterial);
    }
}
