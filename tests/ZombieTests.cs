/*
 * Covers zombie behavior on levels 3 and 4. It follows the fsm Animator through roaming, chase,
 * attack and back, and checks hearing range, the sight cone mesh and losing a ghosted player. It
 * also checks joining another chaser, shooting from afar, the music that stops once both zombies
 * have taken damage, and the roaming point lookup.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ZombieTests
{
    /// <summary>
    /// Reads the fsm Animator, which holds states such as Roaming and ChasePlayer, apart from the
    /// animator that plays the body's walk.
    /// </summary>
    static bool In(ZombieScript z, string state)
    {
        return z.fsm.GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    [Fact]
    public void ZombieRoamsThenSeesChasesAndKillsThePlayer()
    {
        var scene = World.StartLevel(3);
        var z = World.Get<ZombieScript>("Zombie01");
        // Right after the start the fsm is in Empty and must reach Roaming within 0.1 s. The body
        // animation then reaches walk toward (40, 0, 30).
        Assert.True(In(z, "Empty"));
        World.Until(() => In(z, "Roaming"), 0.1f);
        World.Until(() => z.animator.GetCurrentAnimatorStateInfo(0).IsName("walk"), 4);
        Assert.Equal(new Vector3(40, 0, 30), z.nav_agent.destination);

        // Placing the player 8 units straight ahead must start a chase within 0.5 s, at the faster
        // speed.
        scene.player.transform.position = z.transform.position + z.transform.forward * 8;
        World.Until(() => In(z, "ChasePlayer"), 0.5f);
        Assert.True(z.inFasterSpeed);
        World.Until(() => In(z, "AttackPlayer"), 5);
        // The attack sets the player's Freeze flag, and the kill happens within 2.5 units. The
        // zombie then returns to Roaming and kills the revived player again.
        Assert.True(scene.player.Freeze);
        World.Until(() => !scene.player.isAlive, 2);
        Assert.True(z.GetPlayerEnemyDistance() <= 2.5f);
        World.Until(() => In(z, "Roaming"), 1);
        scene.player.RevivePLayer();
        World.Until(() => !scene.player.isAlive, 5);

        // A zombie that starts before there is a player ticks on without him.
        scene.player.gameObject.SetActive(false);
        Object.Instantiate(z);
        // stderr is captured for one frame, and the copy's first frame must log nothing that
        // mentions UpdateTracking.
        var log = new System.IO.StringWriter();
        var stderr = System.Console.Error;
        System.Console.SetError(log);
        World.Run(World.Step);
        System.Console.SetError(stderr);
        Assert.DoesNotContain("UpdateTracking", log.ToString());
    }

    [Fact]
    public void SightConeHasATriangleForEveryPairOfRayEnds()
    {
        World.Load(4);
        // 30 triangles fan out from vertex 0 across 31 ray ends. Measured with atan2(x, z) in mesh
        // space, the first end lies at -50 degrees and the last at 50.
        Mesh mesh = World.Get<ZombieScript>("Zombie01").GetComponentInChildren<MeshFilter>().mesh;
        Vector3[] v = mesh.vertices;
        int[] t = mesh.triangles;
        Assert.Equal(32, v.Length);
        Assert.Equal(90, t.Length);
        for (int i = 0; i < 30; i++)
        {
            Assert.Equal(new[] { 0, i + 1, i + 2 }, t.Skip(3 * i).Take(3));
        }
        Assert.Equal(-50, Mathf.Atan2(v[1].x, v[1].z) * Mathf.Rad2Deg, 2);
        Assert.Equal(50, Mathf.Atan2(v[31].x, v[31].z) * Mathf.Rad2Deg, 2);
    }

    [Fact]
    public void HearsAWalkingPlayerOnlyWithinSixUnits()
    {
        var scene = World.StartLevel(3);
        var z = World.Get<ZombieScript>("Zombie01");
        Player player = scene.player;
        // At (30, 0, 27) the player goes unnoticed. Walking at z 23 he makes sound but is still
        // not heard, and at z 25 he is heard within 0.1 s, so the hearing edge lies between those
        // points.
        player.transform.position = new Vector3(30, 0, 27);
        World.Run(0.2f);
        Assert.True(In(z, "Roaming"));

        World.Tap(new Vector3(-6, 0, 4));
        World.Get<UI>("UI").ButtonWalk();
        player.transform.position = new Vector3(30, 0, 23);
        World.Run(0.3f);
        Assert.True(player.IsMakingSound());
        Assert.True(In(z, "Roaming"));
        player.transform.position = new Vector3(30, 0, 25);
        World.Until(() => In(z, "ChasePlayer"), 0.1f);
    }

    [Fact]
    public void LosesAGhostInvestigatesWhereItLastSawHimThenRoams()
    {
        var scene = World.StartLevel(3);
        var z = World.Get<ZombieScript>("Zombie01");
        Vector3 seen = new Vector3(30, 0, 38);
        scene.player.transform.position = seen;
        World.Until(() => In(z, "ChasePlayer"), 0.5f);

        // The ghost charge is added directly rather than picked up, and the ghosted player is
        // moved to the origin.
        scene.player.GetComponent<PlayerRelated>().GhostCount++;
        World.Get<UI>("UI").ButtonGhost();
        scene.player.transform.position = Vector3.zero;
        World.Until(() => In(z, "Investigate"), 0.5f);
        World.Until(() => In(z, "Roaming"), 9);
        // Investigating ends with the zombie at the point where it last saw the player, and the
        // player is still alive.
        Assert.True(Vector3.Distance(seen, z.transform.position) < 0.1f);
        Assert.True(scene.player.isAlive);
    }

    [Fact]
    public void ZombieThatSeesAnotherChasingJoins()
    {
        var scene = World.StartLevel(4);
        var z1 = World.Get<ZombieScript>("Zombie01");
        var z2 = World.Get<ZombieScript>("Zombie02");
        World.Run(1);
        scene.player.transform.position = new Vector3(34, 0, 40);
        World.Until(() => In(z1, "ChasePlayer"), 0.5f);
        World.Until(() => In(z2, "ChasePlayer"), 0.5f);
        Assert.Same(z1, z2.detectedChasingZombie);
        // Zombie02 joins because it sees Zombie01 chasing, not the player, since its own sight
        // check returns 0.
        Assert.Equal(0, z2.GetComponentInChildren<ZombieSightObject>().CheckForPlayer_Sight(scene.player, z2));
    }

    [Fact]
    public void Zombie02ShootsThePlayerFromAfar()
    {
        var scene = World.StartLevel(4);
        var z2 = World.Get<ZombieScript>("Zombie02");
        World.Run(1);
        scene.player.transform.position = new Vector3(33, 0, 27);
        World.Until(() => In(z2, "AttackPlayer"), 0.5f);
        World.Until(() => !scene.player.isAlive, 1);
        // The kill comes from more than 10 units away, with the right hand's particle effect
        // playing.
        Assert.True(z2.GetPlayerEnemyDistance() > 10);
        Assert.True(z2.rightHandBone.GetComponentInChildren<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void ZombiesMusicStopsWhenAllAreDead()
    {
        World.StartLevel(4);
        var music = World.Get<AudioSource>("zombies");
        Assert.True(music.isPlaying);
        World.Get<ZombieScript>("Zombie01").AddDamage(100);
        // With only Zombie01 damaged the music plays on. Once Zombie02 is damaged too, the music
        // stops within 1.1 s.
        World.Run(1.1f);
        Assert.True(music.isPlaying);
        World.Get<ZombieScript>("Zombie02").AddDamage(100);
        World.Run(1.1f);
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void RoamingPointsWithinReachNearestFirst()
    {
        World.Load(4);
        // Searching from (34, 0, 39) returns two points ordered by distance: (40, 0, 40) is about
        // 6.1 away and (30, 0, 30) about 9.8.
        var points = World.Get<RoamingPointsParent>("RoamingPoints").GetNearbyRoamingPoints(new Vector3(34, 0, 39), 10, 5);
        Assert.Equal(new[] { new Vector3(40, 0, 40), new Vector3(30, 0, 30) }, points.Select(p => p.transform.position));
    }
}
