/*
 * Remembers every enemy that the sibling OnHitHandler reports as hit, and raises onEnemyHitDeath
 * when one of them dies. Enemies that reach the end of the path are dropped without an event.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyHitDeathListener : MonoBehaviour
{
    private OnHitHandler myOnHitHandler;
    public List<Enemy> enemiesHit = new List<Enemy>();

    public delegate void EnemyHitDeathEvent(Enemy e);
    public event EnemyHitDeathEvent onEnemyHitDeath;

    private void Start()
    {
        myOnHitHandler = GetComponent<OnHitHandler>();
        myOnHitHandler.onEnemiesHit += AddEnemyToList;
    }

    private void Update()
    {
        for (int i = 0; i < enemiesHit.Count; i++)
        {
            if (enemiesHit[i].health.isDead)
                InvokeEnemyhitDeath(enemiesHit[i--]);
            else if (enemiesHit[i].movement.hasReachedPath)
                enemiesHit.RemoveAt(i--);
        }
    }

    private void AddEnemyToList(List<Enemy> enemyList)
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            // The Contains check keeps each enemy in the list only once.
            if (!enemiesHit.Contains(enemyList[i]))
                enemiesHit.Add(enemyList[i]);
        }
    }

    private void InvokeEnemyhitDeath(Enemy e)
    {
        onEnemyHitDeath?.Invoke(e);
        enemiesHit.Remove(e);
    }

    private void OnDestroy()
    {
        myOnHitHandler.onEnemiesHit -= AddEnemyToList;
    }
}
