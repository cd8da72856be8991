/*
 * Checks in level 4 that a rewarded-video gadget offer appears between 4.8 and 5.3 seconds of
 * play, and that taking it hides the offer and grants one of that gadget about a second later. It
 * also checks that an emptied rewarded ad unit id fails the load with a message in the error text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdTests
{
    [Fact]
    public void PlayEarnsARewardedVideoOfferThatGivesItsGadget()
    {
        var scene = World.StartLevel(4);
        var rewards = scene.GetComponent<RewardVideoManager>();
        var related = scene.player.GetComponent<PlayerRelated>();
        Image[] icons = { rewards.imgGetMine, rewards.imgGetGhost, rewards.imgGetFreezeGas };
        Func<bool> offered = () => Array.Exists(icons, i => i.gameObject.activeSelf);
        World.Run(4.8f);
        Assert.False(offered());
        World.Until(offered, 0.5f);

        // The index is 1-based to match the button argument: the mine icon gives 1, ghost gives 2
        // and freeze gas gives 3, and count reads the matching PlayerRelated counter.
        int index = Array.FindIndex(icons, i => i.gameObject.activeSelf) + 1;
        Func<int> count = () => index == 1 ? related.MineCount : index == 2 ? related.GhostCount : related.FreezeGasCount;
        World.Get<UI>("UI").ButtonRewardVideoClick(index);
        Assert.False(offered());
        World.Run(0.9f);
        // The grant must land between 0.9 and 1.1 seconds after the click.
        Assert.Equal(0, count());
        World.Run(0.2f);
        Assert.Equal(1, count());
        World.Run(5);
        Assert.False(offered());
    }

    [Fact]
    public void FailedRewardedVideoLoadShowsItsMessage()
    {
        var scene = World.StartLevel(4);
        scene.GetComponent<adsdemo>().RewardedAdUnitId = "";
        World.Run(5.2f);
        Assert.Contains("Ad request can't be served", World.Get<UI>("UI").errorText.text);
    }
}
