/*
 * This effect adds a bonus to the enemy's loot meter multiplier for its duration and subtracts
 * exactly that amount at the end, leaving other additions untouched.
 */
using UnityEngine;

public class CursedMeterBonus : Effect
{
    private float bonusMeterMulti;
    public CursedMeterBonus(Enemy _targetEnemy, float _timeLeft, float bonus)
    {
        targetEnemy = _targetEnemy;
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        bonusMeterMulti = bonus;
        vfxSet = null;
    }

    public override void HandleEffect()
    {
        targetEnemy.lootHandler.meterMulti += bonusMeterMulti;
    }

    public override void EndEffect()
    {
        targetEnemy.lootHandler.meterMulti -= bonusMeterMulti;
    }
}
