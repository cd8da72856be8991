/*
 * Checks the main menu's canvas switching, its review and drop-down handlers, and the share/rate
 * panel shown for a saved top level. It also checks that the share button's screenshot is written
 * as a PNG only after a frame has run.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuStartsOnTheMainCanvasAndSwitchesToTheLevels()
    {
        // Console output goes to a StringWriter so the log lines written at startup and by the
        // handlers can be searched. The real writer is put back before the asserts so failures
        // still print normally.
        TextWriter stdout = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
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
        Console.SetOut(stdout);
        // The log must hold the ad SDK's initialization line and the store page URL opened by the
        // review button.
        Assert.Contains("AppLovin stand-in initialized", output.ToString());
        Assert.Contains("OpenURL: market://details?id=", output.ToString());

        PlayerPrefs.SetInt("TopLevelPlayed", 6);
        World.Load(0, keepPrefs: true);
        Assert.True(World.Get<MainMenu>("MainMenu").panel_share_rate.gameObject.activeSelf);
    }

    [Fact]
    public void ShareSavesTheScreenAsAPngAtTheEndOfTheFrame()
    {
        World.Load(0);
        string path = Application.persistentDataPath + "/GameOverScreenShot/DiedScreenShot.png";
        if (File.Exists(path))
        {
            File.Delete(path);
        }
        World.Get<MainMenu>("MainMenu").OnShareButton();
        Assert.False(File.Exists(path));

        World.Run(World.Step);
        byte[] png = File.ReadAllBytes(path);
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[0..4]);
        // PNG stores width and height big-endian in bytes 16 to 23. Reading only the low two bytes
        // of each is enough for screen sizes below 65536.
        Assert.Equal(Screen.width, png[18] << 8 | png[19]);
        Assert.Equal(Screen.height, png[22] << 8 | png[23]);
    }
}
