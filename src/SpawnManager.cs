/*
 * Spawns each wave's enemies from spawn tiles as coroutines and keeps the counts in
 * EnemyCollection in step. StartSpawning starts one coroutine per pack, per elite pack and, on
 * event waves, per extra event enemy. Each coroutine waits its delay, then spawns across its tile
 * list in turn. The spawning flag and StopAllCoroutines end them all when the game ends or a
 * checkpoint loads. A checkpoint load also re-sorts the ground tiles so the alpha tile comes
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoBehaviour, IResettable
{
    public List<SpawnTile> groundSpawns = new List<SpawnTile>();
    public List<SpawnTile> flierSpawns = new List<SpawnTile>();
    public List<SpawnEnemiesMod.EnemyCounts> eventEnemies = new List<SpawnEnemiesMod.EnemyCounts>();

    private WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();
    /// <summary>
    /// Cleared by StopSpawning; the coroutines check it between steps so they can quit.
    /// </summary>
    private bool spawning = false;

    public static SpawnManager I;
    public MapLoader mapLoader;
    public EliteScaler eliteScaler;

    void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    public void CheckEnemyCount()
    {
        int count = EnemyCollection.enemiesLeft;
        int unspawned = EnemyCollection.leftToSpawn;
        Debug.Log($"There are {count} enemies left.");
        Debug.Log($"Enemies still waiting to be spawned: {unspawned}.");
        Debug.Log($"List size is {EnemyCollection.enemyCollection.Count}.");
        Debug.Log($"Enemies still in the collection:");
        for (int i = 0; i < EnemyCollection.enemyCollection.Count; i++)
        {
            Debug.Log($"{EnemyCollection.enemyCollection[i]}.");
        }
    }

    private void Start()
    {
        // These subscriptions are removed in OnDestroy; the first sort also runs once here.
        GameEndHandler.I.onGameEnd += StopSpawning;
        CheckpointLoader.I.onLoadCheckpoint += StopSpawning;
        CheckpointLoader.I.onLoadCheckpoint += StartSortSpawns;
        StartSortSpawns();
    }
    private void StartSortSpawns()
    {
        StartCoroutine(SortSpawns());
    }

    public void StartSpawning(Wave wave)
    {
        spawning = true;
        // Every pack starts at once, and each pack's own spawnDelay staggers them.
        for (int i = 0; i < wave.packs.Count; i++)
        {
            StartCoroutine(SpawnPack(wave.packs[i]));
        }
        for (int i = 0; i < wave.elites.Count; i++)
        {
            StartCoroutine(SpawnPack(wave.elites[i], true));
        }
        
        if (EventWaveManager.I.waveIsEvent)
        {
            for (int i = 0; i < eventEnemies.Count; i++)
            {
                StartCoroutine(SpawnEventEnemy(eventEnemies[i]));
            }
        }
    }
    private void StopSpawning()
    {
        spawning = false;
        StopAllCoroutines();
    }
    private IEnumerator SpawnPack(Pack pack, bool isElite = false)
    {
        // Delays count each fixed step as 0.02 seconds instead of reading elapsed time; e.g. a
        // spawnDelay of 1 takes 50 fixed steps.
        float waitTime = 0f;
        while (waitTime < pack.spawnDelay)
        {
            yield return fixedWait;
            waitTime += 0.02f;
            if (!spawning)
            {
                yield break;
            }
        }

        int spawnCount = pack.amountToSpawn;
        bool isFlier = pack.enemyType.isFlier;

        // Fliers use the flier tiles and all other enemies use the ground tiles.
        List<SpawnTile> spawns = isFlier ? flierSpawns : groundSpawns;
        while (spawning && spawnCount > 0)
        {
            if (!spawning)
            {
                yield break;
            }

            // Spawns one enemy per tile per pass, in list order; e.g. 5 enemies on 2 tiles come
            // from tiles 0, 1, 0, 1, 0, with timeBetweenSpawns after each but the last.
            for (int i = 0; i < spawns.Count; i++)
            {
                if (!spawning)
                {
                    yield break;
                }

                Enemy e = spawns[i].spawner.SpawnEnemy(isFlier);

                EnemyStats adjustedStats = pack.enemyType;
                // Stage scaling is applied to the pack's stats; for elites the result is then
                // replaced by the elite scaler's version built from pack.enemyType.
                if (adjustedStats.scalesToStage)
                {
                    adjustedStats.ScaleToStage(WaveManager.I.selectedLevel.stageNumber);
                }
                if (isElite)
                {
                    adjustedStats = eliteScaler.ScaleEliteStats(pack.enemyType);
                }

                EnemyStatSetter.I.SetStats(e, adjustedStats);

                // Each spawn takes one off the count of enemies still due.
                EnemyCollection.leftToSpawn--;

                // Leaves the tile pass as soon as the last enemy spawns, so no wait follows it.
                if (--spawnCount == 0)
                {
                    break;
                }

                waitTime = 0;
                while (waitTime < pack.timeBetweenSpawns)
                {
                    yield return fixedWait;
                    waitTime += 0.02f;
                }
            }
        }
    }

    private IEnumerator SpawnEventEnemy(SpawnEnemiesMod.EnemyCounts e)
    {
        // With no spawn tile of their kind none can spawn, so they leave the count made at wave
        // start, before the other enemies can all die.
        if ((e.enemy.isFlier ? flierSpawns : groundSpawns).Count == 0)
        {
            EnemyCollection.leftToSpawn -= e.count;
            yield break;
        }
        float waitTime = 0f;
        // Event enemies wait a fixed 5 seconds, 250 fixed steps, before their first spawn.
        while (waitTime < 5f)
        {
            yield return fixedWait;
            waitTime += 0.02f;
            if (!spawning)
            {
                yield break;
            }
        }

        int spawnCount = e.count;
        bool isFlier = e.enemy.isFlier;
        // The gap between event spawns comes from the entry's own spawnDelay.
        float delay = e.spawnDelay;

        List<SpawnTile> spawns = isFlier ? flierSpawns : groundSpawns;
        while (spawning && spawnCount > 0)
        {
            if (!spawning)
            {
                yield break;
            }

            for (int i = 0; i < spawns.Count; i++)
            {
                if (!spawning)
                {
                    yield break;
                }

                Enemy enemy = spawns[i].spawner.SpawnEnemy(isFlier);
                EnemyStatSetter.I.SetStats(enemy, e.enemy);
                EnemyCollection.leftToSpawn--;

                if (--spawnCount == 0)
                {
                    break;
                }

                waitTime = 0;
                while (waitTime < delay)
                {
                    yield return fixedWait;
                    waitTime += 0.02f;
                }
            }
        }
    }

    private IEnumerator SortSpawns()
    {
        yield return new WaitForEndOfFrame();

        if (!mapLoader.map.setAlphaSpawn)
        {
            // Keep the order of the enemy spawns as we put it in Unity, for arena things like the surge queen.
            yield break;
        }

        List<SpawnTile> sortedGroundSpawnTiles = new List<SpawnTile>();

        // Grab the alpha enemy's spawn index if this is a map we set the alpha spawn on.
        MapScriptable map = mapLoader.map;
        // The alpha tile goes first when the tile at alphaSpawnIndex has a SpawnTile child. The
        // other tiles follow in their original order with no duplicate.
        SpawnTile alphaTile =
            HexGrid.inst.TileAt(map.alphaSpawnIndex).GetComponentInChildren<SpawnTile>();
        if (alphaTile != null)
        {
            sortedGroundSpawnTiles.Add(alphaTile);
        }
        
        for (int i = 0; i < groundSpawns.Count; i++)
        {
            if (!sortedGroundSpawnTiles.Contains(groundSpawns[i]))
            {
                // Add all of the other spawn tiles in that weren't the alpha enemy's in their normal order.
                sortedGroundSpawnTiles.Add(groundSpawns[i]);
            } 
        }

        // Assigns a new list object, so anything still holding the old list keeps the unsorted
        // order.
        groundSpawns = sortedGroundSpawnTiles;
    }

    /// <summary>
    /// Empties the shared enemy list and zeroes both counters.
    /// </summary>
    public void Reset()
    {
        EnemyCollection.enemyCollection.Clear();
        EnemyCollection.enemiesLeft = 0;
        EnemyCollection.leftToSpawn = 0;
    }
    /// <summary>
    /// Removes the three handlers added in Start.
    /// </summary>
    private void OnDestroy()
    {
        GameEndHandler.I.onGameEnd -= StopSpawning;
        CheckpointLoader.I.onLoadCheckpoint -= StopSpawning;
        CheckpointLoader.I.onLoadCheckpoint -= StartSortSpawns;
    }
}
