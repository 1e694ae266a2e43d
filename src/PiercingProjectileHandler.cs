/*
 * Replaces the tower's released projectile with new ones taken from the pool. Against a flier, it
 * fires homing projectiles at up to flierTargetCount fliers clustered around the target.
 * Otherwise, it fires a fan of projectileCount straight shots at points on the tower's pierce
 * reach, aimed at the target's predicted position or along the angled handler's angle. In both
 * branches the original projectile returns to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class PiercingProjectileHandler : ProjectileHandler
{
    public int projectileCount;
    public int flierTargetCount;
    public float angleOffset;
    public bool returnToSender;

    [Header("Angled Targeting")]
    public bool willTargetAngle;
    public AngledTargetHandler angledTargetHandler;


    [Space]
    public float animTime;
    public float driftDistance = 4.33f;
    public float flierClusterRadius = 10;

    List<Enemy> enemies = new List<Enemy>();

    public override void HandleProjectileRelease(Projectile proj, Enemy enemy, bool triggerOnTarget, AttackAnimator animator)
    {
        if (enemy.stats.isFlier)
        {
            enemies.Clear();
            if(flierTargetCount == 1)
            {
                Projectile newProj = projectilePf.Get<Projectile>();
                newProj.transform.position = proj.transform.position;
                SetProjectile(newProj);
                newProj.collisionScript.bounceFromDead = true;
                newProj.FireAt(enemy, true, animator);                

                proj.disabler.ReturnToPool();
                return;
            }
            
            // Gathers enemies within flierClusterRadius of the target's center, then drops the
            // non-fliers. The target itself is fired on only if this query returns it.
            AreaOfEffect.GetEnemiesIn(enemy.colliderModel.center.position, flierClusterRadius, enemies);
            for (int i = 0; i < enemies.Count; i++)
            {
                if (!enemies[i].stats.isFlier)
                {
                    enemies.RemoveAt(i--);
                }
            }

            // For example, flierTargetCount 3 with 2 fliers found fires 2 projectiles, and with
            // none found nothing is fired.
            for (int i = 0; i < flierTargetCount; i++)
            {
                if(i == enemies.Count)
                {
                    break;
                }

                Projectile newProj = projectilePf.Get<Projectile>();
                newProj.transform.position = proj.transform.position;
                SetProjectile(newProj);
                newProj.collisionScript.bounceFromDead = true;
                newProj.FireAt(enemies[i], true, animator);
            }

            proj.disabler.ReturnToPool();
            return;
        }


        // Integer division runs first. Three projectiles at offset 10 start at -10 and fire at
        // -10, 0 and 10, while two projectiles start at 0 and fire at 0 and 10.
        float currentAngle = (projectileCount - 1) / 2 * angleOffset * -1;

        Vector3 enemyPos = DetermineEnemyPos(enemy);
        
        for (int i = 0; i < projectileCount; i++)
        {
            Projectile newProj = projectilePf.Get<Projectile>();
            newProj.transform.position = proj.transform.position;
            SetProjectile(newProj);
            Vector3 adjustedTarget;

            if (willTargetAngle)
            {
                adjustedTarget = GetPiercePosition(angledTargetHandler.angle + currentAngle);                
            }
            else
            {
                adjustedTarget = GetPiercePosition(enemyPos, currentAngle);
            }

            newProj.FireAt(adjustedTarget, animator, returnToSender);

            currentAngle += angleOffset;
            newProj.collisionScript.bounceFromDead = false;
        }
        proj.disabler.ReturnToPool();
        willTargetAngle = false;
    }

    private Vector3 GetPiercePosition(Vector3 enemyPos, float angleOffset)
    {
        float angle = Mathf.Atan2(enemyPos.z - projStarts[0].position.z,
                                enemyPos.x - projStarts[0].position.x) * 180 / Mathf.PI
                        + angleOffset;

        // Reach is 8.66 per unit of range plus driftDistance. For example, a start at the origin,
        // an enemy on +X, offset 15, range 1 and driftDistance 4.33 give a reach of 12.99 and a
        // point near (12.55, 2, 3.36).
        float newX = projStarts[0].position.x + Mathf.Cos(angle * Mathf.PI / 180) * (8.66f * rangeHandler.rangeGroup.finalValue + driftDistance);
        float newZ = projStarts[0].position.z + Mathf.Sin(angle * Mathf.PI / 180) * (8.66f * rangeHandler.rangeGroup.finalValue + driftDistance);
        // Height is fixed at 2 whatever the enemy's height.
        return new Vector3(newX, 2, newZ);
    }

    /// <summary>
    /// Uses the same ring as above, but the angle is absolute, in degrees from +X toward +Z,
    /// instead of measured toward an enemy.
    /// </summary>
    private Vector3 GetPiercePosition(float angle)
    {
        float newX = projStarts[0].position.x + Mathf.Cos(angle * Mathf.PI / 180) * (8.66f * rangeHandler.rangeGroup.finalValue + driftDistance);
        float newZ = projStarts[0].position.z + Mathf.Sin(angle * Mathf.PI / 180) * (8.66f * rangeHandler.rangeGroup.finalValue + driftDistance);
        return new Vector3(newX, 2, newZ);
    }

    public static float GetPierceAngle(Vector3 startPos, Vector3 enemyPos, float angleOffset)
    {
        return Mathf.Atan2(enemyPos.z - startPos.z,
                                enemyPos.x - startPos.x) * 180 / Mathf.PI
                        + angleOffset;
    }

    private Vector3 DetermineEnemyPos(Enemy e)
    {
        Vector3 enemyPos = e.transform.position;
        // The enemy's movement path must have at least one point.
        Vector3 nextDestination = e.movement.path[0];
        // Lead time is animTime plus travel time over the current distance. For example, animTime
        // 0.2, distance 20 and projSpeed 50 give 0.6 s, and an enemy speed of 5 then gives a lead
        // of 3 units toward path[0].
        float distanceToTravel = (animTime + Vector3.Distance(enemyPos, transform.position) / projSpeed) * e.movement.speed;
        
        float angle = Mathf.Atan2(nextDestination.z - enemyPos.z, nextDestination.x - enemyPos.x);
        float xMover = distanceToTravel * Mathf.Cos(angle);
        float zMover = distanceToTravel * Mathf.Sin(angle);

        Vector3 target = new Vector3(enemyPos.x, 2, enemyPos.z);
        target.x += xMover;
        target.z += zMover;

        return target;
    }
}
