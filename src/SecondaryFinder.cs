/*
 * Adds living fliers that enter its trigger to the primary beam finder's flier list, skips ones
 * already listed, and remembers the ones it added. On exit it removes only its own entries, and on
 * disable it removes every one it recorded from the primary list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SecondaryFinder : MonoBehaviour
{
    public BeamEnemyFinder primaryFinder;
    List<Enemy> myEnemies = new List<Enemy>();

    private void OnTriggerEnter(Collider other)
    {
        EnemyCollider enemyCollider = other.GetComponent<EnemyCollider>();
        if(enemyCollider == null || enemyCollider.enemy.health.isDead || !enemyCollider.enemy.stats.isFlier) //secondary only handles fliers
        {
            return;
        }

        Enemy enemy = enemyCollider.enemy;
        // An enemy the primary already lists is not recorded here, so this finder never removes
        // it.
        if (primaryFinder.flierList.Contains(enemy))
        {
            return;
        }

        myEnemies.Add(enemy);
        primaryFinder.flierList.Add(enemy);
    }

    private void OnTriggerExit(Collider other)
    {
        EnemyCollider enemyCollider = other.GetComponent<EnemyCollider>();
        if(enemyCollider == null) { return; }

        Enemy enemy = enemyCollider.enemy;
        // Exit removes only entries this finder added, leaving ones the primary finder
        // listed itself.
        if (myEnemies.Remove(enemy))
        {
            primaryFinder.flierList.Remove(enemy);
        }
    }

    private void OnDisable()
    {
        for(int i = 0; i < myEnemies.Count; i++)
        {
            primaryFinder.flierList.Remove(myEnemies[i]);
        }
    }
}
