/*
 * This effect adds a fixed amount to the enemy's damage multiplier for its duration and subtracts
 * the same amount at the end, so other additive changes stay intact.
 */
using UnityEngine;

public class CursedTitanIncDmg : Effect
{
    private float damageMultiplier;
    public CursedTitanIncDmg(Enemy _targetEnemy, float _timeLeft, float multiplier)
    {
        targetEnemy = _targetEnemy;
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        damageMultiplier = multiplier;
        vfxSet = null;
    }

    public override void HandleEffect()
    {
        targetEnemy.health.damageMultiplier += damageMultiplier;
    }

    public override void EndEffect()
    {
        targetEnemy.health.damageMultiplier -= damageMultiplier;
    }
}
