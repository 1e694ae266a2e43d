/*
 * The targeting rule for a sniper. After ineligible, conditional and dead enemies are filtered
 * out, the current mode is asked for a single lead target. If that lead is a flier, the mode is
 * asked again for targetCount air targets. Otherwise the one-target list is returned, so
 * targetCount applies only when the lead is a flier.
 */
using System.Collections.Generic;
using UnityEngine;

public class SniperTargetingHandler : TargetingHandler
{
    public override List<Enemy> GetTargetFrom(List<Enemy> enemiesInRange)
    {
        if (onlyTargetsFliers)
        {
            RemoveRunners(enemiesInRange);
        }
        else if (!canTargetFliers)
        {
            RemoveFliers(enemiesInRange);
        }

        RemoveConditionals(enemiesInRange);
        RemoveDead(enemiesInRange);
        List<Enemy> targets = modes[modeIndex].GetTargets(enemiesInRange, 1, movementTargetType);

        // When no eligible enemy remains, the empty list is returned.
        if(targets.Count == 0)
        {
            return targets;
        }

        if (targets[0].stats.isFlier)
        {
            return modes[modeIndex].GetTargets(enemiesInRange, targetCount, MovementTargeting.Air);
        }

        return targets;
    }
}
