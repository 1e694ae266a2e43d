/*
 * Runs the cyclone tower's spins. The last index of spinCount is empowered, and every earlier
 * index is basic. Both paths get enemies from the RangeHandler and pass them to
 * TargetingHandler.GetAllValidTargets. They then play VFX, deal damage through OnHitHandler and
 * run the matching EmpoweredEffectHandler. An empowered spin raises onEmpoweredStart before its
 * hits and onEmpoweredEnd after its effects, so listeners can change empoweredMultiplier or apply
 * modifiers for that spin only. Each empowered hit also runs the empoweredOnHits whose
 * conditionals all pass. The hit methods return damage totals and are reused by mini cyclones and
 * shockwaves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CycloneSpinHandler : MonoBehaviour
{
    [Header("Cyclone Settings")]
    public int spinCount;
    public float empoweredMultiplier;

    private RangeHandler rangeHandler;
    private TargetingHandler targetingHandler;
    private OnHitHandler onHitHandler;
    public CycloneAttackHandler attackHandler;
    public EmpoweredEffectHandler empoweredEffectHandler;
    /// <summary>
    /// This handler is not looked up in Awake, so it has to come from an inspector assignment.
    /// </summary>
    public EmpoweredEffectHandler basicSpinEffectHandler;
    public CycloneVfxHandler vfxHandler;

    public List<OnHitModifier> empoweredOnHits;

    /// <summary>
    /// Awake overwrites the public vfxHandler, empoweredEffectHandler and attackHandler with
    /// GetComponent results, which replaces any inspector values.
    /// </summary>
    void Awake()
    {
        rangeHandler = GetComponent<RangeHandler>();
        targetingHandler = GetComponent<TargetingHandler>();
        onHitHandler = GetComponent<OnHitHandler>();
        vfxHandler = GetComponent<CycloneVfxHandler>();
        empoweredEffectHandler = GetComponent<EmpoweredEffectHandler>();
        attackHandler = GetComponent<CycloneAttackHandler>();
    }

    public void HandleSpinRelease(int spinIndex)
    {
        // With spinCount 3, indices 0 and 1 are basic and 2 is empowered. Any index at or above
        // spinCount-1 is empowered, so a spinCount of 1 or less makes every spin empowered.
        if (spinIndex < (spinCount - 1))
        {
            HandleBasicSpin();
            return;
        }

        HandleEmpoweredSpin();
    }

    private void HandleBasicSpin()
    {
        List<Enemy> enemiesInRange = rangeHandler.GetEnemies();
        targetingHandler.GetAllValidTargets(enemiesInRange);
        vfxHandler.PlaySpin();
        HandleHit(enemiesInRange);
        basicSpinEffectHandler.HandleEmpoweredEffects(enemiesInRange);
    }

    public int HandleHit(List<Enemy> enemies)
    {
        int dmg = 0;
        for(int i = 0; i < enemies.Count; i++)
        {
            dmg += HandleHit(enemies[i]);
        }
        return dmg;
    }

    public int HandleHit(Enemy enemy)
    {
        // Fliers are skipped and count as 0 damage unless the tower can target fliers or the
        // enemy's anyCanTarget is set.
        if(enemy.stats.isFlier && !targetingHandler.canTargetFliers && !enemy.anyCanTarget)
        {
            return 0;
        }
        vfxHandler.PlayHits(enemy);
        // A basic hit uses multiplier 1; the returned value is summed as damage dealt.
        return onHitHandler.EnemyHit(enemy, 1, true);
    }

    public event Action onEmpoweredStart;
    public event Action onEmpoweredEnd;

    private void HandleEmpoweredSpin()
    {
        // Listeners run before enemies are gathered and hit, so any change they make to
        // empoweredMultiplier applies to this spin. onEmpoweredEnd runs after the effects so they
        // can undo it.
        onEmpoweredStart?.Invoke();
        List<Enemy> enemiesInRange = rangeHandler.GetEnemies();
        targetingHandler.GetAllValidTargets(enemiesInRange);
        vfxHandler.PlaySpinEmpowered();
        HandleEmpoweredHit(enemiesInRange);
        empoweredEffectHandler.HandleEmpoweredEffects(enemiesInRange);
        onEmpoweredEnd?.Invoke();
    }

    public int HandleEmpoweredHit(List<Enemy> enemies)
    {
        int dmg = 0;
        for (int i = 0; i < enemies.Count; i++)
        {
            dmg += HandleEmpoweredHit(enemies[i]);
        }
        return dmg;
    }

    /// <summary>
    /// The bonus is added to the base: an empoweredMultiplier of 2 and a bonus of 0.5 pass 2.5 to
    /// EnemyHit.
    /// </summary>
    public int HandleEmpoweredHit(Enemy enemy, float bonusEmpoweredMultiplier = 0)
    {
        if (enemy.stats.isFlier && !targetingHandler.canTargetFliers && !enemy.anyCanTarget)
        {
            return 0;
        }
        vfxHandler.PlayHitsEmpowered(enemy);
        for (int i = 0; i < empoweredOnHits.Count; i++)
        {
            var mod = empoweredOnHits[i];
            bool conditionsMet = true;

            // Every conditional is checked without stopping early, and a single failure skips the
            // modifier for this enemy.
            for (int j = 0; j < mod.conditionals.Count; j++)
            {
                if (!mod.conditionals[j].ConditionFulfilled(enemy))
                {
                    conditionsMet = false;
                }
            }

            if (conditionsMet)
            {
                mod.HandleHit(enemy);
            }
        }
        return onHitHandler.EnemyHit(enemy, empoweredMultiplier + bonusEmpoweredMultiplier, true);
    }
}
