/*
 * This effect halves the enemy's regen multiplier and divides by 0.5 at the end, which undoes the
 * factor even if other multipliers were applied meanwhile.
 */
using UnityEngine;

public class HalvedRegenEffect : Effect
{
    private RegenHandler regenHandler;
    public HalvedRegenEffect(Enemy _targetEnemy, float _timeLeft)
    {
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        targetEnemy = _targetEnemy;

        regenHandler = targetEnemy.regenHandler;
    }

    public override void HandleEffect()
    {
        regenHandler.regenMultiplier *= .5f;
    }

    public override void EndEffect()
    {
        regenHandler.regenMultiplier /= .5f;
    }    
}
