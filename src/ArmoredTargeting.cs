/*
 * Targets the in-range enemy with the highest armor and keeps the previous pick while it stays
 * valid. When enemies outnumber targetCount, the returned list holds exactly one enemy.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Targeting/Mode/Armored")]
public class ArmoredTargeting : TargetingMode
{
    public override string Label
    {
        get
        {
            return "Armored";
        }
    }

    /// <summary>
    /// Together with lastTargetArmor, this remembers the last pick and the armor value it was
    /// chosen at.
    /// </summary>
    private Enemy lastTarget; //Cache to save on calculations
    private int lastTargetArmor = 0;

    public override List<Enemy> GetTargets(List<Enemy> enemiesInRange, int targetCount, MovementTargeting movementTargeting)
    {
        // When no choice is needed, the caller's own list is returned unchanged.
        if (enemiesInRange.Count <= targetCount) return enemiesInRange;

        List<Enemy> enemies = new List<Enemy>();

        List<int> armorValues = new List<int>();
        for (int i = 0; i < enemiesInRange.Count; i++)
        {
            armorValues.Add(enemiesInRange[i].armorHandler.armor);
        }
        int maxArmor = armorValues.Max();
        // The cached enemy is reused only if the armor maximum is unchanged and that enemy is
        // still active and in range. Otherwise a new pick is made.
        if (lastTargetArmor == maxArmor && lastTarget != null && lastTarget.gameObject.activeSelf && enemiesInRange.Contains(lastTarget))
        {
            enemies.Add(lastTarget);
            return enemies;
        }
        
        // Groups enemies by armor; First takes the earliest in-range enemy with the top value. For
        // example, armors 3, 7, 7 pick the first 7.
        var enemyArmorLevels = enemiesInRange.ToLookup(enemy => enemy.armorHandler.armor, enemy => enemy );
        Enemy weakest = enemyArmorLevels[maxArmor].First();
        enemies.Add(weakest);
        lastTarget = weakest;
        lastTargetArmor = maxArmor;

        return enemies;
    }
}
