/*
 * On hit, sums the damage of each listed damage modifier whose conditionals pass on that enemy and
 * applies the sum to its health as damage over time.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/OnHit/Apply DoT")]
public class ApplyDot : OnHitModifier
{
    public List<DamageModifier> damageModifiers;
    public float span;
    public bool isPartOfGroup;
    public bool damageIsPerTick;

    public override void HandleHit(Enemy enemy)
    {
        EnemyHealth enemyHealth = enemy.health;

        int addedDmg = 0;
        // Example: mods of 5 and 3 with only the first passing give 5.
        for (int i = 0; i < damageModifiers.Count; i++)
        {
            if(damageModifiers[i].ConditionalsFullfilled(enemy))
            {
                addedDmg += damageModifiers[i].damage;
            }
        }

        float time;
        // Group members use their on-hit group's shared time, so onHitGroup must already be set.
        if (isPartOfGroup)
        {
            time = onHitGroup.effectGroupTime;
        }
        else
        {
            time = span;
        }

        enemyHealth.ApplyDot(addedDmg, time, damageIsPerTick);
    }
}
