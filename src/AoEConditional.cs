/*
 * An area test that passes when any enemy within a radius of the given enemy's center meets the
 * inner condition.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Conditional", menuName = "Conditionals/AoE")]
public class AoEConditional : Conditional
{
    public Conditional condition;
    List<Enemy> enemies = new List<Enemy>();

    /// <summary>
    /// Without a radius this overload always fails, so callers must use the radius version.
    /// </summary>
    public override bool ConditionFulfilled(Enemy enemy)
    {
        return false;
    }

    public bool ConditionFulfilled(Enemy enemy, float aoeRadius)
    {
        // The list is reused across calls and is emptied first.
        enemies.Clear();
        // A zero radius logs an error and fails.
        if (aoeRadius == 0)
        {
            Debug.LogError("Error: calculating aoe conditional with a radius of 0");
            return false;
        }
        AreaOfEffect.GetEnemiesIn(enemy.colliderModel.center.position, aoeRadius, enemies);
        // This returns true on the first enemy that passes.
        for (int i = 0; i < enemies.Count; i++)
        {
            if (condition.ConditionFulfilled(enemies[i]))
                return true;
        }
        return false;
    }
}
