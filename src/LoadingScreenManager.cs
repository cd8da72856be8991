using UnityEngine.SceneManagement;

/// <summary>
/// Changes scene by build index.
/// </summary>
public static class LoadingScreenManager
{
    public static void LoadScene(int levelNum)
    {
        SceneManager.LoadScene(levelNum);
    }
}
