using UnityEngine;

/// <summary>
/// Halves armour, rounding toward zero.
/// </summary>
public class CursedHalvedArmor : Effect
{
    private int removedArmor;

    public CursedHalvedArmor(Enemy _targetEnemy, float _timeLeft)
    {
        targetEnemy = _targetEnemy;
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        vfxSet = null;
    }

    public override void HandleEffect()
    {
        removedArmor = targetEnemy.health.armorHandler.armor - (int)(targetEnemy.health.armorHandler.armor * 0.5f);
        targetEnemy.health.armorHandler.armor -= removedArmor;
    }

    public override void EndEffect()
    {
        // The amount taken is given back, so an odd armour returns whole: 5 halves to 2 and returns as 5.
        targetEnemy.health.armorHandler.armor += removedArmor;
    }
}
