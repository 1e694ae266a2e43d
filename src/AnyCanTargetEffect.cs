/*
 * Lets any tower target a flying enemy for a while: the flag is set only when the enemy is a
 * flier, and EndEffect clears it again.
 */
using UnityEngine;

public class AnyCanTargetEffect : Effect
{
    public AnyCanTargetEffect(Enemy _targetEnemy, float _timeLeft)
    {
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        targetEnemy = _targetEnemy;
    }

    public override void HandleEffect()
    {
        if (targetEnemy.stats.isFlier)
        {
            targetEnemy.anyCanTarget = true;
            return;
        }

        // A ground enemy gains nothing from this, so the effect removes itself at once.
        RemoveEffect();
    }

    public override void EndEffect()
    {
        if (targetEnemy == null || targetEnemy.stats == null) return;

        if (targetEnemy.stats.isFlier)
        {
            targetEnemy.anyCanTarget = false;
        }

    }
}
