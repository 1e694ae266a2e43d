/*
 * Keeps a list of enemies inside this trigger, skipping dead ones, and also fliers when
 * includeFliers is off.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyCollector : MonoBehaviour
{
    public bool includeFliers = true;
    public List<Enemy> enemiesInRange;

    private void OnTriggerEnter(Collider other)
    {
        Enemy enemy;
        enemy = other.GetComponent<Enemy>();
        if (enemy == null || enemy.health.isDead || !includeFliers && enemy.stats.isFlier)
            return;
        enemiesInRange.Add(enemy);
    }

    private void OnTriggerExit(Collider other)
    {
        Enemy enemy;
        enemy = other.GetComponent<Enemy>();
        // Exit removes the enemy without the entry filters, and removing an enemy that is not in
        // the list changes nothing.
        if (enemy == null)
            return;
        enemiesInRange.Remove(enemy);
    }
}
