/*
 * Exposes an owner's liveness and the offsets that sight rays add.
 */
using UnityEngine;

public interface IZombieSightObjectParent
{
    Vector3 Enemy_sightOffset { get; }

    Vector3 Player_sightOffset { get; }

    bool isAlive { get; }

    Vector3 Zombies_sightOffset { get; }
}
