/*
 * Tests thrown gadgets. The noise maker needs a ground marker, lands near it and draws one zombie
 * to investigate. The freeze gas freezes a zombie in range for FreezeTime, tints its skin, then
 * restores its color and behavior.
 */
using UnityEngine;
using Xunit;

public class ThrowTests
{
    /// <summary>
    /// Returns the first of four state names that the zombie's fsm Animator is in on layer 0, or an
    /// empty string for any other state.
    /// </summary>
    static string State(string zombie)
    {
        var fsm = World.Get<ZombieScript>(zombie).fsm;
        foreach (string s in new[] { "Roaming", "ChasePlayer", "Investigate", "Freeze" })
        {
            if (fsm.GetCurrentAnimatorStateInfo(0).IsName(s)) return s;
        }
        return "";
    }

    [Fact]
    public void NoiseMakerLandsAtTheMarkerAndSendsTheNearestZombie()
    {
        var scene = World.StartLevel(4);
        var related = MineTests.PickUp(scene, "CollectibleNoiseMaker");
        Vector3 target = new Vector3(10, 0, 14);
        // The marker is tapped before the button is pressed, because without a marker nothing is
        // thrown and no charge is spent, as the next test shows.
        World.Run(3);
        World.Tap(target);
        World.Get<UI>("UI").ButtonNoiseMaker();
        Assert.Equal(0, related.NoiseMakerCount);
        World.Run(0.4f);
        var noise = GameObject.Find("noiseMakers").transform.GetChild(0);
        var zombie = World.Get<ZombieScript>("Zombie01");
        World.Until(() => State("Zombie01") != "Roaming", 3);
        // Zombie02 staying in Roaming shows that the noise draws only Zombie01.
        Assert.Equal("Roaming", State("Zombie02"));
        World.Until(() => State("Zombie01") == "Investigate", 1);
        World.Run(2);
        Assert.True(Vector3.Distance(target, noise.position) < 1);
        // The zombie's agent heads to within 3 units of where the noise maker came to rest, and
        // that spot is within 1 unit of the tap.
        Assert.True(Vector3.Distance(zombie.nav_agent.destination, noise.position) < 3);
    }

    [Fact]
    public void NoiseMakerWithNoMarkerSpendsNothing()
    {
        var scene = World.StartLevel(4);
        var related = MineTests.PickUp(scene, "CollectibleNoiseMaker");
        World.Get<UI>("UI").ButtonNoiseMaker();
        World.Run(1);
        Assert.Equal(1, related.NoiseMakerCount);
        Assert.Equal(0, GameObject.Find("noiseMakers").transform.childCount);
    }

    [Fact]
    public void FreezeGasFreezesZombiesInRangeForFreezeTime()
    {
        var scene = World.StartLevel(4);
        var related = MineTests.PickUp(scene, "CollectibleFreezeGas");
        var zombie = World.Get<ZombieScript>("Zombie01");
        var skin = zombie.transform.Find("ZombieModel").GetComponent<SkinnedMeshRenderer>();
        Color color = skin.materials[0].color;
        zombie.transform.position = new Vector3(0, 0, 12);
        World.Tap(new Vector3(0, 0, 10));
        World.Get<UI>("UI").ButtonFreezeGas();
        Assert.Equal(0, related.FreezeGasCount);
        World.Until(() => zombie.isFrozen, 4);
        Assert.Equal(1, GameObject.Find("FreezeGases").transform.childCount);
        Assert.False(World.Get<ZombieScript>("Zombie02").isFrozen);
        World.Run(0.1f);
        Assert.Equal("Freeze", State("Zombie01"));
        Assert.Equal(zombie.skinCrazyColor, skin.materials[0].color);
        // After the earlier 0.1 s, FreezeTime minus 0.3 s still finds the zombie frozen. 0.5 s
        // more passes the end, restores the original skin color and returns it to Roaming.
        World.Run(zombie.FreezeTime - 0.3f);
        Assert.True(zombie.isFrozen);
        World.Run(0.5f);
        Assert.False(zombie.isFrozen);
        Assert.Equal(color, skin.materials[0].color);
        Assert.Equal("Roaming", State("Zombie01"));
    }
}
