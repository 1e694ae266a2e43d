/*
 * Singleton that spawns a pooled enemy at any position with a copy of the given path, or an empty
 * one if none is given, and applies the given stats at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalEnemySpawner : MonoBehaviour
{
    [SerializeField] Enemy enemyPf;

    public static GlobalEnemySpawner I;

    private void Awake()
    {
        if(I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    public Enemy SpawnEnemy(EnemyStats enemyStats, Vector3 pos, List<Vector3>path)
    {
        Enemy enemy = enemyPf.Get<Enemy>();
        enemy.gameObject.transform.position = pos;
        enemy.movement.path = path != null ? new List<Vector3>(path) : new List<Vector3>();
        EnemyStatSetter.I.SetStats(enemy, enemyStats);
        return enemy;
    }
}
