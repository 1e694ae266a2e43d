/*
 * Static helpers that gather enemies inside a sphere using Unity's non-allocating overlap query,
 * then pick the nearest one or chain from enemy to enemy. Both GetEnemiesIn overloads keep only
 * live, spawned enemies. They drop fliers unless includeFliers is set or the enemy's anyCanTarget
 * is true. GetClosestEnemy builds on the list-filling overload, and GetEnemiesBounced builds on
 * GetClosestEnemy. All of these share the static buffers and lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class AreaOfEffect
{
    /// <summary>
    /// Each buffer holds at most 1000 overlaps, and colliders past that are not reported.
    /// </summary>
    static Collider[] cols = new Collider[1000];
    static Collider[] cols2 = new Collider[1000];
    static List<Enemy> closestList = new List<Enemy>();
    static List<Enemy> exclusionList = new List<Enemy>();

    /// <summary>
    /// This overload returns a fresh list on every call and resolves each collider with
    /// GetComponent.
    /// </summary>
    public static List<Enemy> GetEnemiesIn(Vector3 center, float radius, bool includeFliers = false)
    {
        int detects = Physics.OverlapSphereNonAlloc(center, radius, cols);
        var list = new List<Enemy>();
        EnemyCollider col;
        for(int i = 0; i < detects; i++)
        {
            col = cols[i].GetComponent<EnemyCollider>();
            if(col != null && !col.enemy.health.isDead)
            {
                if (includeFliers || !col.enemy.stats.isFlier || col.enemy.anyCanTarget)
                {
                    if (col.enemy.movement.spawned)
                    {
                        list.Add(col.enemy);
                    }
                }
            }            
        }
        return list;
    }
    /// <summary>
    /// This overload appends to the caller's list without clearing it and resolves colliders
    /// through EnemyColliderManager.
    /// </summary>
    public static void GetEnemiesIn(Vector3 center, float radius, List<Enemy> enemies, bool includeFliers = false)
    {
        int detects = Physics.OverlapSphereNonAlloc(center, radius, cols2);
        EnemyCollider col;
        for (int i = 0; i < detects; i++)
        {
            col = EnemyColliderManager.I.GetCollider(cols2[i]);
            if (col != null && !col.enemy.health.isDead)
            {
                if (includeFliers || !col.enemy.stats.isFlier || col.enemy.anyCanTarget)
                {
                    if (col.enemy.movement.spawned)
                    {
                        enemies.Add(col.enemy);
                    }
                }
            }
        }
    }
    public static Enemy GetClosestEnemy(Vector3 center, float radius, List<Enemy> excludeList = null, bool includeFliers = false, bool preferSameMoveType = false, bool typeIsFlier = false)
    {
        closestList.Clear();
        GetEnemiesIn(center, radius, closestList, includeFliers);
        if (excludeList != null)
        {
            for (int i = 0; i < excludeList.Count; i++)
            {
                if (closestList.Contains(excludeList[i]))
                {
                    closestList.Remove(excludeList[i]);
                    i--;
                }
            }
        }
        // Enemies whose isFlier differs from typeIsFlier are dropped outright, so the result can
        // be null even with other enemies in range.
        if (preferSameMoveType)
        {
            for (int i = 0; i < closestList.Count; i++)
            {
                if (closestList[i].stats.isFlier != typeIsFlier)
                {
                    closestList.RemoveAt(i--);
                }
            }
        }
        if (closestList.Count == 0)
        {
            return null;
        }
        // Only a strictly smaller distance replaces the current pick, so ties keep the earlier
        // enemy.
        Enemy e = closestList[0];
        for (int i = 1; i < closestList.Count; i++)
        {
            float dist = Vector3.Distance(e.transform.position, center);
            if (Vector3.Distance(closestList[i].transform.position, center) < dist)
            {
                e = closestList[i];
            }
        }
        return e;
    }
    /// <summary>
    /// This returns the shared exclusionList: enemyToExclude first, then up to count enemies, each
    /// the closest within bounceRange of the previous one. For example, count 3 with only two
    /// reachable enemies gives three items. The next call overwrites the list.
    /// </summary>
    public static List<Enemy> GetEnemiesBounced(Vector3 center, int count, float bounceRange, Enemy enemyToExclude, bool includeFliers = false)
    {
        exclusionList.Clear();
        exclusionList.Add(enemyToExclude);
        for (int i = 0; i < count; i++)
        {
            Enemy e = GetClosestEnemy(center, bounceRange, exclusionList, includeFliers);
            if (e == null)
            {
                return exclusionList;
            }
            exclusionList.Add(e);
            // The next search is centred on the enemy just added.
            center = e.colliderModel.center.position;
        }
        return exclusionList;
    }
}
