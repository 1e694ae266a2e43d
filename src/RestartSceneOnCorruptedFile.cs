/*
 * On start, tests whether the saved player progress loads and, if the load throws, reloads the
 * active scene once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartSceneOnCorruptedFile : MonoBehaviour
{
    /// <summary>
    /// Static, so the flag survives the scene reload; the second Start returns early, giving at
    /// most one restart per run.
    /// </summary>
    private static bool hasRestarted;

    void Start()
    {
        RestartScene();
    }

    private void RestartScene()
    {
        if (hasRestarted)
        {
            Debug.Log("already restarted");
            return;
        }

        hasRestarted = true;

        try
        {
            ES3.Load<PlayerProgData>("myPlayerProgress");
        }
        catch
        {
            Debug.Log("restarting");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
}
