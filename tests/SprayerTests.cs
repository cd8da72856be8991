/*
 * Walks the player into the freeze-gas sprayer's front and checks that he stays frozen in place.
 * He thaws within 0.5 s after the gas gives way to the flame, and then walks on. Finally he is
 * stood in the flame's reach until he dies.
 */
using UnityEngine;
using Xunit;

public class SprayerTests
{
    [Fact]
    public void GasFreezesWhileItsFrontCoversThePlayerThenTheFlameKills()
    {
        var scene = World.StartLevel(4);
        var gas = World.Get<FreezeGasSprayer>("FreezeGasSprayer");
        var flame = World.Get<FlameSprayer>("FlameSprayer");
        Player player = scene.player;
        System.Func<bool> frozen = () => player.animator.GetCurrentAnimatorStateInfo(0).IsName("Frozen");
        // Walking toward the nozzle, he meets the front 1.9 from it.
        player.transform.position = new Vector3(-30, 0, -17);
        World.Tap(new Vector3(-30, 0, -25));
        // The walk starts only once the gas is spraying, so the freeze lands between 0.3 and 0.5 s
        // after ButtonWalk.
        World.Until(() => gas.IsSpraying, 2);
        World.Get<UI>("UI").ButtonWalk();
        World.Run(0.3f);
        Assert.False(frozen());
        World.Run(0.2f);
        Assert.True(frozen());
        float z = player.transform.position.z;

        World.Until(() => flame.IsSpraying, 2);
        Assert.False(gas.IsSpraying);
        World.Run(0.3f);
        Assert.True(frozen() && player.transform.position.z == z);
        World.Run(0.2f);
        Assert.False(frozen());
        Assert.True(player.transform.position.z < z - 0.1f);
        World.Get<UI>("UI").ButtonStop();

        // A player placed at this point survives 0.3 s of flame but is dead by 0.7 s.
        player.transform.position = new Vector3(-20, 0, -11);
        World.Run(0.3f);
        Assert.True(player.isAlive);
        World.Run(0.4f);
        Assert.False(player.isAlive);
    }
}
