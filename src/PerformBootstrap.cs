/*
 * Before the first scene loads, makes sure the scene named "Bootstrap" is loaded, adding it
 * additively so the scenes already loading stay in place.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class PerformBootstrap
{
    const string SceneName = "Bootstrap";

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void Execute()
    {
        int count = SceneManager.sceneCount;
        for (int i = 0; i < count; i++)
        {
            // If the scene is already loaded, it is not added a second time.
            if (SceneManager.GetSceneAt(i).name == SceneName)
                return;
        }

        SceneManager.LoadScene(SceneName, LoadSceneMode.Additive);
    }
}
