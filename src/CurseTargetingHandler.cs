/*
 * Targeting that removes enemies already tracked as cursed before the base targeting chooses from
 * the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class CurseTargetingHandler : TargetingHandler
{
    private CurseTracker tracker;

    protected override void Start()
    {
        // The tracker is fetched before base.Start runs.
        tracker = GetComponent<CurseTracker>();

        base.Start();
    }

    public override List<Enemy> GetTargetFrom(List<Enemy> enemiesInRange)
    {
        // The removal edits the caller's list in place.
        RemoveCursedEnemies(enemiesInRange);
        return base.GetTargetFrom(enemiesInRange);
    }

    private void RemoveCursedEnemies(List<Enemy> enemiesInRange)
    {
        for (int i = 0; i < enemiesInRange.Count; i++)
        {
            if (tracker.cursedEnemies.Contains(enemiesInRange[i]))
            {
                // The post-decrement keeps the index on the element that shifted into the removed
                // slot.
                enemiesInRange.RemoveAt(i--);
            }
        }
    }
}
