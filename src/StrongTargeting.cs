/*
 * Picks up to targetCount enemies with the highest max health; at equal max health, the enemy with
 * less current health ranks as stronger. An Air or Ground preference first splits enemies with
 * FilterEnemies: if the preferred group exactly fills the count, that group is returned; if it is
 * larger, only that group is searched; if it is smaller, all of it is locked into the result and
 * the rest comes from the other group. Results live in reused fields, so each call overwrites the
 * list returned by the previous one.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Targeting/Mode/Strongest")]
public class StrongTargeting : TargetingMode
{
    public override string Label => LocalizationManager.GetTranslation("TARGETINGMODE.STRONGEST", true);

    List<Enemy> enemies = new List<Enemy>();
    /// <summary>
    /// Holds enemies locked in by a movement preference. FindReplaceable skips them, so they are
    /// never swapped out.
    /// </summary>
    List<Enemy> lockedFliers = new List<Enemy>();
    List<Enemy> lockedRunners = new List<Enemy>();
    List<Enemy> listToCheck = new List<Enemy>();

    public override List<Enemy> GetTargets(List<Enemy> enemiesInRange, int targetCount, MovementTargeting movementTargetType)
    {
        // When no choice is needed, the caller's own list is returned unchanged.
        if (enemiesInRange.Count <= targetCount) return enemiesInRange;

        enemies.Clear();
        lockedFliers.Clear();
        lockedRunners.Clear();
        if (movementTargetType == MovementTargeting.Air)
        {
            FilterEnemies(enemiesInRange);
            // Returns the shared flierList itself, not a copy.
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
                enemiesInRange = flierList;
            }
        }


        // The weakest unlocked pick, which is the one a stronger candidate displaces.
        Enemy replaceable = null;
        for (int i = 0; i < enemiesInRange.Count; i++)
        {
            Enemy target = enemiesInRange[i];
            if (enemies.Count < targetCount) //Add random objects until we reach max target count
            {
                enemies.Add(target);
                replaceable = FindReplaceable(enemies); //Track the weakest so when we reach max target count we can check our objects against it
            }
            else if (replaceable != null) //We've reached max target count so we want to recalculate strength every iteration
            {
                // Example with targetCount 2 and max health 100, 300, 200: the first two fill the
                // list and 100 is replaceable. Then 200 beats 100, giving 300 and 200.
                if (target.health.maxHealth > replaceable.health.maxHealth || (target.health.maxHealth == replaceable.health.maxHealth && target.health.currentHealth < replaceable.health.currentHealth))
                {
                    enemies[enemies.IndexOf(replaceable)] = target; //Replace the weakest object with this stronger object
                    replaceable = FindReplaceable(enemies); //Recalculate the weakest since we now have a new object that could be the weakest
                }
            }
        }
        return enemies;
    }

    private Enemy FindReplaceable(List<Enemy> list)
    {
        listToCheck.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            if (!lockedFliers.Contains(list[i]) && !lockedRunners.Contains(list[i])) listToCheck.Add(list[i]);
        }
        // A single unlocked pick is the replaceable one. With movement type Any, nothing is
        // locked.
        if (listToCheck.Count == 1) return listToCheck[0];

        Enemy weakest = listToCheck[0];
        for (int i = 1; i < listToCheck.Count; i++)
        {
            Enemy candidate = listToCheck[i];
            // Mirrors the test in GetTargets: lower max health, or equal max health with more
            // current health, counts as weaker.
            if (candidate.health.maxHealth < weakest.health.maxHealth || (candidate.health.maxHealth == weakest.health.maxHealth && candidate.health.currentHealth > weakest.health.currentHealth))
            {
                weakest = candidate;
            }
        }
        return weakest;
    }
}
