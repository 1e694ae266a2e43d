/*
 * Singleton that moves every registered ProjectileMovement once per fixed step. It gathers
 * transforms, speeds, destinations and active flags into temporary native arrays and runs
 * ProjectileMovementJob over the transforms. It then waits for the job and passes each arrival
 * result back through CheckForArrival. Projectiles join and leave movementScripts from their own
 * OnEnable and OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;
using Unity.Jobs;
using Unity.Burst;
using Unity.Collections;
using UnityEngine.Jobs;

public class ProjectileMovementManager : MonoBehaviour
{
    Transform[] transArr = new Transform[0];
    /// <summary>
    /// Index i of each native array and of transArr refers to movementScripts[i].
    /// </summary>
    public List<ProjectileMovement> movementScripts = new List<ProjectileMovement>();
    public static ProjectileMovementManager I;

    JobHandle moveJobHandle;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    private void FixedUpdate()
    {
        // The transform buffer only grows; when it is already large enough it is cleared instead
        // of reallocated.
        if (transArr.Length < movementScripts.Count)
            transArr = new Transform[movementScripts.Count];
        else
            System.Array.Clear(transArr, 0, transArr.Length); // clear array

        NativeArray<Vector3> targets = new NativeArray<Vector3>(movementScripts.Count, Allocator.TempJob);
        NativeArray<float> speeds = new NativeArray<float>(movementScripts.Count, Allocator.TempJob);
        NativeArray<bool> hasArrived = new NativeArray<bool>(movementScripts.Count, Allocator.TempJob);
        NativeArray<bool> projIsActive = new NativeArray<bool>(movementScripts.Count, Allocator.TempJob);

        for (int i = 0; i < movementScripts.Count; i++)
        {

            // A projectile still held by an animator is snapped to its launch transform each step.
            if (movementScripts[i].attackAnimator != null && movementScripts[i].startTransform != null)
            {
                movementScripts[i].transform.position = movementScripts[i].startTransform.position;
            }

            // Dropping a dead or inactive target here lets the projectile finish at its last
            // destination.
            CheckIfEnemyIsActive(movementScripts[i]);

            transArr[i] = movementScripts[i].transform;

            speeds[i] = movementScripts[i].speed;

            // Reading the enemy center again each step makes targeted projectiles follow moving
            // enemies.
            if (movementScripts[i].targetEnemy != null)
                movementScripts[i].destination = movementScripts[i].targetEnemy.colliderModel.center.position;

            targets[i] = movementScripts[i].destination;

            projIsActive[i] = movementScripts[i].projectileIsActive;
        }

        TransformAccessArray transAccessArr = new TransformAccessArray(transArr);

        // The step length is fixed at 0.02 rather than read from Time.fixedDeltaTime.
        ProjectileMovementJob movementJob = new ProjectileMovementJob
        {
            deltaTime = 0.02f,
            speeds = speeds,
            targets = targets,
            hasArrived = hasArrived,
            projIsActive = projIsActive
        };

        moveJobHandle = movementJob.Schedule(transAccessArr);

        moveJobHandle.Complete();
        // Now we can use the final data. If we use it earlier, we will force the schedule to complete, 
        // stalling out the main thread.

        // CheckForArrival can invoke onEndPath handlers that change the list, so a copy taken
        // before the loop keeps each projectile paired with its own hasArrived entry.
        ProjectileMovement[] arrivalScripts = movementScripts.ToArray();
        for (int i = 0; i < arrivalScripts.Length; i++)
        {
            // Stops if the copy holds more scripts than there are job results.
            if (i >= hasArrived.Length)
                break;

            arrivalScripts[i].CheckForArrival(hasArrived[i]);
        }

        // The TempJob allocations are released every step, before FixedUpdate returns.
        transAccessArr.Dispose();
        targets.Dispose();
        speeds.Dispose();
        hasArrived.Dispose();
        projIsActive.Dispose();
    }

    void CheckIfEnemyIsActive(ProjectileMovement movementScript)
    {
        // Only the reference is cleared, and the last destination stays set.
        if (movementScript.targetEnemy != null)
        {
            if (movementScript.targetEnemy.health.isDead || !movementScript.targetEnemy.gameObject.activeSelf)
            {
                movementScript.targetEnemy = null;
            }
        }
    }

    void RemoveDisabledProjectiles()
    {
        // Removes projectiles that were activated and have since gone inactive, stepping i back so
        // no entry is skipped.
        for (int i = 0; i < movementScripts.Count; i++)
        {
            if (movementScripts[i].hasBeenActivated && !movementScripts[i].projectileIsActive)
            {
                movementScripts.RemoveAt(i--);
            }
        }
    }
}
