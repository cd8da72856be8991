/*
 * Checks the key flow in level 4: a red key opens the diamond cage for one diamond, and a blue key
 * opens the gate once the player has walked up to it. A ghost touching the zombie takes its green
 * key. A gate held open by a zombie closes 5 seconds after the zombie dies and then blocks a
 * walking player.
 */
using UnityEngine;
using Xunit;

public class KeyTests
{
    [Fact]
    public void KeysOpenTheCageAndTheGateAndAGhostTakesTheZombiesKey()
    {
        var scene = World.StartLevel(4);
        var related = scene.player.GetComponent<PlayerRelated>();
        var ui = World.Get<UI>("UI");
        World.Place("KeyRed");
        Assert.Equal(1, related.KeyRedCount);
        Assert.Equal("1", related.txtKeysRed.text);
        World.Place("DiamondCage");
        Assert.True(World.Get<DiamondCage>("DiamondCage").GetComponentInChildren<SpriteRenderer>().enabled);
        ui.ButtonKeys();
        World.Run(1.5f);
        Assert.Equal(0, related.KeyRedCount);
        // Opening the cage takes up to 1.5 seconds and must use the red key and add one diamond.
        Assert.Equal(1, scene.collectedDiamons);

        World.Place("KeyBlue");
        scene.player.transform.position = new Vector3(0, 0, -24);
        World.Tap(new Vector3(0, 0, -40));
        ui.ButtonWalk();
        // The player walks toward z -40 until the closed gate stops it, and there the gate's key
        // sign must show.
        World.Until(() => scene.player.nav_agent.isStopped, 4);
        Assert.True(World.Get<gate>("Gate").GetComponentInChildren<SpriteRenderer>().enabled);
        ui.ButtonKeys();
        Assert.True(World.Get<gate>("Gate").isOpen);
        Assert.True(World.Get<Animator>("gatedoor2").GetBool("doorOpen"));
        Assert.Equal(0, related.KeyBlueCount);

        World.Place("CollectibleGhost");
        ui.ButtonGhost();
        World.Place("Zombie01");
        Assert.Equal(1, related.KeyGreenCount);
    }

    [Fact]
    public void AGateClosesFiveSecondsAfterNobodyHoldsItThenStopsAPathingPlayer()
    {
        var scene = World.StartLevel(4);
        // A gate whose watcher starts before the scene manager has its player.
        var first = World.Get<gate>("Gate");
        scene.player = null;
        // Destroying the original leaves the copy as the only gate.
        var gate = Object.Instantiate(first, first.transform.position, first.transform.rotation);
        Object.Destroy(first.gameObject);
        var zombie = World.Get<ZombieScript>("Zombie01");
        zombie.transform.position = gate.transform.position;
        // The zombie standing in the gate holds it open. Killing it must leave the gate open 4.6
        // seconds later and drop a green key, then closed by 5.2 seconds.
        World.Run(0.1f);
        Assert.True(gate.isOpen);
        zombie.AddDamage(100);
        World.Run(4.5f);
        Assert.True(gate.isOpen);
        Assert.Equal(KeyType.green, GameObject.Find("Keys").GetComponentInChildren<Key>().type);
        World.Run(0.6f);
        Assert.False(gate.isOpen);

        // scene.player was set to null above, so this relies on it being filled in again during
        // the runs.
        Player player = scene.player;
        player.transform.position = new Vector3(0, 0, -24);
        World.Tap(new Vector3(0, 0, -40));
        World.Get<UI>("UI").ButtonWalk();
        World.Run(4);
        // Walking from z -24 toward -40 must stop at z -27.2, within 0.1, in front of the closed
        // gate.
        Assert.Equal(-27.2f, player.transform.position.z, 0.1f);
        Assert.True(player.nav_agent.isStopped);
    }
}
