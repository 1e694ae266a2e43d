/*
 * Aura that watches ground enemies in range and, once one dies, spawns a skeleton at its position
 * on its path. A coroutine on the parent enemy polls enemiesInAura every fixed update, and
 * disabling the aura stops it.
 */
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Enemy Ability", menuName = "Enemy Abilities/Aura/Necromancer Aura")]
public class NecromancerAura : AuraAbility
{
    public EnemyStats skeletonStats;
    public override string AbilityDesc => LocalizationManager.GetTranslation("ENEMY.ABILITIES.AURAS.NECROMANCER");
    
    
    private Coroutine checkCo;

    /// <summary>
    /// Kept separately because the base class clears parentEnemyScript before calling
    /// HandleAuraDisable, which still needs the enemy to stop the coroutine.
    /// </summary>
    private Enemy parentE;
    
    public override void InitializeAura(Enemy parentEnemy)
    {
        parentE = parentEnemy;
        // Started on the enemy, because StartCoroutine belongs to MonoBehaviour and not to
        // ScriptableObject.
        checkCo = parentE.StartCoroutine(CheckForDeadEnemies());
        base.InitializeAura(parentEnemy);
    }

    public override void HandleEnemyEntrance(Enemy enemy)
    {
        // Skeletons are excluded so a dead skeleton never raises another one.
        if (enemy.health.isDead || enemy.stats.isFlier || enemy.stats.enemyLabel == "Skeleton") { return; }
        base.HandleEnemyEntrance(enemy);
    }

    private IEnumerator CheckForDeadEnemies()
    {
        WaitForFixedUpdate waitTime = new WaitForFixedUpdate();
        while (true)
        {
            for (int i = 0; i < enemiesInAura.Count; i++)
            {
                if (enemiesInAura[i].health.isDead)
                {
                    HandleSkeletonSpawn(enemiesInAura[i]);
                    HandleEnemyExit(enemiesInAura[i]);
                }
            }
            yield return waitTime;
        }
    }

    private void HandleSkeletonSpawn(Enemy e)
    {
        GlobalEnemySpawner.I.SpawnEnemy(skeletonStats, e.transform.position, e.movement.path);
    }

    protected override void ApplyAuraEffects(Enemy enemy)
    {
        
    }
    
    protected override void HandleAuraDisable()
    {
        parentE.StopCoroutine(checkCo);
    }

    protected override void RemoveAuraEffects(Enemy enemy)
    {
        
    }
}
