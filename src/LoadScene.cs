using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the named scene after loadDelay seconds, starting automatically on start when loadOnStart
/// is set, or at once through ManualLoad; Unload frees assets that are no longer referenced.
/// </summary>
public class LoadScene : MonoBehaviour
{
    public string sceneName;
    public bool loadOnStart = false;
    public float loadDelay;

    void Start()
    {
        if (loadOnStart)
        {
            StartCoroutine(Load());
        }
    }

    public IEnumerator Load()
    {
        yield return new WaitForSeconds(loadDelay);

        SceneManager.LoadScene(sceneName);
    }

    public void ManualLoad()
    {
        SceneManager.LoadScene(sceneName);
    }

    public void Unload()
    {
        Resources.UnloadUnusedAssets();
    }
}
