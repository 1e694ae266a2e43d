/*
 * This turns on the armor handler's rule that negative armor increases damage, and turns it off at
 * the end unless the enemy or its stats are gone.
 */
using UnityEngine;

public class NegArmorDamageIncEffect : Effect
{
    public NegArmorDamageIncEffect(Enemy _targetEnemy, float _timeLeft)
    {
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        targetEnemy = _targetEnemy;
    }

    public override void HandleEffect()
    {
        targetEnemy.armorHandler.negArmorIncreasesDamage = true;
    }

    public override void EndEffect()
    {
        if (targetEnemy == null || targetEnemy.stats == null) return;

        targetEnemy.armorHandler.negArmorIncreasesDamage = false;
    }
}
