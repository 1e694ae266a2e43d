/*
 * Replaces the basic attack loop of a cyclone tower with bursts of spins. Each cycle triggers
 * spinCount spins spinRate seconds apart, then pauses for one attack interval. An override flag
 * lets abilities halt the loop and block restarts until it is released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CycloneAttackHandler : AttackHandler
{
    [Header("Cyclone Settings")]
    public float spinRate;

    public CycloneAnimator cycloneAnimator;

    CycloneSpinHandler spinHandler;

    bool overridingAttacks;

    WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();

    protected override void Start()
    {
        base.Start();

        // This is assigned after base.Start starts the loop. DelayAttack first waits for the end
        // of the frame, so the field is set before the loop reads it.
        spinHandler = GetComponent<CycloneSpinHandler>();
    }

    public override void StartAttacking()
    {
        if (overridingAttacks)
            return;

        base.StartAttacking();
    }

    public override IEnumerator DelayAttack()
    {
        yield return new WaitForEndOfFrame();

        // Example: spinCount 3, spinRate 0.2 and 1 second per attack give spins at 0, 0.2 and 0.4
        // seconds, and the next cycle checks range at 1.6. Unlike the base loop, stopping here
        // raises no onStopAttacking.
        while (!overridingAttacks)
        {
            List<Enemy> hitEnemies = rangeHandler.GetEnemies();

            targetingHandler.GetAllValidTargets(hitEnemies);

            if (hitEnemies.Count == 0)
            {
                if (attackCo != null)
                {
                    StopCoroutine(attackCo);
                    attackCo = null;
                }

                yield break;
            }

            for (int i = 0; i < spinHandler.spinCount; i++) // Dictates # of spins
            {
                SpinAtIndex(i);

                for (float f = 0; f < spinRate; f += 0.02f)
                {
                    yield return fixedWait;
                }
            }

            for (float f = 0; f < attackSpeedGroup.secondsPerAttack; f += 0.02f)
            {
                yield return fixedWait;
            }
        }
    }

    public void StartAttackOverride()
    {
        overridingAttacks = true;

        if (attackCo != null)
        {
            StopCoroutine(attackCo);
            attackCo = null;
        }
    }

    public void EndAttackOverride()
    {
        overridingAttacks = false;
        StartAttacking();
    }

    public void SpinAtIndex(int index)
    {
        cycloneAnimator.AnimateSpin(spinRate, index);
    }
}
