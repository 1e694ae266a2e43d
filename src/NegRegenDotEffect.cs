/*
 * This makes negative regeneration deal damage, credited to a tower damage tracker, for the
 * effect's duration.
 */
using UnityEngine;

public class NegRegenDotEffect : Effect
{
    private TowerDamageTracker damageTracker;
    public NegRegenDotEffect(Enemy _e, float _t, TowerDamageTracker _damageTracker)
    {
        targetEnemy = _e;
        timeLeft = _t;
        maxTime = timeLeft;
        damageTracker = _damageTracker;
    }

    public override void HandleEffect()
    {
        targetEnemy.regenHandler.negRegenDealsDamage = true;
        targetEnemy.regenHandler.negRegenDamageTracker = damageTracker;
    }

    public override void EndEffect()
    {
        targetEnemy.regenHandler.negRegenDealsDamage = false;
        // The tracker is cleared only if it is still this effect's.
        if (targetEnemy.regenHandler.negRegenDamageTracker == damageTracker) targetEnemy.regenHandler.negRegenDamageTracker = null;
    }

    public override void HandleEffectReapplication(Effect eff)
    {
        base.HandleEffectReapplication(eff);

        NegRegenDotEffect neg = eff as NegRegenDotEffect;

        // On reapplication the base logic refreshes the time, and damage credit then moves to the
        // newest source's tracker.
        targetEnemy.regenHandler.negRegenDamageTracker = neg.damageTracker;
    }
}
