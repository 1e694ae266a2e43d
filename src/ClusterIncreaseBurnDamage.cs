/*
 * This effect lives only while a burn is on the enemy: it hooks its own removal to the burn's end,
 * or removes itself at once if there is no burn.
 */
using UnityEngine;

public class ClusterIncreaseBurnDamage : Effect
{
    public float damageMultiplier;
    public ClusterIncreaseBurnDamage(Enemy _targetEnemy, float multiplier)
    {
        targetEnemy = _targetEnemy;
        // This huge time keeps the countdown from ending the effect, so the burn's end decides.
        timeLeft = 999999;
        damageMultiplier = multiplier;
    }

    public override void HandleEffect()
    {
        BurningEffect e = targetEnemy.effectTracker.GetEffect<BurningEffect>();
        if (e != null)
        {
            e.onEndEffect += RemoveEffect;
            Debug.Log("multiplying burn dmg");
            return;
        }

        RemoveEffect();
    }

    public override void EndEffect()
    {
        
    }
}
