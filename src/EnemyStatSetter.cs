/*
 * Applies an EnemyStats asset to a pooled enemy when it spawns: base values first, then event-wave
 * and endless-mode scaling, then the difficulty multipliers, which therefore compound on the
 * earlier changes. It also attaches a pooled model under the enemy, adds the asset's abilities and
 * registers the enemy in the collection. One instance is kept as a singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyStatSetter : MonoBehaviour
{
    public static EnemyStatSetter I;

    public float healthModifier;
    public float speedModifier;
    public int armorModifier;
    public int regenModifier;
    public List<EnemyAbility> eventAbilities;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    public void SetStats(Enemy enemy,EnemyStats stats)
    {
        enemy.health.maxHealth = stats.health;
        enemy.health.currentHealth = enemy.health.maxHealth;
        enemy.regenHandler.SetRegenTo(stats.regenPerSecond); 
        enemy.armorHandler.armor = stats.armor;
        enemy.movement.speed = stats.speed;
        enemy.movement.isFlier = stats.isFlier;

        if (EventWaveManager.I.waveIsEvent)
        {
            ScaleToEvent(enemy, stats);
        }

        if (EndlessModeManager.I.isInEndlessMode)
        {
            EndlessScaler.I.ScaleEnemy(enemy, stats);
        }

        enemy.lootHandler.soulValue = stats.soulValue;
        enemy.lootHandler.isTitan = stats.isElite;
        enemy.stats = stats;
        enemy.anyCanTarget = false;

        //Add Model
        EnemyCollider col = stats.model.Get<EnemyCollider>(); 
        col.enemy = enemy;
        col.transform.SetParent(enemy.transform, false);
        enemy.colliderModel = col;
        enemy.SetAnimatorEvents();

        // Example: base health 100, an event healthModifier of 0.5 gives 150, then a difficulty
        // multiplier of 1.2 gives 180.
        ScaleToDifficulty(enemy, stats);

        //Add special abilities to the enemy
        for (int i = 0; i < stats.abilities.Count; i++)
        {
            enemy.myAbilityHandler.AddAbility(stats.abilities[i]);
        }

        //To make sure we use a copy so stats aren't permanently changed
        EnemyStats newStats = Instantiate(stats);
        enemy.stats = newStats;
        EnemyCollection.AddEnemy(enemy);
    }

    void ScaleToEvent(Enemy enemy,EnemyStats stats)
    {
        enemy.health.maxHealth = Mathf.RoundToInt(enemy.health.maxHealth * (1+healthModifier));
        enemy.health.currentHealth = enemy.health.maxHealth;
        enemy.armorHandler.armor += armorModifier;
        // Replaces the regen set earlier rather than adding to it, while armor is added on top.
        enemy.regenHandler.SetRegenTo(stats.regenPerSecond + regenModifier);

        //Only for runners
        if(!stats.isFlier && !stats.isElite)
        {
            enemy.movement.speed += speedModifier;
        }

        // Event abilities are added before the asset's own abilities in SetStats.
        for (int i = 0; i < eventAbilities.Count; i++)
        {
            enemy.myAbilityHandler.AddAbility(eventAbilities[i]);
        }
    }

    private void ScaleToDifficulty(Enemy enemy,EnemyStats stats)
    {
        enemy.health.maxHealth = Mathf.RoundToInt(enemy.health.maxHealth * DifficultyManager.monsterHpMulti);
        enemy.health.currentHealth = enemy.health.maxHealth;
        //Assuming we want faster monsters to reach home base faster
        enemy.movement.speed *= DifficultyManager.monsterSpeedMulti;
    }
}
