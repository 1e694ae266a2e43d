/*
 * On hit, adds a slow lasting slowTime to the enemy when all its conditionals pass; otherwise the
 * hit does nothing.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/OnHit/Apply Slow")]
public class ApplySlowEffect : OnHitModifier
{
    public float slowTime;

    public override void HandleHit(Enemy enemy)
    {
        if(ConditionalsFullfilled(enemy))
        {
            SlowedEffect newBuff = new SlowedEffect(enemy, slowTime);
            enemy.effectTracker.AddEffect(newBuff);
        }
    }
}
