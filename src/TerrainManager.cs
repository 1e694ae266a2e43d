/*
 * Keeps one terrain instance under this object: LoadTerrain destroys the current one, then
 * instantiates the given prefab as a child.
 */
using UnityEngine;

public class TerrainManager : MonoBehaviour, IResettable
{
    public GameObject currentTerrain;

    public void LoadTerrain(GameObject terrain)
    {
        Reset();
        
        currentTerrain = Instantiate(terrain, transform);
    }

    public void Reset()
    {
        if (currentTerrain != null)
        {
            Destroy(currentTerrain);
        }
    }
}
