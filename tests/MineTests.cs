/*
 * Covers land mines: a pickup adds a charge, and the UI button spends it and lays a mine after a
 * delay. A mine does not go off before it is armed. Once it blasts, it kills a zombie and the
 * player, flings a bone, and sets off a barrel and nearby mines in a chain.
 */
using UnityEngine;
using Xunit;

public class MineTests
{
    /// <summary>
    /// Moves the named pickup onto the player, rather than the player onto it, and runs 0.1 s of
    /// frames so the pickup can register.
    /// </summary>
    internal static PlayerRelated PickUp(SceneManagerScript scene, string pickup)
    {
        GameObject.Find(pickup).transform.position = scene.player.transform.position;
        World.Run(0.1f);
        return scene.player.GetComponent<PlayerRelated>();
    }

    /// <summary>
    /// Instantiates the player's mine prefab directly, without spending a charge or going through
    /// the UI delay.
    /// </summary>
    static LandMine Lay(PlayerRelated related, float x, float z)
    {
        return Object.Instantiate(related.minePrefab, new Vector3(x, 0, z), Quaternion.identity).GetComponent<LandMine>();
    }

    [Fact]
    public void ButtonMineLaysAMineThatBlastsAndChains()
    {
        var scene = World.StartLevel(4);
        var related = PickUp(scene, "CollectibleMine");
        Assert.Equal(1, related.MineCount);
        World.Get<UI>("UI").ButtonMine();
        Assert.Equal(0, related.MineCount);
        var mines = GameObject.Find("mines").transform;
        // The mine is not yet under the mines parent at 0.66 s, but it is by 0.76 s, placed at (0,
        // 0, 1.2).
        World.Run(0.66f);
        Assert.Equal(0, mines.childCount);
        World.Run(0.1f);
        var mine = mines.GetChild(0).GetComponent<LandMine>();
        Assert.True(Vector3.Distance(new Vector3(0, 0, 1.2f), mine.transform.position) < 0.01f);
        LandMine near = Lay(related, -4, 1.2f), far = Lay(related, 6, 10);
        var barrel = World.Get<explBarrel>("Barrel");
        barrel.transform.position = new Vector3(0, 0, 5);
        // 3.2 s lets the laid mines reach their triggerd state before the zombie is moved onto the
        // first one.
        World.Run(3.2f);
        Assert.True(mine.triggerd && near.triggerd);

        var zombie = World.Get<ZombieScript>("Zombie01");
        var bone = zombie.transform.Find("Armature").GetComponentInChildren<Rigidbody>();
        var shooter = World.Get<ZombieScript>("Zombie02");
        shooter.transform.position = new Vector3(-8, 0, 12);
        zombie.transform.position = new Vector3(0.9f, 0, 1.2f);
        World.Run(0.04f);
        Assert.True(mine.exploded);
        Assert.False(zombie.isAlive);
        Assert.True(bone.velocity.x > 0);
        Assert.False(scene.player.isAlive);
        Assert.True(shooter.isAlive);
        // The chain takes time: the barrel and the near mine go off within a further 0.3 s, and
        // the far mine only after another 0.3 s.
        World.Run(0.3f);
        Assert.True(barrel.exploded);
        Assert.False(shooter.isAlive);
        Assert.True(near.exploded);
        Assert.False(far.exploded);
        World.Run(0.3f);
        Assert.True(far.exploded);
    }

    [Fact]
    public void MineButtonWithNoChargeSpendsAndLaysNothing()
    {
        var scene = World.StartLevel(4);
        World.Get<UI>("UI").ButtonMine();
        World.Run(1);
        Assert.Equal(0, scene.player.GetComponent<PlayerRelated>().MineCount);
        Assert.Equal(0, GameObject.Find("mines").transform.childCount);
    }

    [Fact]
    public void MineNotYetArmedDoesNotGoOff()
    {
        var scene = World.StartLevel(4);
        var mine = Lay(scene.player.GetComponent<PlayerRelated>(), 0, 5);
        var zombie = World.Get<ZombieScript>("Zombie01");
        zombie.transform.position = new Vector3(0.9f, 0, 5);
        World.Run(2.5f);
        Assert.False(mine.exploded);
        Assert.True(zombie.isAlive);
    }
}
