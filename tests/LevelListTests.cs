/*
 * Drives the level list from the main menu scene. PlayerPrefs are seeded before the scene loads,
 * so the list reads them when it starts. The test then checks each button's label, lock and
 * highlight, the way back to the menu, and that only an unlocked button loads its level.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelListTests
{
    /// <summary>
    /// Opens the level canvas through the main menu, runs one frame after the switch, and returns
    /// the list's child at the given index as a level button.
    /// </summary>
    static btnLevel OpenLevels(int button)
    {
        World.Get<MainMenu>("MainMenu").OnPlayButton();
        World.Run(World.Step);
        return World.Get<Levels>("Levels").transform.GetChild(button).GetComponent<btnLevel>();
    }

    [Fact]
    public void LevelButtonsUnlockUpToTheTopLevelAndLoadTheirLevel()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("TopLevelPlayed", 4);
        PlayerPrefs.SetInt("PreviouslyPlayed", 3);
        // keepPrefs stops World.Load from clearing the two values just set.
        World.Load(0, keepPrefs: true);
        OpenLevels(0);
        var levels = World.Get<Levels>("Levels");
        Assert.Equal(24, levels.transform.childCount);
        for (int i = 0; i < 24; i++)
        {
            var button = levels.transform.GetChild(i).GetComponent<btnLevel>();
            Assert.Equal((i + 1).ToString(), button.GetComponentInChildren<Text>().text);
            Assert.Equal(i <= 1, button.enabled);
            Assert.Equal(i > 1, button.imgDisabled.gameObject.activeSelf);
            Assert.Equal(i == 0, button.imgHighlight.gameObject.activeSelf);
        }
        Assert.True(Levels.isGameComplete());

        var menu = World.Get<MainMenu>("MainMenu");
        levels.Menu();
        World.Run(0.1f);
        // A reloaded scene holds a new MainMenu object, so NotSame shows that Menu() reloaded the
        // menu scene within 0.1 s.
        Assert.NotSame(menu, World.Get<MainMenu>("MainMenu"));

        OpenLevels(1).OnPointerDown(new PointerEventData());
        World.Run(World.Step);
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LockedLevelButtonDoesNothing()
    {
        World.Load(0);
        OpenLevels(1).OnPointerDown(new PointerEventData());
        World.Run(World.Step);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(World.Get<Levels>("Levels"));
    }
}
