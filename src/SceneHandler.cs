/*
 * Loads a scene by name, or reloads whichever scene is active.
 */
using UnityEngine.SceneManagement;

public static class SceneHandler
{
    public static void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }

    public static void RestartLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
