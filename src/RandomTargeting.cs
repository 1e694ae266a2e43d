/*
 * Picks targetCount distinct enemies at random from those in range.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Targeting/Mode/Random")]
public class RandomTargeting : TargetingMode
{
    public override string Label => LocalizationManager.GetTranslation("TARGETINGMODE.RANDOM", true);

    List<Enemy> enemies = new List<Enemy>();

    public override List<Enemy> GetTargets(List<Enemy> enemiesInRange, int targetCount, MovementTargeting movementTargetType)
    {
        // When no choice is needed, the caller's own list is returned unchanged.
        if (enemiesInRange.Count <= targetCount) return enemiesInRange;

        enemies.Clear();
        while (enemies.Count < targetCount)
        {
            // With integers, Random.Range excludes the upper bound, so the index always stays
            // within the list.
            Enemy randomEnemy = enemiesInRange[Random.Range(0, enemiesInRange.Count)];
            enemies.Add(randomEnemy);
            // Removing each pick prevents repeats. It also shortens the list passed in by
            // targetCount.
            enemiesInRange.Remove(randomEnemy);
        }
        return enemies;
    }
}
