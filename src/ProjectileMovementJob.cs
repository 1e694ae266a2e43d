/*
 * Burst job that moves each active projectile toward its target by speed × deltaTime without
 * passing it, and flags arrival once it is within 0.001.
 */
using UnityEngine;
using Unity.Jobs;
using Unity.Burst;
using Unity.Collections;
using UnityEngine.Jobs;

[BurstCompile]
public struct ProjectileMovementJob : IJobParallelForTransform
{
    public float deltaTime;
    public NativeArray<float> speeds;
    public NativeArray<Vector3> targets;
    public NativeArray<bool> hasArrived;
    public NativeArray<bool> projIsActive;

    public void Execute(int index, TransformAccess transform)
    {
        // Inactive entries stay where they are and always report not arrived.
        if (!projIsActive[index])
        {
            hasArrived[index] = false;
            return;
        }

            // With speed 10 and deltaTime 0.02, a projectile advances 0.2 per step.
            transform.position = Vector3.MoveTowards(transform.position, 
            targets[index],
            speeds[index] * deltaTime);
        hasArrived[index] = Vector3.Distance(transform.position, targets[index]) < 0.001f;
    }

}
