/*
 * TrapDamager variant for the MEGA trap. A trigger needs at least one living ground enemy in
 * whichever range handler useArcherRange selects. It then spends one spore, damages every
 * non-flying enemy from that handler, notifies the trap handler, and raises onMegaTrigger, which
 * MegaDamageSupport uses to stack its bonus.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MegaTrapDamager : TrapDamager
{
    public event System.Action onMegaTrigger;

    [Header("MEGA Trap Settings")]

    public bool useArcherRange;

    public RangeHandler archerRangeHandler;
    public RangeHandler defaultRangeHandler;


    protected override void TriggerTrap()
    {
        trapAnimator.SetTrapTriggerState(false);

        List<Enemy> enemies;

        if (useArcherRange)
        {
            enemies = archerRangeHandler.GetEnemies();
        }
        else
        {
            enemies = defaultRangeHandler.GetEnemies();
        }


        if (enemies.Count == 0)
        {
            return;
        }

        // An empty list was already rejected above; this check also rejects lists made up only of
        // fliers or dead enemies.
        if (!ListHasGroundUnits(enemies))
        {
            return;
        }

        // Exactly one spore is released per trigger, so the max-release event fires only when
        // maxSporeReleasePerTrigger equals 1.
        int sporesReleased = 1;

        sporeGenerator.ChangeCountBy(-sporesReleased);

        HandleSporeReleaseAt(transform.position, false, sporesReleased);

        myTrapHandler.InvokeSporeRelease();

        if (sporesReleased == myTrapHandler.maxSporeReleasePerTrigger)
        {
            myTrapHandler.InvokeMaxSporeRelease();
        }

        

        onMegaTrigger?.Invoke();

        trapAnimator.SetTrapTriggerState(true);
    }

    bool ListHasGroundUnits(List<Enemy> enemies)
    {
        for (int i = 0; i < enemies.Count; i++)
        {
            if (!enemies[i].stats.isFlier && !enemies[i].health.isDead)
            {
                return true;
            }
        }

        return false;
    }

    public override void HandleSporeReleaseAt(Vector3 pos, bool includeFliers, int sporesReleased = 1)
    {
        float radius = myTrapHandler.GetSporeDamageRange(sporesReleased);

        List<Enemy> enemies;
        if (useArcherRange)
        {
            // The radius grows by 8.66 for each range level above 1; for example, finalValue 3
            // adds 17.32 to the base spore damage range.
            radius += (archerRangeHandler.rangeGroup.finalValue-1) * 8.66f;

            enemies = archerRangeHandler.GetEnemies();
        }
        else
        {
            radius += (defaultRangeHandler.rangeGroup.finalValue - 1) * 8.66f;

            enemies = defaultRangeHandler.GetEnemies();
        }

        
        for (int i = 0; i < enemies.Count; i++)
        {
            if (enemies[i].stats.isFlier)
            {
                // RemoveAt(i--) checks index i again after the next enemy shifts into it, so
                // fliers that sit next to each other are all removed.
                enemies.RemoveAt(i--);
            }
        }

        triggerVfx.Play(pos).ExpandEffect(radius);

        int damage;
        int totalEnemiesDamaged = 0;

        for (int i = 0; i < enemies.Count; i++)
        {
            // Example: EvaluateEnemy 10, multiplier 1.5 and one spore give RoundToInt(15) = 15
            // damage.
            damage = Mathf.RoundToInt(damageGroup.EvaluateEnemy(enemies[i]) * damageGroup.GetMultiplier(enemies[i]) * sporesReleased);
            totalEnemiesDamaged += enemies[i].health.DamageBy(damage, 0, true);

            for (int onHitIndex = 0; onHitIndex < onHitGroup.modifiers.Count; onHitIndex++)
            {
                // isDead is checked again before each on-hit modifier, so none of them run on an
                // enemy killed by the damage or by an earlier modifier.
                if (!enemies[i].health.isDead && onHitGroup.modifiers[onHitIndex].ConditionalsFullfilled(enemies[i]))
                {
                    onHitGroup.modifiers[onHitIndex].HandleHit(enemies[i]);
                }
            }

            hitVfx.Play(enemies[i].colliderModel.center);
        }

        damageTracker.IncrementDamage(totalEnemiesDamaged);
    }
}
