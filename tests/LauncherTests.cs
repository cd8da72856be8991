/*
 * Checks that the level 4 launcher sweeps, turns within 10 degrees toward a player placed 8 across
 * and 12 forward, and kills them within 6 seconds. After a win it must stop firing at the same
 * spot.
 */
using UnityEngine;
using Xunit;

public class LauncherTests
{
    [Fact]
    public void LauncherSweepsSightsTurnsAndShootsUntilAWin()
    {
        var scene = World.StartLevel(4);
        var launcher = World.Get<Launcher>("Launcher");
        var spark = launcher.transform.Find("spark").GetComponent<ParticleSystem>();
        Vector3 forward = launcher.transform.forward;
        World.Run(0.5f);
        // Half a second of sweeping must turn the launcher more than 10 degrees.
        Assert.True(Vector3.Angle(forward, launcher.transform.forward) > 10);
        var player = scene.player;
        player.transform.position = launcher.transform.position + new Vector3(8, 0, 12);
        World.Until(() => !player.isAlive, 6);
        Assert.Equal(0, player.Health);
        // Revival must restore health to 100 while the launcher's spark keeps playing.
        player.RevivePLayer();
        Assert.Equal(100, player.Health);
        Assert.True(spark.isPlaying);
        Assert.True(Vector3.Angle(launcher.transform.forward, new Vector3(8, 0, 12)) < 10);

        scene = World.StartLevel(4);
        launcher = World.Get<Launcher>("Launcher");
        spark = launcher.transform.Find("spark").GetComponent<ParticleSystem>();
        // Winning before the player is placed must leave the spark off through 6 seconds in the
        // line of fire.
        World.Get<UI>("UI").Win();
        scene.player.transform.position = launcher.transform.position + new Vector3(8, 0, 12);
        World.Run(6);
        Assert.False(spark.isPlaying);
    }
}
