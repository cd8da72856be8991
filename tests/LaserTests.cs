/*
 * Checks in level 4 how lasers and zombies react: a lit beam sends the zombie to the hit point,
 * and an alarm while the main laser is off leaves it roaming. Alarm sounds must come once per 3
 * seconds with no listener and stop while the player is a ghost.
 */
using UnityEngine;
using Xunit;

public class LaserTests
{
    [Fact]
    public void LitLaserSendsTheNearestListeningZombie()
    {
        var scene = World.StartLevel(4);
        var laser = World.Get<LaserBeam>("Laser");
        var z = World.Get<ZombieScript>("Zombie01");
        World.Until(() => !laser.on, 2);
        scene.player.transform.position = new Vector3(-20, 0, 10);
        // The alarm is triggered while the main laser is off, and the zombie must keep roaming.
        World.Until(() => World.Get<LaserBeam>("AlarmLaser1").on, 2);
        Assert.False(laser.on);
        Assert.True(z.fsm.GetCurrentAnimatorStateInfo(0).IsName("Roaming"));

        World.Until(() => laser.on, 5);
        // Once the main laser is lit, the zombie must begin chasing within 0.1 seconds, aimed at
        // (-20.5, 1, 10).
        World.Until(() => z.isChasing(), 0.1f);
        Assert.True(Vector3.Distance(new Vector3(-20.5f, 1, 10), z.playerTrackedPosition) < 0.01f);

        // Sent to the beam's hit point, 1 above the ground, the zombie arrives on the ground below it.
        scene.player.transform.position = new Vector3(0, 0, -40);
        z.transform.position = new Vector3(-16.5f, 0, 10);
        // Only the ground-plane distance is checked, because the target point is 1 above the
        // ground.
        World.Until(() => new Vector2(z.transform.position.x + 20.5f, z.transform.position.z - 10).magnitude < 0.01f, 4);
        Assert.Equal(0f, z.transform.position.y);
    }

    [Fact]
    public void AlarmsComeOncePer3sAsASoundWithNoListenerAndNeverForAGhost()
    {
        var scene = World.StartLevel(4);
        var laser = World.Get<LaserBeam>("Laser");
        laser.play_time_1 = laser.play_time_2 = laser.play_time_3 = true;
        // Killing the zombie leaves the alarm nobody to send, so it must come out as a sound
        // event.
        World.Get<ZombieScript>("Zombie01").AddDamage(100);
        int sounds = 0;
        World.Get<EventsRegistry>("SceneManager").SoundEvent += (s, p) => sounds++;
        scene.player.transform.position = new Vector3(-20, 0, 10);
        World.Run(2.9f);
        // The first sound must come within 2.9 seconds and the second by 3.1 seconds.
        Assert.Equal(1, sounds);
        World.Run(0.2f);
        Assert.Equal(2, sounds);

        scene.player.GetComponent<PlayerRelated>().GhostCount++;
        World.Get<UI>("UI").ButtonGhost();
        // A ghost in the alarm for 3.5 seconds must add no sound.
        World.Run(3.5f);
        Assert.Equal(2, sounds);
    }
}
