using I2.Loc;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks the targetCount enemies closest to the base (smallest distToBase).
/// </summary>
[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Targeting/Mode/First")]
public class FirstTargeting : TargetingMode
{
    public override string Label => LocalizationManager.GetTranslation("TARGETINGMODE.FIRST", true);

    /// <summary>
    /// Lists are reused between calls to avoid allocations; the returned list is overwritten on the
    /// next call.
    /// </summary>
    List<Enemy> enemies = new List<Enemy>();
    List<Enemy> lockedFliers = new List<Enemy>();
    List<Enemy> lockedRunners = new List<Enemy>();
    List<Enemy> listToCheck = new List<Enemy>();

    public override List<Enemy> GetTargets(List<Enemy> enemiesInRange, int targetCount, MovementTargeting movementTargetType)
    {
        // With no more enemies than slots the caller's list comes back as is, unfiltered by
        // movement type.
        if (enemiesInRange.Count <= targetCount) return enemiesInRange;

        enemies.Clear();
        lockedFliers.Clear();
        lockedRunners.Clear();
        // Preferred movement type fills slots first; if there are too few of them, all are kept
        // and locked, and the rest are chosen from the other type.
        if (movementTargetType == MovementTargeting.Air)
        {
            FilterEnemies(enemiesInRange);
            // The returned flierList belongs to this mode and is cleared on the next FilterEnemies
            // call.
            if (flierList.Count == targetCount) return flierList;
            else if (flierList.Count > targetCount)
            {
                enemiesInRange = flierList;
            }
            else
            {
                // Example: 1 flier, 3 runners, targetCount 2: the flier is locked in and the
                // closest runner fills the other slot.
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
                enemiesInRange = flierList;
            }
        }


        Enemy farthest = null;
        for (int i = 0; i < enemiesInRange.Count; i++)
        {
            Enemy target = enemiesInRange[i];
            if (enemies.Count < targetCount) //Add random objects until we reach max target count
            {
                enemies.Add(target);
                farthest = FindFarthestEnemy(enemies); //Keep track of the farthest so when we reach max target count, we can check our objects against the farthest
            }
            else if (farthest != null) //We've reached max target count so we want to recalculate distances every iteration
            {
                if (target.movement.distToBase < farthest.movement.distToBase) //Check if the object is closer to the base than our tracked farthest
                {
                    // Locked enemies are never chosen as farthest, so a preferred-type target is
                    // never swapped out.
                    enemies[enemies.IndexOf(farthest)] = target; //Replace the farthest object with this closer object and track it for the next iteration
                    farthest = FindFarthestEnemy(enemies); //Recalculate the farthest since we now have a new object that could be the farthest
                }
            }
        }
        return enemies;
    }

    /// <summary>
    /// Farthest from the base among unlocked entries; callers only call it once an unlocked entry
    /// exists, so listToCheck is never empty here.
    /// </summary>
    private Enemy FindFarthestEnemy(List<Enemy> list)
    {
        listToCheck.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            if (!lockedFliers.Contains(list[i]) && !lockedRunners.Contains(list[i])) listToCheck.Add(list[i]);
        }
        
        if (listToCheck.Count == 1) return listToCheck[0];

        Enemy farthestToBase = listToCheck[0];
        for (int i = 1; i < listToCheck.Count; i++)
        {
            if (listToCheck[i].movement.distToBase > farthestToBase.movement.distToBase)
            {
                farthestToBase = listToCheck[i];
            }
        }
        return farthestToBase;
    }
}
