/*
 * Plays diamond collection in levels 3 and 4 and counts the registry's collected and won events.
 * It checks the win screen, the saved top level, the fireworks and the launcher stopping, and that
 * winning can also come from the held cheat button or UI.Win.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class DiamondTests
{
    // As walking there would.
    [Fact]
    public void TheTenthDiamondWinsTheLevel()
    {
        var scene = World.StartLevel(3);
        var registry = World.Get<EventsRegistry>("SceneManager");
        int collected = 0, won = 0;
        registry.DiamondCollectedEvent += (s, p) => collected = p.Int_param;
        registry.PlayerWonEvent += (s, p) => won++;
        Player player = scene.player;
        // Only diamonds that can be collected are visited, by moving the player onto each one for
        // 0.1 seconds. That gives nine; the tenth comes from opening the cage with the red key.
        foreach (Diamond diamond in Object.FindObjectsOfType<Diamond>())
        {
            if (diamond.canCollect)
            {
                player.transform.position = diamond.transform.position;
                World.Run(0.1f);
            }
        }
        Assert.Equal(9, collected);
        Assert.Equal("9", scene.txtDiamonds.text);
        Assert.Equal(0, won);

        World.Place("KeyRed");
        World.Place("DiamondCage");
        World.Get<UI>("UI").ButtonKeys();
        World.Run(1.5f);
        Assert.Equal(10, collected);
        Assert.Equal(1, won);
        Assert.True(player.nav_agent.isStopped);
        Assert.True(World.Get<ZombieScript>("Zombie01").fsm.GetCurrentAnimatorStateInfo(0).IsName("Empty"));
        Assert.True(scene.txtWin.enabled && scene.txtWin.gameObject.activeSelf);
        Assert.Equal("You Win!", scene.txtWin.text);
        Assert.True(scene.btnNextLevel.gameObject.activeSelf && scene.btnMenu.gameObject.activeSelf);
        // Winning in scene 3 must store 4 as the top level played.
        Assert.Equal(4, PlayerPrefs.GetInt("TopLevelPlayed", -1));
        var fireworks = Assert.Single(Object.FindObjectsOfType<CFX_AutoDestructShuriken>());

        player.transform.position = new Vector3(-40, 0, -30);
        World.Run(2);
        Assert.False(GameObject.Find("Launcher").GetComponentInChildren<ParticleSystem>().isPlaying);
        Assert.True(fireworks != null);
        // A spot near the one that kills the player within 8 seconds in FlowTests must leave
        // health at 100 for 7.5 seconds once the level is won.
        player.transform.position = new Vector3(-20, 0, -15);
        World.Run(7.5f);
        Assert.Equal(100, player.Health);
    }

    [Fact]
    public void WinComesFromTheTenthDiamondOnwardsFromBtnChHeldEightSecondsAndFromUIWin()
    {
        var scene = World.StartLevel(4);
        int won = 0;
        World.Get<EventsRegistry>("SceneManager").PlayerWonEvent += (s, p) => won++;
        var cheat = World.Get<btnch>("BtnCh");
        // The button must be held for 8 seconds: there is no win at 7.9 seconds and one win by 8.1
        // seconds.
        cheat.OnPointerDown(new PointerEventData());
        World.Run(7.9f);
        Assert.Equal(0, won);
        World.Run(0.2f);
        Assert.Equal(1, won);
        cheat.OnPointerUp(new PointerEventData());

        World.Get<UI>("UI").Win();
        Assert.Equal(2, won);
        // After two wins from other sources, only the tenth diamond wins again. An eleventh
        // diamond leaves the count and text at 10 and adds no win.
        for (int i = 0; i < 9; i++)
        {
            scene.CollectDiamond();
        }
        Assert.Equal(2, won);
        scene.CollectDiamond();
        Assert.Equal(3, won);
        scene.CollectDiamond();
        Assert.Equal(10, scene.collectedDiamons);
        Assert.Equal("10", scene.txtDiamonds.text);
        Assert.Equal(3, won);
    }
}
