/*
 * One frame after Start, this spawns every listed prefab at the scene root, but only when the
 * difficulty's disarray state equals checkForDisarray.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisarrayTerrain : MonoBehaviour
{
    public bool checkForDisarray;

    public List<GameObject> objectsToSpawn;
    
    void Start()
    {
        StartCoroutine(SpawnLoop());
    }
    private IEnumerator SpawnLoop()
    {
        // The check waits one frame, so it runs after the other Start calls of this frame.
        yield return null;

        if(DifficultyManager.I.IsInDisarray() != checkForDisarray)
            yield break;

        for (int i = 0; i < objectsToSpawn.Count; i++)
        {
            Instantiate(objectsToSpawn[i]);
        }
    }
}
