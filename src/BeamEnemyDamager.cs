/*
 * Deals periodic hits to every living enemy that the beam's finder reports, paced by the
 * attack-speed group shared through the DivineBeam on the same object. Awake caches the sibling
 * components and the on-hit handler from a parent. Start copies the shared group, so the beam must
 * have it assigned before Start runs. Each physics step either builds up time or, once the
 * interval is reached, runs ApplyDamage, which sends each hit through the on-hit handler and plays
 * hit VFX at the enemy's collider centre.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeamEnemyDamager : MonoBehaviour
{

    private DivineBeam beam;
    private AttackSpeedGroup sharedAttackSpeedGroup;
    private BeamEnemyFinder enemyFinder;
    private DivineVFXHandler vfxHandler;
    private OnHitHandler myOnHitHandler;

    private WaitForSeconds damageWait;

    public DamageGroup myDamageGroup;
    public AttackSpeedGroup myAttackSpeedGroup;

    private int beamArmorPen;

    private Coroutine damageCo;


    private void Awake()
    {
        enemyFinder = GetComponent<BeamEnemyFinder>();
        vfxHandler = GetComponent<DivineVFXHandler>();
        beam = GetComponent<DivineBeam>();
        myOnHitHandler = GetComponentInParent<OnHitHandler>();
    }

    private void Start()
    {
        sharedAttackSpeedGroup = beam.sharedAttackSpeedGroup;
        timeSinceLastHit = 0;
    }

    float timeSinceLastHit;


    private void FixedUpdate()
    {
        // At most one attack fires per physics step, and the step that fires adds no time.
        // Subtracting instead of zeroing carries the overshoot into the next interval: with 0.1 s
        // per attack and 0.04 s steps, time goes 0.04, 0.08, 0.12, then fires and leaves 0.02.
        if (timeSinceLastHit < sharedAttackSpeedGroup.secondsPerAttack)
        {
            timeSinceLastHit += Time.fixedDeltaTime;
            return;
        }
        timeSinceLastHit -= sharedAttackSpeedGroup.secondsPerAttack;
        ApplyDamage();
    }

    void ApplyDamage()
    {
        var enemies = enemyFinder.GetEnemies();
        for (int i = 0; i < enemies.Count; i++)
        {
            var enemy = enemies[i];
            // Dead enemies that are still listed get no hit and no VFX.
            if (enemy.health.isDead) { continue; }
            myOnHitHandler.EnemyHit(enemy, 1, true);
            vfxHandler.PlayHitVfx(enemy.colliderModel.center.position);
        }
    }

    private IEnumerator DamageEnemies()
    {
        while (true)
        {
            var enemies = enemyFinder.GetEnemies();
            for (int i = 0; i < enemies.Count; i++)
            {
                var enemy = enemies[i];
                if (enemy.health.isDead) { continue; }
                myOnHitHandler.EnemyHit(enemy, 1, true);
            
                vfxHandler.PlayHitVfx(enemy.colliderModel.center.position);
            }
            yield return damageWait;
        }
    }
}
