/*
 * Moves an artillery projectile in a straight line from where it was activated to its destination
 * and arrives after secondsToTarget. ArtilleryAnimator is given the same duration. In TrackEnemy
 * mode the destination follows the target's collider centre on each step.
 */
using UnityEngine;

public class ArtilleryMovement : ProjectileMovement
{
    [Header("Artillery Options")]
    public TrackingType trackingType;
    public float secondsToTarget;

    float t;

    Vector3 activationPos;
    ProjectileCollision myCollisionScript;
    ArtilleryAnimator animator;

    private void Awake()
    {
        movesWithJobs = false;
        myCollisionScript = GetComponent<ProjectileCollision>();
        animator = GetComponent<ArtilleryAnimator>();
    }

    private void FixedUpdate()
    {
        if (!projectileIsActive)
            return;

        if (trackingType == TrackingType.TrackEnemy && targetEnemy != null)
        {
            destination = targetEnemy.colliderModel.center.position;
        }

        // t rises by step / secondsToTarget; with secondsToTarget 2 and a 0.02 step it reaches 1
        // after 100 steps, and Lerp clamps values past 1, so the projectile rests on the
        // destination.
        t += Time.fixedDeltaTime / secondsToTarget;

        transform.position = Vector3.Lerp(activationPos, destination, t);

        // End of path is reported once the projectile is within 0.001 units of the destination.
        if (Vector3.Distance(transform.position, destination) < 0.001f)
        {
            InvokeOnEndPath();
        }
    }

    public override void ActivateProjectile()
    {
        base.ActivateProjectile();

        activationPos = transform.position;
        t = 0;

        // Having a target makes the hit count as primary; without one, the destination already set
        // is used.
        if (targetEnemy != null)
        {
            destination = targetEnemy.colliderModel.center.position;
            myCollisionScript.targetIsPrimary = true;
        }
        else
        {
            myCollisionScript.targetIsPrimary = false;
        }

        animator.AnimateArtillery(secondsToTarget);
    }

    public enum TrackingType { SetPosition, TrackEnemy }
}
