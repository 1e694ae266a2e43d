/*
 * Abstract base for every upgrade modifier asset, holding a list of Conditional checks that must
 * all pass for an enemy.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Modifier : ScriptableObject
{
    public List<Conditional> conditionals = new List<Conditional>();

    public bool ConditionalsFullfilled(Enemy enemy, float radius = 0)
    {
        for (int i = 0; i < conditionals.Count; i++)
        {
            // AoE conditionals need the hit radius, so they get a separate call.
            AoEConditional aoe = conditionals[i] as AoEConditional;
            if (aoe != null)
            {
                if (!aoe.ConditionFulfilled(enemy, radius))
                {
                    return false;
                }
            }
            else if (!conditionals[i].ConditionFulfilled(enemy))
            {
                return false;
            }
        }

        // An empty list passes every enemy; the first failure stops the loop.
        return true;
    }
}
