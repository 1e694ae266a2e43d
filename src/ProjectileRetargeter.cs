/*
 * Points a projectile at the first enemy the targeting handler picks from those in range and turns
 * the tower toward it; with no enemies or no pick, the target stays unchanged.
 */
using UnityEngine;

public class ProjectileRetargeter : MonoBehaviour
{
    public TargetingHandler myTargetingHandler;
    public RangeHandler myRangeHandler;
    public TowerRotator myRotator;

    public void RetargetProjectile(ProjectileMovement movementScript)
    {
        var enemies = myRangeHandler.GetEnemies();
        if (enemies.Count == 0)
            return;

        var targetedEnemies = myTargetingHandler.GetTargetFrom(enemies);
        if (targetedEnemies.Count == 0)
            return;

        myRotator.LookAtTarget(targetedEnemies[0]);
        movementScript.targetEnemy = targetedEnemies[0];
    }
}
