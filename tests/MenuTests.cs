using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void J1_MenuStartsOnTheMainCanvasAndSwitchesToTheLevels()
    {
        World.Load(0);
        var menu = World.Get<MainMenu>("MainMenu");
        Assert.True(menu.mainMenuCanvas.gameObject.activeSelf);
        Assert.False(menu.levelsCanvas.gameObject.activeSelf);
        Assert.False(menu.panel_share_rate.gameObject.activeSelf);

        menu.OnPlayButton();
        Assert.False(menu.mainMenuCanvas.gameObject.activeSelf);
        Assert.True(menu.levelsCanvas.gameObject.activeSelf);

        menu.OnBackButton();
        Assert.True(menu.mainMenuCanvas.gameObject.activeSelf);
        Assert.False(menu.levelsCanvas.gameObject.activeSelf);
        menu.OnReviewButton();
        menu.OnDropDown(1);

        PlayerPrefs.SetInt("TopLevelPlayed", 6);
        World.Load(0, keepPrefs: true);
        Assert.True(World.Get<MainMenu>("MainMenu").panel_share_rate.gameObject.activeSelf);
    }
}
