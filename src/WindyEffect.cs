/*
 * This multiplies the enemy's movement speed multiplier by a slow factor and shows the wind
 * visual, and the end divides the same factor back out.
 */
using UnityEngine;

public class WindyEffect : Effect
{
    private float speedMultiplier;

    public WindyEffect(Enemy _targetEnemy, float _timeLeft, float _slow)
    {
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        targetEnemy = _targetEnemy;
        // The slow is a fraction: 0.3 gives a factor of 0.7, cutting speed by 30%.
        speedMultiplier = 1 - _slow;

        vfxSet = VFXFactory.I.windySet;
    }

    public override void HandleEffect()
    {
        targetEnemy.movement.speedMultiplier *= speedMultiplier;
        targetEnemy.colliderModel.hellementVfx.SetEffect(ElementType.Wind, true);
    }

    public override void EndEffect()
    {
        targetEnemy.movement.speedMultiplier /= speedMultiplier;
        targetEnemy.colliderModel.hellementVfx.SetEffect(ElementType.Wind, false);
    }
}
