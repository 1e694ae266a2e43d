/*
 * Tracks an enemy's hit points and turns incoming damage, damage over time, healing and shock into
 * changes to them. DamageBy runs damage through an optional replacement calculation, the armor
 * handler and the damage multiplier before TakeDamage; true damage and damage-over-time ticks skip
 * armor. TakeDamage is the one place health is lowered: it raises onDamage, applies shock, shows a
 * popup, reports to damage trackers and calls Die once health drops below 1. Die acts once per
 * activation until OnEnable clears isDead for reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{
    public int currentHealth;
    public int maxHealth;
    public Enemy enemy;
    public ArmorHandler armorHandler;
    public RegenHandler regenHandler;
    EffectTracker effTracker;
    DmgPopupManager popupManager;


    public bool isHealable;
    public bool isDead;
    public float critChanceModifier;
    public float critDamageModifier;

    public float damageMultiplier = 1; //1 is normal

    [HideInInspector] public ShockStats myShockStats;
    Collider myCollider;

    /// <summary>
    /// Receive each damage amount taken while addToTrackers is true, including damage-over-time
    /// ticks.
    /// </summary>
    public List<IDamageTracker> damageTrackers = new List<IDamageTracker>();

    #region Damage Methods

    /// <summary>
    /// When set, replaces the raw damage amount in DamageBy and TrueDamageBy; it is cleared on
    /// death and on disable so a pooled enemy does not keep it.
    /// </summary>
    public DamageCalculation damageCalculation;
    public delegate int DamageCalculation(int num, int armorPen);

    Color32 critColor = new Color32(255, 100, 4, 255);
    #endregion
    private void Awake()
    {
        enemy = GetComponent<Enemy>();
        armorHandler = GetComponent<ArmorHandler>();
        myCollider = GetComponent<Collider>();
        regenHandler = GetComponent<RegenHandler>();
        effTracker = GetComponent<EffectTracker>();
        popupManager = GetComponent<DmgPopupManager>(); 
    }

    /// <summary>
    /// currentHealth is not reset here; EnemyStatSetter.SetStats sets it when the enemy is
    /// respawned.
    /// </summary>
    private void OnEnable()
    {
        isDead = false;
        isHealable = true;
        myCollider.enabled = true;
        damageMultiplier = 1;
        myShockStats = null;
    }
    #region Damage
    public int DamageBy(int dmg, int armorPen, bool addToTrackers = true)
    {

        // Enemies not yet started by StartMovement ignore hit damage entirely.
        if(!enemy.movement.spawned)
        {
            return 0;
        }
        int dmgTaken;
            
        
        if (damageCalculation != null)
        {
            dmgTaken = damageCalculation(dmg, armorPen);
        }
        else
        {
            dmgTaken = dmg;
        }

        //Minimum 1 dmg
        if (dmgTaken < 1)
            return 0;


        // Worked example: 10 damage with no calculation, reduced by armor to 7, then multiplied by
        // 1.2 gives 8.4, rounded to 8.
        dmgTaken = armorHandler.CalculateReduction(dmgTaken, armorPen, out bool armored);

        //Apply dmg multiplier
        dmgTaken = Mathf.RoundToInt(dmgTaken * damageMultiplier); 
        TakeDamage(dmgTaken, true, false, armored, addToTrackers);
        return dmgTaken;
    }

    WaitForSeconds waitOneSec = new WaitForSeconds(1);

    // dmg per tick
    public void ApplyDot(int dmg, float time, bool damageIsPerTick = false)
    {
        // With damageIsPerTick, dmg is dealt every second for time rounded to whole ticks;
        // otherwise dmg is a total spread across time seconds.
        if (damageIsPerTick)
            StartCoroutine(DamageOverTime(dmg, Mathf.RoundToInt(time)));
        else
            StartCoroutine(DamageOverTime(dmg, time));
    }

    IEnumerator DamageOverTime(int totalDmg, float time) //dmg per second
    {
        // Example: 10 damage over 3 seconds gives ticks of 4, 4 and the remaining 2; the first
        // tick lands at once, before the first wait.
        int dmgPerTick = Mathf.CeilToInt(totalDmg / time);
        int dmgTaken = 0;

        while (dmgTaken < totalDmg)
        {
            if ((totalDmg - dmgTaken) < dmgPerTick)
            {
                dmgPerTick = (totalDmg - dmgTaken);
            }

            TakeDamage(dmgPerTick,true,false,false); //No armor calcs
            dmgTaken += dmgPerTick;
            yield return waitOneSec;
        }
    }
    IEnumerator DamageOverTime(int damagePerTick, int tickCount) //dmg per second
    {
        while (tickCount > 0)
        {
            TakeDamage(damagePerTick, true, false, false); //No armor calcs
            tickCount--;
            yield return waitOneSec;
        }
    }

    public int TrueDamageBy(int dmg)
    {
        int dmgTaken;

        if (damageCalculation != null)
        {
            // Passes a very high armor penetration so a replacement calculation treats the hit as
            // ignoring armor.
            dmgTaken = damageCalculation(dmg, 9999);
        }
        else
        {
            // Without a calculation, armor is skipped and the multiplied damage is floored: 7
            // damage at 1.5 gives 10.
            dmgTaken = Mathf.FloorToInt(dmg * damageMultiplier);
        }
            

        //Take Damage
        if (dmgTaken > 0)
            TakeDamage(dmgTaken,true,false,false);
        return dmgTaken;
    }
    #endregion

    #region Heal
    public event Action onHeal;

    //Base Healing
    public void HealBy(int val)
    {
        if (!isHealable) return;
        // Scaled by the regen multiplier and floored, then capped at max health: 5 healing at 0.5
        // gives 2.
        int newVal = Mathf.FloorToInt(val * regenHandler.regenMultiplier);

        currentHealth += newVal;
        if (currentHealth > maxHealth)
            currentHealth = maxHealth;

        onHeal?.Invoke();
    }
    #endregion

    public event Action onDamage;

    #region Take Damage
    private void TakeDamage(int dmg, bool appliesShock = true, bool isShockDamage = false, bool armored = false,bool addToTrackers = true)
    {
        currentHealth -= dmg;

        onDamage?.Invoke();

        // Damage dealt through ShockBy passes appliesShock as false, so shock damage never starts
        // another shock.
        if (appliesShock == true && myShockStats != null)
            myShockStats.Shock(enemy, dmg);
        PopDmg(dmg, isShockDamage, armored);

        if (addToTrackers)
        {
            for (int i = 0; i < damageTrackers.Count; i++)
            {
                damageTrackers[i].TrackDamage(enemy, dmg);
            }
        }

        //If our dmg was negative, events will not get triggered
        if (currentHealth < 1)
        {
            Die();
        }

    }

    public void ShockBy(int dmg)
    {
        TakeDamage(dmg, false, true, false);
    }
    private void PopDmg(int dmg, bool isShock, bool armored)
    {

        popupManager.ShowDmg(dmg, effTracker.IsEffectedBy<BurningEffect>(), isShock, armored);
    }
    #endregion

    #region Death Methods
    public delegate void DeathEvent(Enemy e);
    public event DeathEvent onDeathGetEnemy;
    public event Action onDeath;

    void Die()
    {
        // Guards against a second death from later damage-over-time ticks or ExecuteEnemy on an
        // enemy that is already dead.
        if (isDead)
            return;

        isDead = true;
        // A disabled collider takes part in no further trigger or physics contacts while the death
        // animation plays.
        myCollider.enabled = false;
        damageCalculation = null;
        onDeath?.Invoke();

        // Death listeners on the tile nearest the corpse are told after the onDeath handlers have
        // run.
        HexTile.GetClosestTileFrom(transform.position, false, false).enemyContainer.TriggerEnemyDeathEvent(enemy);
        onDeathGetEnemy?.Invoke(enemy);

        if (enemy.stats.isElite)
            GameStatTracker.I.elitesKilled++;
    }
    #endregion

    public void ExecuteEnemy()
    {
        Die();
    }

    private void OnDisable()
    {
        damageCalculation = null;
    } 

}
