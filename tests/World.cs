using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts scenes through the example's scene code, the way the engine does, and runs frames.
/// </summary>
public static class World
{
    public const float Step = 0.02f;

    /// <summary>
    /// Loads a scene from cleared input, and PlayerPrefs unless kept; its scripts have woken and started.
    /// The scene left before runs its last frame out first (an empty one is loaded), so it writes no
    /// PlayerPrefs after they are cleared.
    /// </summary>
    public static void Load(int buildIndex, bool keepPrefs = false)
    {
        Scenes.Register();
        Input.Reset();
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
        Engine.Frame(Step);
        if (!keepPrefs)
        {
            PlayerPrefs.DeleteAll();
        }
        SceneManager.LoadScene(buildIndex);
        Engine.Frame(Step);
        Engine.Frame(Step);
    }

    /// <summary>
    /// Loads a level and plays its intro to the end with a tap, so the game has started.
    /// </summary>
    public static SceneManagerScript StartLevel(int buildIndex = 3)
    {
        Load(buildIndex);
        var scene = Get<SceneManagerScript>("SceneManager");
        Input.SetMouseButton(0, true);
        Until(() => scene.GameStarted, 20);
        Input.SetMouseButton(0, false);
        return scene;
    }

    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Step)
        {
            Engine.Frame(Step);
        }
    }

    /// <summary>
    /// Runs frames until the condition holds, failing after the given seconds.
    /// </summary>
    public static void Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; !condition(); t += Step)
        {
            Assert.True(t < seconds, "timed out");
            Engine.Frame(Step);
        }
    }

    /// <summary>
    /// Puts the player on the named object and lets the triggers act.
    /// </summary>
    public static void Place(string objectName)
    {
        Get<Player>("player").transform.position = GameObject.Find(objectName).transform.position;
        Run(0.1f);
    }

    /// <summary>
    /// Taps the ground at the point and lets the marker show.
    /// </summary>
    public static void Tap(Vector3 ground)
    {
        Get<PlatformMarkerScript>("Plane").OnPointerDown(new PointerEventData { position = Camera.main.WorldToScreenPoint(ground) });
        Run(0.1f);
    }

    public static T Get<T>(string objectName)
    {
        return GameObject.Find(objectName).GetComponent<T>();
    }
}
