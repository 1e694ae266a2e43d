/*
 * This stuns an enemy through its crowd-control component. An elite that the stun doesn't apply to
 * makes the effect remove itself at once.
 */
using UnityEngine;

public class StunEffect : Effect
{
    bool appliesToElites;
    public StunEffect(Enemy _targetEnemy, float time, bool _appliesToElites)
    {
        timeLeft = time;
        maxTime = timeLeft;
        targetEnemy = _targetEnemy;
        appliesToElites = _appliesToElites;
    }

    /// <summary>
    /// Reapplication leaves timeLeft alone and passes the new effect's time straight to AddStun.
    /// </summary>
    public override void RefreshEffectTime(float time = 0)
    {
        targetEnemy.movement.crowdControl.AddStun(time, appliesToElites);
    }

    public override void HandleEffect()
    {
        if (!appliesToElites && targetEnemy.stats.isElite)
        {
            RemoveEffect();
            return;
        }

        targetEnemy.movement.crowdControl.AddStun(timeLeft, appliesToElites);
    }

    public override void EndEffect()
    {

    }
}
