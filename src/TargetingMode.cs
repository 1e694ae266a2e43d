/*
 * Base for targeting modes. Each mode supplies a Label and GetTargets, and may call FilterEnemies
 * to split enemies into fliers and runners.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;

public abstract class TargetingMode : TargetingModifier
{
    public abstract string Label { get; }
    public List<Enemy> flierList = new List<Enemy>();
    public List<Enemy> runnerList = new List<Enemy>();
    public abstract List<Enemy> GetTargets(List<Enemy> enemiesInRange, int targetCount, MovementTargeting movementTargetType);
    public void FilterEnemies(List<Enemy> enemiesInRange)
    {
        // Both lists are shared fields, so every call discards the previous split.
        flierList.Clear();
        runnerList.Clear();
        for (int i = 0; i < enemiesInRange.Count; i++)
        {
            if (enemiesInRange[i].stats.isFlier) flierList.Add(enemiesInRange[i]);
            else runnerList.Add(enemiesInRange[i]);
        }
    }
}
