/*
 * Applies a source's damage and on-hit modifiers to one or many enemies and raises events for
 * hits, damage and kills. Each EnemyHit call runs HandleDamage, then HandleOnHit, then the events.
 * HandleDamage reads the DamageGroup and ArmorPenGroup found on the same GameObject and raises
 * onKill when the target ends up dead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OnHitHandler : MonoBehaviour
{
    public DamageGroup damageGroup;
    public OnHitGroup onHitGroup;
    public ArmorPenGroup armorPenGroup;
    public TargetingHandler myTargetingHandler;
    public ShockStats shockStats;
    public bool ignoresArmor;
    public bool chainMultiplies;
    public float multiplierPerChain;
    public delegate void EnemiesHitEvent(List<Enemy> enemies);
    public event EnemiesHitEvent onEnemiesHit;
    public delegate void DamageDealtEvent(int dmg);
    public event DamageDealtEvent onDamageDealt;
    public event Action onEnemyHit;
    

    private void Awake()
    {
        onHitGroup = GetComponent<OnHitGroup>();
        damageGroup = GetComponent<DamageGroup>();
        armorPenGroup = GetComponent<ArmorPenGroup>();
        myTargetingHandler = GetComponent<TargetingHandler>();
        // Instantiate copies the assigned ShockStats asset, so this handler's copy can change
        // without altering the shared asset.
        shockStats = Instantiate(shockStats);
    }

    public int EnemyHit(Enemy enemy, float bonusDamageMultiplier = 1, bool applyOnHits = true)
    {
        // A dead target gets no damage, no on-hits and no events.
        if (enemy.health.isDead)
        {
            return 0;
        }
        int dmgDealt = HandleDamage(enemy, bonusDamageMultiplier);
        if (applyOnHits)
        {
            HandleOnHit(enemy);
        }
        if (onEnemiesHit != null)
        {
            // Listeners receive a reused list that the next single hit overwrites, and it is
            // filled only when someone is subscribed.
            enemyHitList.Clear();
            enemyHitList.Add(enemy);
            onEnemiesHit(enemyHitList);
        }
        onEnemyHit?.Invoke();
        onDamageDealt?.Invoke(dmgDealt);
        return dmgDealt;
    }
    public int EnemyHit(List<Enemy> enemies, float bonusDamageMultiplier = 1, bool applyOnHits = true)
    {
        // An empty list returns 0 without raising any event.
        if (enemies.Count == 0)
        {
            return 0;
        }
        int dmgDealt = 0; ;
        for (int i = 0; i < enemies.Count; i++)
        {
            if (!enemies[i].health.isDead)
            {
                dmgDealt += HandleDamage(enemies[i], bonusDamageMultiplier);
                if (applyOnHits)
                {
                    HandleOnHit(enemies[i]);
                }
            }
        }
        // The events fire once per call with the whole input list, dead enemies included.
        onEnemiesHit?.Invoke(enemies);
        onEnemyHit?.Invoke();
        onDamageDealt?.Invoke(dmgDealt);
        return dmgDealt;
    }

    public delegate void KillEvent(Enemy e);
    public event KillEvent onKill;
    public int HandleDamage(Enemy enemy, float bonusMultiplier = 1f, bool dealTrueDamage = false)
    {
        int damage = damageGroup.EvaluateEnemy(enemy);
        float multiplier = damageGroup.GetMultiplier(enemy);
        // The cast truncates: a base of 10 with a 1.5 multiplier and a 1.25 bonus gives 18.75,
        // which becomes 18.
        damage = (int)(damage * multiplier * bonusMultiplier);
        int dmgDealt = damage;
        if (ignoresArmor || dealTrueDamage)
        {
            // The true-damage path reports the computed damage, not a value returned by health.
            enemy.health.TrueDamageBy(damage);
        }
        else
        {
            // Zero or negative damage skips armor and is reported as is.
            if (damage > 0)
            {
                int armPen = armorPenGroup.GetArmorPen(enemy);
                dmgDealt = enemy.health.DamageBy(damage, armPen);
            }
        }
        if (enemy.health.isDead)
        {
            // onKill fires whenever the target is dead after this call.
            onKill?.Invoke(enemy);
        }
        return dmgDealt;
    }
    void HandleOnHit(Enemy enemy)
    {
        for (int i = 0; i < onHitGroup.modifiers.Count; i++)
        {
            // Once an earlier modifier kills the enemy, the later modifiers are skipped.
            if (enemy.health.isDead)
            {
                return;
            }
            // Every conditional must hold for HandleHit to get the enemy.
            if (onHitGroup.modifiers[i].ConditionalsFullfilled(enemy))
            {
                onHitGroup.modifiers[i].HandleHit(enemy);
            }
        }
    }
    List<Enemy> enemyHitList = new List<Enemy>();
}
