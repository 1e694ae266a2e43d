/*
 * While active, this effect hooks the enemy's death so that, if it dies, a projectile flies from
 * its center to the nearest other enemy within 10 units, and ending the effect unhooks it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BounceOnDeath : Effect
{
    public ProjectileHandler projHandler;

    public BounceOnDeath(Enemy _targetEnemy, float _timeLeft, ProjectileHandler handler)
    {
        timeLeft = _timeLeft;
        maxTime = timeLeft;
        targetEnemy = _targetEnemy;
        projHandler = handler;
    }
    public override void HandleEffect()
    {
        targetEnemy.health.onDeath += BounceProjectile;
    }

    public override void EndEffect()
    {
        targetEnemy.health.onDeath -= BounceProjectile;
    }

    void BounceProjectile()
    {
        Vector3 pos = targetEnemy.colliderModel.center.position;

        // The dying enemy is in the exclusion list so it can't be picked, and null means nothing
        // is in range.
        Enemy newTarget = AreaOfEffect.GetClosestEnemy(pos, 10, new List<Enemy>() { targetEnemy }, false, false);
        
        if (newTarget != null)
        {
            projHandler.ProjectileTo(newTarget, null, 0, pos);
        }
    }
}
