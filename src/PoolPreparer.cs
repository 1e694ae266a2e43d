using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// At the end of the first frame, creates a pool for each assigned prefab through Pool.GetPool,
/// logging and skipping null entries. It then stops all Master Audio sound and starts the playlist
/// selector's delayed initialization.
/// </summary>
public class PoolPreparer : MonoBehaviour
{
    [SerializeField] 
    private PooledMonoBehaviour[] prefabs;
    [SerializeField] 
    private int initialPoolSize = 100;

    public GameObject playlistSelectorObj;
    public PlaylistSelector playlistSelector;

    void Awake()
    {
        StartCoroutine(PreparePool());
    }

    IEnumerator PreparePool()
    {
        yield return new WaitForEndOfFrame();

        foreach(var prefab in prefabs)
        {
            if(prefab == null)
            {
                Debug.LogError("Null prefab in PoolPreparer");
                continue;
            }

            // Entries without a PooledMonoBehaviour component are logged and skipped rather than
            // pooled.
            PooledMonoBehaviour poolComponent = prefab.GetComponent<PooledMonoBehaviour>();
            if (poolComponent == null)
            {
                Debug.LogError("Prefab does not contain an IPoolable and can't be pooled");
                continue;
            }

            Pool.GetPool(poolComponent);
        }
        Debug.Log("pool complete");

        // Audio is stopped only after every pool exists, and the playlist starts after that.
        DarkTonic.MasterAudio.MasterAudio.StopEverything();
        StartCoroutine(playlistSelector.DelayedInitialize());

    }
}
