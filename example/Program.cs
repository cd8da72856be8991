/*
 * Boots the game without a player, in the engine's order: Register fills the build settings, scene
 * 0 loads, and every later step is a call to Frame, which advances one fixed Step. Main calls the
 * game's own UI handlers in the order a player would, with Run between them so the newly loaded
 * objects get frames to start. Frame is also the only output point. It reports each scene change,
 * then each enabled, non-empty Text whose value differs from what was last printed for it.
 * shownScene and shownTexts hold that printed state between frames.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game as the engine does (scene 0, then frames at a fixed step) and plays a short session as a player
/// would: Play, the level-1 button, a tap to end the intro, a tap on the ground away from the player, Walk. It
/// prints what the game shows as it changes.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds per frame. Run(0.5f) advances roughly 25 frames, since the loop adds 0.02 each time
    /// until it reaches 0.5.
    /// </summary>
    public const float Step = 0.02f;
    /// <summary>
    /// Starts at -1 so the first Frame, with scene 0 active, differs from it and prints "scene 0
    /// loaded".
    /// </summary>
    static int shownScene = -1;
    /// <summary>
    /// Last printed value per Text component. It is cleared on every scene change, so texts in a
    /// new scene print afresh.
    /// </summary>
    static readonly Dictionary<Text, string> shownTexts = new Dictionary<Text, string>();

    public static void Main()
    {
        // Must come before LoadScene(0), because LoadScene looks scenes up by index in the list
        // that Register fills.
        Scenes.Register();
        SceneManager.LoadScene(0);
        Run(0.5f);
        Console.WriteLine("> Play");
        GameObject.Find("MainMenu").GetComponent<MainMenu>().OnPlayButton();
        Run(0.5f);
        Console.WriteLine("> level 1");
        // Scenes.Menu gives "Levels" no children, so this first child is a button made during the
        // frames of the previous Run.
        GameObject.Find("Levels").transform.GetChild(0).GetComponent<btnLevel>().OnPointerDown(new PointerEventData());
        Run(0.5f);
        // Looked up only after the level has loaded and run half a second, since the object
        // belongs to the level scene.
        var scene = GameObject.Find("SceneManager").GetComponent<SceneManagerScript>();
        // The wait grows with the tip text. "Find ten diamonds." has 18 characters, so 18 * 0.05 +
        // 5.5 = 6.4 seconds, which is about 320 frames.
        Run(Scenes.Tip.Length * 0.05f + 5.5f);
        Console.WriteLine("> tap");
        // The button stays down for as many frames as it takes the scene to report GameStarted,
        // then it is released.
        Input.SetMouseButton(0, true);
        while (!scene.GameStarted)
        {
            Frame();
        }
        Input.SetMouseButton(0, false);
        Vector3 target = new Vector3(-6, 0, 4);
        Console.WriteLine("> tap the ground at " + target);
        // The world point is turned into a screen position through the main camera, so the
        // ground's handler gets the same data a real tap would give.
        var tap = new PointerEventData { position = Camera.main.WorldToScreenPoint(target) };
        GameObject.Find("Plane").GetComponent<PlatformMarkerScript>().OnPointerDown(tap);
        Run(0.1f);
        Console.WriteLine("> Walk");
        GameObject.Find("UI").GetComponent<UI>().ButtonWalk();
        Transform player = scene.player.transform;
        // Stops once the player is within 0.01 units of the target, or after 499 frames (about 10
        // seconds). A position is printed every 25 frames, which is every 0.5 seconds.
        for (int i = 1; i < 500 && Vector3.Distance(player.position, target) > 0.01f; i++)
        {
            Frame();
            if (i % 25 == 0)
            {
                Console.WriteLine("player at " + player.position);
            }
        }
        Run(0.5f);
        Console.WriteLine("player stands at " + player.position);
    }

    static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Step)
        {
            Frame();
        }
    }

    static void Frame()
    {
        Engine.Frame(Step);
        int index = SceneManager.GetActiveScene().buildIndex;
        // Change of scene is detected by comparing build indices. The old scene's Text objects are
        // then forgotten.
        if (index != shownScene)
        {
            shownScene = index;
            shownTexts.Clear();
            Console.WriteLine("scene " + index + " loaded");
        }
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            // Empty or disabled texts are skipped and not stored. If a text is emptied and then
            // refilled with its old value, the stored copy still matches, so it is not printed
            // again.
            if (text.enabled && text.text.Length > 0 && (!shownTexts.TryGetValue(text, out string shown) || shown != text.text))
            {
                shownTexts[text] = text.text;
                Console.WriteLine(text.name + ": " + text.text);
            }
        }
    }
}
