/*
 * Builds the level-select grid and keeps progress in PlayerPrefs: "TopLevelPlayed" holds the
 * highest unlocked build index and "PreviouslyPlayed" holds the last played one. Button i stands
 * for build index i + 3 and level number i + 1. Gameplay calls the static helpers to record
 * progress, and Start reads it back to unlock and highlight buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Levels : MonoBehaviour
{
    public Button Buttonprefab;
    void Start()
    { 
        ConstructsLevelsButtons();
    }

    public void Menu()
    {
        LoadingScreenManager.LoadScene(0);
    }

    void ConstructsLevelsButtons()
    {
        int lastTopLevelPlayed = GetTopLevelPlayed();
        // The unsaved default -1, or any value below 3, is raised to 3 so that level 1 stays
        // unlocked.
        if (lastTopLevelPlayed < 3)
        {
            lastTopLevelPlayed = 3;
        }
        int previouslyPlayed = GetPreviouslyPlayedLevelPlayed();

        // Converts a build index to a button index: a saved 5 gives 2, which enables levels 1 to
        // 3.
        lastTopLevelPlayed -= 3;

        for (int i = 0; i < 24; i++)
        {
            Button clone = Instantiate(Buttonprefab,gameObject.transform);
            btnLevel clonebtnLevel = clone.gameObject.GetComponent<btnLevel>();
            clonebtnLevel.SetText((i + 1).ToString());

            if (i <= lastTopLevelPlayed)
            {
                clonebtnLevel.SetEnabled(true);
                // Clearing enabled is what blocks the click in btnLevel; SetEnabled only toggles
                // the overlay image.
                clonebtnLevel.enabled = true;
            }
            else
            {
                clonebtnLevel.SetEnabled(false);
                clonebtnLevel.enabled = false;
            }

            // The default of -1 highlights nothing, and a saved 4 highlights button 1 (level 2).
            if (previouslyPlayed >= 3 && i == previouslyPlayed -3)
            {
                clonebtnLevel.SetHighlight(true);
            }
            else
            {
                clonebtnLevel.SetHighlight(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static bool isGameComplete()
    {
        int size = SceneManager.sceneCountInBuildSettings;
        return GetTopLevelPlayed() == size -1;
    }
    public static int GetPreviouslyPlayedLevelPlayed()
    {
        return PlayerPrefs.GetInt("PreviouslyPlayed", -1);
    }
    public static void RegisterCurrentAsPreviouslyPlayed()
    {
        int scene = SceneManager.GetActiveScene().buildIndex;
        PlayerPrefs.SetInt("PreviouslyPlayed", scene);
    }
    public static int GetTopLevelPlayed()
    {
        return PlayerPrefs.GetInt("TopLevelPlayed", -1);
    }
    public static void TryRegisterNextAsTopLevelPlayed()
    {
        int lastTopLevelPlayed = PlayerPrefs.GetInt("TopLevelPlayed", -1);
        int scene = SceneManager.GetActiveScene().buildIndex;
        int size = SceneManager.sceneCountInBuildSettings;

        // Writes only a scene that exists and is higher than the saved value: from scene 4 of 10
        // with 4 saved it stores 5, and on the last scene nothing changes.
        if ((scene + 1 < size) &&
            scene + 1 > lastTopLevelPlayed)
        {
            PlayerPrefs.SetInt("TopLevelPlayed", scene + 1);
        }
    }
    public static void TryRegisterCurrentAsTopLevelPlayed()
    {
        int lastTopLevelPlayed = PlayerPrefs.GetInt("TopLevelPlayed", -1);
        int scene = SceneManager.GetActiveScene().buildIndex;

        if (scene > lastTopLevelPlayed)
        {
            PlayerPrefs.SetInt("TopLevelPlayed", scene);
        }

    }
}
