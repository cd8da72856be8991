/*
 * A pickup that adds one to the player's PlayerRelated TeleportPointCount when collected.
 */
using UnityEngine;

public class CollectibleTeleport : CollectableBase {

    protected override void OnCollected()
    {
        player.GetComponent<PlayerRelated>().TeleportPointCount++;

    }

}
