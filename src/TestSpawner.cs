/*
 * Singleton test harness that spawns enemies through GlobalEnemySpawner. Awake caches each entry's
 * WaitForSeconds and subscribes Spawn to its onSpawn event. Start waits a second, collects paths
 * tagged as runner or flier spawns, and then starts one loop per entry. While the global and
 * per-entry spawning flags are both set, each loop spawns the entry's enemy at the start of every
 * flier path or every runner path, then waits the entry's interval. An entry's Spawn call instead
 * queues a burst of spawnCount enemies on the first runner path.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class TestSpawner : MonoBehaviour
{
    [System.Serializable]
    public class EnemySpawn
    {
        public delegate void SpawnEvent(EnemySpawn s);
        public event SpawnEvent onSpawn;
        public bool spawning;
        public EnemyStats enemy;
        public float timeBetween;
        public int health;
        public float speed;
        public bool isElite;
        [Space]
        public int spawnCount;
        /// <summary>
        /// Built once from timeBetween in InitializeWaitTimes, so changing timeBetween afterwards
        /// does not change the delay.
        /// </summary>
        [HideInInspector]public WaitForSeconds waitTime;

        public void Spawn()
        {
            onSpawn?.Invoke(this);
            EnemyCollection.enemiesLeft++;
        }
    }

    public bool spawningEnemies;

    public List<EnemySpawn> enemies;
    private EnemyPath runnerPath;
    private EnemyPath flierPath;
    public List<EnemySpawner> spawners;
    public List<EnemyPath> runnerPaths;
    public List<EnemyPath> flierPaths;

    public static TestSpawner I;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;

        // Must run before any SpawnLoop or SpawnAmount, since both yield the cached waitTime.
        InitializeWaitTimes();

        for (int i = 0; i < enemies.Count; i++)
        {
            enemies[i].onSpawn += Spawn;
        }
    }

    private void Start()
    {
        StartCoroutine(StartDelay());
    }

    private void InitializeWaitTimes()
    {
        for (int i = 0; i < enemies.Count; i++)
        {
            enemies[i].waitTime = new WaitForSeconds(enemies[i].timeBetween);
        }
    }
    private void StartSpawnCoroutines()
    {
        for (int i = 0; i < enemies.Count; i++)
        {
            StartCoroutine(SpawnLoop(enemies[i]));
        }
    }

    IEnumerator StartDelay()
    {
        yield return new WaitForSeconds(1);
        SetSpawns();
        // SetSpawns appends to these lists, so index 0 is the first entry present: one assigned in
        // the inspector if any, otherwise the first tagged object found.
        runnerPath = runnerPaths[0];
        flierPath = flierPaths[0];
        StartSpawnCoroutines();
    }

    IEnumerator SpawnLoop(EnemySpawn enemy)
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            if (spawningEnemies && enemy.spawning)
            {
                // Clones enemy.enemy so the overrides below change only the copy; that one clone
                // is passed to SpawnEnemy for every path.
                var enemyToSpawn = Instantiate<EnemyStats>(enemy.enemy);
                enemyToSpawn.isElite = enemy.isElite;
                // A health or speed of zero or less keeps the clone's own value.
                if (enemy.health > 0)
                {
                    enemyToSpawn.health = enemy.health;
                }

                if (enemy.speed > 0)
                {
                    enemyToSpawn.speed = enemy.speed;
                }

                // A runner entry spawns once per runner path, so three runner paths yield three
                // enemies per interval.
                if (enemyToSpawn.isFlier)
                {
                    for (int j = 0; j < flierPaths.Count; j++)
                    {
                        GlobalEnemySpawner.I.SpawnEnemy(enemyToSpawn, flierPaths[j].path[0].transform.position, flierPaths[j].pathVector);
                    }
                    
                }
                else
                {
                    for (int p = 0; p < runnerPaths.Count; p++)
                    {
                        GlobalEnemySpawner.I.SpawnEnemy(enemyToSpawn, runnerPaths[p].path[0].transform.position, runnerPaths[p].pathVector);
                    } 
                }
            }
            // The loop yields on every pass, even while spawning is off, so the flags are
            // rechecked at the entry's interval.
            yield return enemy.waitTime;
        }
    }

    private void Spawn(EnemySpawn enemy)
    {
        // Each call starts its own coroutine, so overlapping calls run their bursts side by side.
        StartCoroutine(SpawnAmount(enemy));
    }

    IEnumerator SpawnAmount(EnemySpawn enemy)
    {
        for (int i = 0; i < enemy.spawnCount; i++)
        {
            var enemyToSpawn = Instantiate<EnemyStats>(enemy.enemy);
            if (enemy.health > 0)
            {
                enemyToSpawn.health = enemy.health;
            }
            if(enemy.speed > 0)
            {
                enemyToSpawn.speed = enemy.speed;
            }

            // Bursts always use runnerPath, which StartDelay assigns, so Spawn relies on
            // StartDelay having finished.
            GlobalEnemySpawner.I.SpawnEnemy(enemyToSpawn, runnerPath.path[0].transform.position, runnerPath.pathVector);

            yield return enemy.waitTime;
        }
    }

    private void SetSpawns()
    {
        // Runner spawn objects also add their parent EnemySpawner to spawners; flier objects add
        // only their path.
        GameObject[] runnerObs = GameObject.FindGameObjectsWithTag("Runner Spawn");
        GameObject[] flierObs = GameObject.FindGameObjectsWithTag("Flier Spawn");
        for (int i = 0; i < runnerObs.Length; i++)
        {
            runnerPaths.Add(runnerObs[i].GetComponent<EnemyPath>());
            spawners.Add(runnerObs[i].GetComponentInParent<EnemySpawner>());
        }
        for (int i = 0; i < flierObs.Length; i++)
        {
            flierPaths.Add(flierObs[i].GetComponent<EnemyPath>());
        }
        
    }

    public void SpawnWave(Wave wave)
    {
        EnemyCollection.enemiesLeft += 999;
        SpawnManager.I.StartSpawning(wave);
    }
}
