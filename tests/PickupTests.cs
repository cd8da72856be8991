/*
 * Moves the player onto each of five gadget pickups in turn. Each pickup must take its HUD counter
 * from 0 to 1 and move the Animator above that counter from Idle to the count state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PickupTests
{
    [Fact]
    public void EachGadgetPickupAddsOneChargeShownAndPlayedInItsHudCount()
    {
        var scene = World.StartLevel(4);
        var related = scene.player.GetComponent<PlayerRelated>();
        string[] pickups = { "CollectibleMine", "CollectibleNoiseMaker", "CollectibleFreezeGas", "CollectibleGhost", "CollectibleTeleport" };
        Text[] counts = { related.txtButtonMine, related.txtButtonNoiseMaker, related.txtButtonFreezeGas, related.txtGhost, related.txtTeleports };
        for (int i = 0; i < pickups.Length; i++)
        {
            Animator image = counts[i].GetComponentInParent<Animator>();
            Assert.Equal("0", counts[i].text);
            Assert.True(image.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
            // Unlike MineTests.PickUp, here the player is moved to the pickup. 0.2 s lets the
            // trigger and the animation change happen.
            scene.player.transform.position = GameObject.Find(pickups[i]).transform.position;
            World.Run(0.2f);
            Assert.Equal("1", counts[i].text);
            Assert.True(image.GetCurrentAnimatorStateInfo(0).IsName("count"));
        }
    }
}
