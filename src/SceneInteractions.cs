/*
 * Static helpers that load a scene by its name or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneInteractions
{
    public static void GoToSceneString(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public static void Quit()
    {
        Application.Quit();
    }
}
