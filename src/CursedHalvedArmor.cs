using UnityEngine;

/// <summary>
/// Halves armour, rounding toward zero.
/// </summary>
public class CursedHalvedArmor : Effect
{
    public CursedHalvedArmor(Enemy _targetEnemy, float _timeLeft)
    {
        targetEnemy = _targetEnemy;
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        vfxSet = null;
    }

    public override void HandleEffect()
    {
        targetEnemy.health.armorHandler.armor = (int)(targetEnemy.health.armorHandler.armor * 0.5f);
    }

    public override void EndEffect()
    {
        // Doubling may not restore the original: 5 halves to 2 and returns as 4.
        targetEnemy.health.armorHandler.armor = targetEnemy.health.armorHandler.armor * 2;
    }
}
