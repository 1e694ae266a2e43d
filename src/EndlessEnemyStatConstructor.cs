/*
 * Singleton that makes fresh EnemyStats copies for endless waves. It picks a random template from
 * a pool, sets health from a base value times the template's multiplier, and adds armor and regen
 * for each endless stage. The elite builders use the same basic pools and only set isElite
 * afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class EndlessEnemyStatConstructor : MonoBehaviour
{
    public static EndlessEnemyStatConstructor I;

    [Header("Ground")]
    public int baseGroundHealth;
    public List<EnemyStats> basicGroundTypes;

    [Header("Flier")]
    public int baseFlierHealth;
    public List<EnemyStats> basicFlierTypes;

    [Header("Ability")]
    public List<EnemyStats> abilityGroundTypes;

    public EnemyStats blankEnemyStats;

    private void Awake()
    {
        if(I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    /// <summary>
    /// Instantiate makes a copy, so the pool templates stay unchanged. For example, base 100 with
    /// healthMulti 1.5 gives 150 health, and armorPerStage 2 at endless stage 3 adds 6 armor;
    /// scalesToStage is then turned off.
    /// </summary>
    private EnemyStats MakeEnemy(List<EnemyStats> pool, int baseHealth)
    {
        // INITIALIZE TYPE //
        EnemyStats newStats = Instantiate(pool[Random.Range(0, pool.Count)]);

        // APPLY HEALTH MULTI //
        newStats.health = Mathf.RoundToInt(baseHealth * newStats.healthMulti);

        // APPLY ARMOR MULTI //
        newStats.armor += newStats.armorPerStage * EndlessModeManager.I.EndlessStageNumber;

        // APPLY REGEN MULTI //
        newStats.regenPerSecond += newStats.regenPerStage * EndlessModeManager.I.EndlessStageNumber;

        // OVERRIDE SPEED SCALING //
        newStats.scalesToStage = false;

        // RETURN //
        return newStats;
    }

    public EnemyStats MakeBasicGround()
    {
        return MakeEnemy(basicGroundTypes, baseGroundHealth);
    }

    public EnemyStats MakeBasicFlier()
    {
        return MakeEnemy(basicFlierTypes, baseFlierHealth);
    }

    public EnemyStats MakeEliteGround()
    {
        EnemyStats enemy = MakeEnemy(basicGroundTypes, baseGroundHealth);
        enemy.isElite = true;

        return enemy;
    }

    public EnemyStats MakeEliteFlier()
    {
        EnemyStats enemy = MakeEnemy(basicFlierTypes, baseFlierHealth);
        enemy.isElite = true;

        return enemy;
    }

    public EnemyStats MakeAbilityGround()
    {
        return MakeEnemy(abilityGroundTypes, baseGroundHealth);
    }
}
