/*
 * On pickup, adds one to the collecting player's PlayerRelated.MineCount.
 */
using UnityEngine;

[SelectionBase]
public class CollectibleMine : CollectableBase
{
    protected override void OnCollected()
    {
        player.GetComponent<PlayerRelated>().MineCount += 1;
    }
}
