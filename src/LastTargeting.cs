using I2.Loc;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks the targetCount enemies farthest from the base (largest distToBase).
/// </summary>
[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Targeting/Mode/Last")]
public class LastTargeting : TargetingMode
{
    public override string Label => LocalizationManager.GetTranslation("TARGETINGMODE.LAST", true);

    /// <summary>
    /// Reused between calls; the returned list is overwritten on the next call.
    /// </summary>
    List<Enemy> enemies = new List<Enemy>();
    List<Enemy> lockedFliers = new List<Enemy>();
    List<Enemy> lockedRunners = new List<Enemy>();
    List<Enemy> listToCheck = new List<Enemy>();

    public override List<Enemy> GetTargets(List<Enemy> enemiesInRange, int targetCount, MovementTargeting movementTargetType)
    {
        // Caller's list returned unchanged when every enemy fits.
        if (enemiesInRange.Count <= targetCount) return enemiesInRange;

        enemies.Clear();
        lockedFliers.Clear();
        lockedRunners.Clear();
        // Preferred movement type is taken first and locked; the other type fills any spare slots.
        if (movementTargetType == MovementTargeting.Air)
        {
            FilterEnemies(enemiesInRange);
            if (flierList.Count == targetCount) return flierList;
            else if (flierList.Count > targetCount)
            {
                enemiesInRange = flierList;
            }
            else
            {
                for (int i = 0; i < flierList.Count; i++)
                {
                    enemies.Add(flierList[i]);
                    lockedFliers.Add(flierList[i]);
                }
                enemiesInRange = runnerList;
            }
        }
        else if (movementTargetType == MovementTargeting.Ground)
        {
            FilterEnemies(enemiesInRange);
            if (runnerList.Count == targetCount) return runnerList;
            else if (runnerList.Count > targetCount)
            {
                enemiesInRange = runnerList;
            }
            else
            {
                for (int i = 0; i < runnerList.Count; i++)
                {
                    enemies.Add(runnerList[i]);
                    lockedRunners.Add(runnerList[i]);
                }
                // Example: 3 runners, 1 flier, Ground, targetCount 4 takes the early return; with
                // targetCount 3 and 2 runners, both lock in and one flier is added.
                enemiesInRange = flierList;
            }
        }

        Enemy closest = null;
        for (int i = 0; i < enemiesInRange.Count; i++)
        {
            Enemy target = enemiesInRange[i];
            if (enemies.Count < targetCount) //Add random objects until we reach max target count
            {
                enemies.Add(target);
                closest = FindClosestEnemy(enemies); //Keep track of the closest so when we reach max target count, we can check out objects against the closest
            }
            else if (closest != null) //We've reached max target count so we want to recalculate distances every iteration
            {
                if (target.movement.distToBase > closest.movement.distToBase) //Check if the object is farther from the base than our tracked closest
                {
                    // Locked enemies are skipped by FindClosestEnemy, so they are never replaced.
                    enemies[enemies.IndexOf(closest)] = target; //Replace the closest object with this farther object and track it for the next iteration
                    closest = FindClosestEnemy(enemies); //Recalculate the closest since we now have a new object that could be the closest
                }
            }
        }

        return enemies;
    }

    /// <summary>
    /// Closest to the base among unlocked entries only.
    /// </summary>
    private Enemy FindClosestEnemy(List<Enemy> list)
    {
        listToCheck.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            if (!lockedFliers.Contains(list[i]) && !lockedRunners.Contains(list[i])) listToCheck.Add(list[i]);
        }
        if (listToCheck.Count == 1) return listToCheck[0];

        Enemy closestToBase = listToCheck[0];
        for (int i = 1; i < listToCheck.Count; i++)
        {
            if (listToCheck[i].movement.distToBase < closestToBase.movement.distToBase)
            {
                closestToBase = listToCheck[i];
            }
        }
        return closestToBase;
    }
}
