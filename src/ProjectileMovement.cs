/*
 * Holds per-projectile movement state: a target enemy or fixed destination, a speed and an active
 * flag; ProjectileMovementManager reads it and moves the projectile in a job each fixed step. A
 * projectile given an AttackAnimator waits, registered with it, until ActivateProjectile runs, and
 * otherwise activates at once. Arrival without a live target raises onEndPath.
 */
using System.Collections.Generic;
using UnityEngine;
using Unity.Collections;
using Unity.Jobs;

public class ProjectileMovement : MonoBehaviour
{
    [Header("Movement options")]
    public bool movesWithJobs = true;

    [Space]
    public Enemy targetEnemy;
    public Vector3 destination;
    public bool projectileIsActive;
    public bool hasBeenActivated;

    public float speed;
    public bool speedRamps;
    public bool rotateToEnemy;

    [SerializeField]
    private float minSpeed;
    [SerializeField]
    private float maxSpeed;

    [SerializeField]
    private LeanTweenType speedTweenType;
    [SerializeField]
    private float rampSpeed;

    public Transform startTransform;
    public AttackAnimator attackAnimator;
    private ProjectileDisabler disabler;

    public event System.Action onActivate;

    void Start()
    {
        disabler = GetComponent<ProjectileDisabler>();
        if(disabler != null)
            disabler.onReturnToPool += DisableMovement;
    }

    // Update is called once per frame
    void Update()
    {
        if (rotateToEnemy && targetEnemy != null)
            transform.LookAt(targetEnemy.colliderModel.center, Vector3.right);
    }

    public void SetDestination(Vector3 targetPos, AttackAnimator animator = null)
    {
        hasBeenActivated = false;
        destination = targetPos;
        if (animator != null)
        {
            attackAnimator = animator;
            animator.projMovements.Add(this);
            // Stays inactive, so the job does not move it before activation.
            projectileIsActive = false;
        }
        else
        {
            ActivateProjectile();
        }

    }

    /// <summary>
    /// Gets destination fromt the center of an enemy
    /// </summary>
    /// <param name="target"></param>
    public void SetDestination(Enemy target, AttackAnimator animator = null)
    {
        // The enemy is kept so the manager can refresh the destination to its center every step;
        // the position passed here is only the starting destination.
        targetEnemy = target;
        SetDestination(targetEnemy.colliderModel.center.position, animator);
    }

    public virtual void ActivateProjectile()
    {
        projectileIsActive = true;
        hasBeenActivated = true;
        // Clearing the animator and start transform stops the manager from snapping the projectile
        // back to its launch point.
        if(attackAnimator != null)
        {
            attackAnimator = null;
        }
        startTransform = null;

        onActivate?.Invoke();
        if (!speedRamps)
            return;
        // Ramping needs minSpeed below maxSpeed; speed then tweens from minSpeed to maxSpeed over
        // rampSpeed seconds, and otherwise speed is left as it is.
        if (minSpeed < maxSpeed)
        {
            speed = minSpeed;
            LeanTween.value(gameObject, TweenSpeed, minSpeed, maxSpeed, rampSpeed)
                .setEase(speedTweenType);
        }
    }

    public event System.Action onEndPath;

    public void CheckForArrival(bool hasArrived)
    {
        // A projectile still chasing an enemy never ends its path here; onEndPath fires only for a
        // fixed destination or after the manager drops a dead target.
        if (hasArrived && targetEnemy == null)
        {
            onEndPath?.Invoke();
        }

    }

    protected void InvokeOnEndPath()
    {
        onEndPath?.Invoke();
    }

    private void TweenSpeed(float val)
    {
        speed = val;
    }

    private void DisableMovement()
    {
        // After a return to the pool, speed stays 0 until something sets it again.
        speed = 0;
        projectileIsActive = false;
        targetEnemy = null;
    }

    private void OnEnable()
    {
        if(movesWithJobs)
            ProjectileMovementManager.I.movementScripts.Add(this);
    }

    private void OnDisable()
    {
        if (movesWithJobs)
            ProjectileMovementManager.I.movementScripts.Remove(this);
        projectileIsActive = false;
        targetEnemy = null;
        if (attackAnimator != null)
        {
            attackAnimator.projMovements.Remove(this);
            attackAnimator = null;
        }
        startTransform = null;
        destination = Vector3.zero;
    }

    private void OnDestroy()
    {
        if (disabler!= null)
            disabler.onReturnToPool -= DisableMovement;
    }
}
