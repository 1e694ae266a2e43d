/*
 * While active, this effect hands the enemy's health these shock stats and shows the lightning
 * visual. At the end both are cleared, with the stats set to null rather than restored.
 */
using UnityEngine;

public class ShockedEffect : Effect
{
    ShockStats baseStats;
    public ShockedEffect(Enemy _targetEnemy, float _timeLeft, ShockStats _stats)
    {
        targetEnemy = _targetEnemy;
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        baseStats = _stats;

        vfxSet = VFXFactory.I.shockSet;
    }

    public override void HandleEffect()
    {
        targetEnemy.health.myShockStats = baseStats;
        targetEnemy.colliderModel.hellementVfx.SetEffect(ElementType.Lightning, true);
    }

    public override void EndEffect()
    {
        targetEnemy.health.myShockStats = null;
        targetEnemy.colliderModel.hellementVfx.SetEffect(ElementType.Lightning, false);
    }
}
