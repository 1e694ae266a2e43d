/*
 * Aura component that subscribes to the death event of each enemy that enters. If that enemy dies
 * inside the collider's bounds, it spawns a skeleton at its position on its path with a poof
 * effect. Leaving range or disabling the aura unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;

public class OcculistAura : Aura
{
    [SerializeField] private EnemyStats skeletonStats;
    [SerializeField] private VFX poofVfx;
    private List<Enemy> affectedEnemies = new List<Enemy>();
    private Collider myCollider;
    
    public EnemyCollider enemyCollider;
    public Transform skeltonSpawnPoint;
    
    private void Awake()
    {
        myCollider = GetComponent<Collider>();
    }

    public override void HandleEnemyEntrance(Enemy enemy)
    {
        enemy.health.onDeathGetEnemy += SummonSkeleton;
        affectedEnemies.Add(enemy);
    }

    public override void HandleEnemyExit(Enemy enemy)
    {
        enemy.health.onDeathGetEnemy -= SummonSkeleton;
        affectedEnemies.Remove(enemy);
    }

    private void SummonSkeleton(Enemy e)
    {
        // Dying skeletons never summon, so one death can't chain into more.
        if (e.stats.enemyLabel == "Skeleton") { return; }
        if (!affectedEnemies.Contains(e)) { return; }
        // Bounds is an axis-aligned box, so testing the enemy's center point against it confirms
        // the death happened within range.
        if (!myCollider.bounds.Contains(e.colliderModel.center.position)) { return; }
        
        Vector3 placement = e.transform.position;
        List<Vector3> deadPath = e.movement.path;
        GlobalEnemySpawner.I.SpawnEnemy(skeletonStats, placement, deadPath);
        poofVfx.Play(placement);
    }

    private void OnDisable()
    {
        for (int i = 0; i < affectedEnemies.Count; i++)
        {
            affectedEnemies[i].health.onDeathGetEnemy -= SummonSkeleton;
        }
        affectedEnemies.Clear();
    }
}
