/*
 * Holds counts, stat assets and a spawn delay for three titan kinds, and caches the EliteScaler on
 * the same GameObject during Awake.
 */
using UnityEngine;

public class EliteSpawner : MonoBehaviour
{
    public int fireTitanCount;
    public int lightningTitanCount;
    public int windTitanCount;

    public EnemyStats fireTitanStats;
    public EnemyStats lightningTitanStats;
    public EnemyStats windTitanStats;

    public float titanSpawnDelay;


    private EliteScaler myEliteScaler;

    private void Awake()
    {
        myEliteScaler = GetComponent<EliteScaler>();
    }

    public void SpawnTitans()
    {
        
    }
}
