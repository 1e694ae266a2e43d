/*
 * Burning raises the damage the enemy takes, alters its regeneration and shows the fire visual,
 * and EndEffect undoes these changes.
 */
using UnityEngine;

public class BurningEffect : Effect
{
    private Coroutine burnCo;
    public float damageMulti;
    private float regenMulti;

    public float tickRate = .5f;
    public BurningEffect(Enemy _targetEnemy, float _timeLeft, float _damageMulti, float _regenMulti)
    {
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        targetEnemy = _targetEnemy;
        // The regen argument is a percentage: 50 becomes 0.5, which halves regen.
        regenMulti = _regenMulti / 100f;
        damageMulti = _damageMulti;

        vfxSet = VFXFactory.I.burningSet;
    }

    public override void HandleEffect()
    {
        // A multiplier of zero could not be divided back out later, so the enemy is made
        // unhealable for the effect's time instead, and EndEffect divides only in the multiplied
        // case.
        if (regenMulti == 0)
        {
            targetEnemy.regenHandler.AddUnhealableTime(timeLeft);
        }
        else
        {
            targetEnemy.regenHandler.regenMultiplier *= regenMulti;
        }
        targetEnemy.health.damageMultiplier += damageMulti;

        targetEnemy.colliderModel.hellementVfx.SetEffect(ElementType.Fire, true);
    }

    public override void EndEffect()
    {
        if (regenMulti > 0)
        {
            targetEnemy.regenHandler.regenMultiplier /= regenMulti;
        }
        targetEnemy.health.damageMultiplier -= damageMulti;

        targetEnemy.colliderModel.hellementVfx.SetEffect(ElementType.Fire, false);
    } 
}
