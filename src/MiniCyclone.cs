/*
 * A pooled small cyclone that follows a target enemy and spins spinCount times, spinRate seconds
 * apart. It uses the tower's CycloneSpinHandler, so the last spin is empowered and the rest are
 * basic. While it runs, it raises the target's damage multiplier by incDamageMulti and takes it
 * back after the final spin. If dmgExplodes is set, it then deals 10% of its total spin damage to
 * each enemy in its radius and records that damage with the tower's tracker. Finally it
 * deactivates itself for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;

public class MiniCyclone : PooledMonoBehaviour
{
    private float spinRate;
    private int spinCount;
    private float radius;
    private float incDamageMulti;
    private bool dmgExplodes;
    /// <summary>
    /// Keeps the cyclone 2 units above the enemy.
    /// </summary>
    private Vector3 offset = new Vector3(0, 2f, 0);
    private List<Enemy> eList = new List<Enemy>();
    private List<Enemy> eList2 = new List<Enemy>();

    private CycloneSpinHandler mySpinHandler;
    private TowerDamageTracker myDamageTracker;

    public Enemy targetEnemy;

    public void StartSequence(Enemy target, CycloneSpinHandler spinHandler, float r, int spinCt, float incDamageToApply, bool explodes, TowerDamageTracker damageTracker)
    {
        targetEnemy = target;
        transform.position = target.transform.position + offset;
        mySpinHandler = spinHandler;
        radius = r;
        spinCount = spinCt;
        incDamageMulti = incDamageToApply;
        // Read once at start, so later spin rate changes do not affect a cyclone that is already
        // running.
        spinRate = mySpinHandler.attackHandler.spinRate;
        dmgExplodes = explodes;
        myDamageTracker = damageTracker;
        targetEnemy.health.damageMultiplier += incDamageMulti;
        StartCoroutine(CycloneSequence());
    }

    private void FixedUpdate()
    {
        // Stops following a dead, inactive or missing target but keeps spinning where it last was.
        if(targetEnemy == null || targetEnemy.health.isDead || !targetEnemy.gameObject.activeSelf)
        {
            return;
        }
        transform.position = targetEnemy.transform.position + offset;
    }

    public IEnumerator CycloneSequence()
    {
        int dmgDealt = 0;

        for (int i = 0; i < spinCount; i++)
        {
            eList.Clear();
            AreaOfEffect.GetEnemiesIn(transform.position, radius, eList);

            // With spinCount 3, spins 0 and 1 are basic and spin 2 is empowered. With spinCount 0,
            // no spins run and the sequence goes straight to cleanup.
            if (i < (spinCount - 1))
            {
                mySpinHandler.vfxHandler.PlayMiniSpin(radius, transform);
                dmgDealt += mySpinHandler.HandleHit(eList);
            }
            else
            {
                mySpinHandler.vfxHandler.PlayMiniSpinEmpowered(radius, transform);
                dmgDealt += mySpinHandler.HandleEmpoweredHit(eList);
            }
            // The wait also follows the last spin, so cleanup and the explosion come spinRate
            // seconds after it.
            yield return new WaitForSeconds(spinRate);
        }
        if (targetEnemy != null)
        {
            // Removes exactly the amount added in StartSequence.
            targetEnemy.health.damageMultiplier -= incDamageMulti;
        }

        if (dmgExplodes)
        {
            HandleDamageExplosion(dmgDealt);
        }
        gameObject.SetActive(false);
    }

    private void HandleDamageExplosion(int dmg)
    {
        eList2.Clear();

        // Total spin damage of 347 becomes 34.7, which rounds to 35 per enemy.
        dmg = Mathf.RoundToInt(dmg * .1f);
        AreaOfEffect.GetEnemiesIn(transform.position, radius, eList2);
        int dmgDealt = 0;
        for (int i = 0; i < eList2.Count; i++)
        {
            dmgDealt += eList2[i].health.DamageBy(dmg, 9999, true);
        }
        mySpinHandler.vfxHandler.PlayHitsEmpowered(eList2);
        mySpinHandler.vfxHandler.miniExplosionVfx.Play(transform.position, 0);
        // Only the explosion's damage is reported to the tracker here.
        myDamageTracker.IncrementDamage(dmgDealt);
    }
}
