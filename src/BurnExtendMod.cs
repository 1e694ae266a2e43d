/*
 * On hit, adds extendTime to both the total and the remaining time of the enemy's burn; an enemy
 * that is not burning is left alone.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/OnHit/Burn Extend")]
public class BurnExtendMod : OnHitModifier
{
    public float extendTime;

    public override void HandleHit(Enemy enemy)
    {
        BurningEffect burning = enemy.effectTracker.GetEffect<BurningEffect>();
        if (burning == null)
            return;

        burning.maxTime += extendTime;
        burning.timeLeft += extendTime;
    }
}
