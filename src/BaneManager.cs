/*
 * Singleton that stores a share of the damage each cursed enemy takes and later releases it.
 * AddCurse registers the manager in the enemy's damageTrackers and sums its curse percentages, and
 * TrackDamage adds that percentage of each hit to the enemy's store. Every contDamageInterval,
 * enemies under continuous damage take their store as damage. An enemy whose curses are all
 * removed, or whose store exceeds its health, explodes and deals the store to every enemy within
 * aoeRadius, credited to the latest curse's tower tracker.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaneManager : MonoBehaviour, IDamageTracker
{
    public float aoeRadius;
    public float contDamageInterval;
    
    public VFX liveVfx;
    public VFX deathVfx;
    public VFX aoeHitVfx;
    Dictionary<Enemy, TowerDamageTracker> trackerDict = new Dictionary<Enemy, TowerDamageTracker>();

    private Dictionary<Enemy, float> storedDamage = new Dictionary<Enemy, float>();
    private Dictionary<Enemy, float> percentages = new Dictionary<Enemy, float>();
    private Dictionary<Enemy, int> contDamageCounters = new Dictionary<Enemy, int>();

    

    private List<Enemy> explosionList = new List<Enemy>();
    private List<Enemy> radiusList = new List<Enemy>();
    private List<Enemy> contDmgList = new List<Enemy>();

    public static BaneManager I;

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
    /// Accumulates 0.02 per fixed step toward contDamageInterval for the continuous damage tick.
    /// </summary>
    float f;
    private void FixedUpdate()
    {
        PerformContDamageLoop();
        PerformCheckLoop();
    }
    private void PerformCheckLoop()
    {
        foreach(var enemy in storedDamage)
        {
            // The 0.001 threshold treats the summed percentage as zero despite float rounding, for
            // example after 0.25 and 0.5 are added and then removed again.
            if(percentages[enemy.Key] < .001f || (enemy.Value > enemy.Key.health.currentHealth))
            {
                // Explosions are queued and run after the loop, because HandleExplosion removes
                // entries from storedDamage, which cannot change while it is being enumerated.
                explosionList.Add(enemy.Key);
            }
        }
        HandleExplosions();
    }
    private void HandleExplosions()
    {
        for(int i = 0; i < explosionList.Count; i++)
        {
            HandleExplosion(explosionList[i]);
        }
        if(explosionList.Count > 0)
        {
            explosionList.Clear();
        }
    }
    private void HandleExplosion(Enemy enemy)
    {
        if (!enemy.health.damageTrackers.Contains(this))
        {
            return;
        }
        //remove this from damage trackers
        enemy.health.damageTrackers.Remove(this);
        //apply aoe damage around target
        var totalDamage = 0;
        radiusList.Clear();
        AreaOfEffect.GetEnemiesIn(enemy.colliderModel.center.position, aoeRadius, radiusList, true);
        for(int i = 0; i < radiusList.Count; i++)
        {
            aoeHitVfx.Play(radiusList[i].colliderModel.center);
            // Each enemy in the radius takes the exploding enemy's whole store, truncated to an
            // int: a store of 50.8 deals 50 to each.
            totalDamage += radiusList[i].health.DamageBy((int)storedDamage[enemy], 99999, false);
        }
        //play vfx
        deathVfx.Play(enemy.colliderModel.center, 2);
        if (trackerDict.ContainsKey(enemy))
        {
            trackerDict[enemy].IncrementDamage(totalDamage);
        }
        RemoveEnemy(enemy);
    }
    private void PerformContDamageLoop()
    {
        f += .02f;
        if (f < contDamageInterval)
            return;
        f -= contDamageInterval;
        
        contDmgList.Clear();
        // The keys are copied first, so the dictionary itself is not enumerated while damage is
        // dealt.
        foreach(var enemy in contDamageCounters)
        {
            contDmgList.Add(enemy.Key);
        }
        for(int i = 0; i < contDmgList.Count; i++)
        {
            HandleIsolatedDamage(contDmgList[i]);
        }
    }
    private void HandleIsolatedDamage(Enemy enemy)
    {
        // Needs the enemy to hold stored damage; an enemy under continuous damage but never cursed
        // is skipped here.
        if (!storedDamage.ContainsKey(enemy))
            return;
        var damage = (int)(storedDamage[enemy]);
        liveVfx.Play(enemy.colliderModel.center);
        
        // The store is not drained, so each tick deals the full stored amount again.
        var totalDamage = enemy.health.DamageBy(damage, 99999, false);
        if (trackerDict.ContainsKey(enemy))
        {
            trackerDict[enemy].IncrementDamage(totalDamage);
        }
    }
    public void AddCurse(Enemy enemy, float storagePercent, TowerDamageTracker tracker)
    {
        if (percentages.ContainsKey(enemy))
        {
            trackerDict[enemy] = tracker;
            // Stacked curses add their percentages, and the newest tower's tracker replaces the
            // earlier one for credit.
            percentages[enemy] += storagePercent;
            return;
        }
        AddNewEnemy(enemy, storagePercent, tracker);

    }
    private void AddNewEnemy(Enemy enemy, float storagePercent, TowerDamageTracker tracker)
    {
        storedDamage.Add(enemy, 0);
        percentages.Add(enemy, storagePercent);
        enemy.health.damageTrackers.Add(this);
        trackerDict[enemy] = tracker;
    }
    public void RemoveCurse(Enemy enemy, float storagePercentage)
    {
        if (!percentages.ContainsKey(enemy))
            return;
        percentages[enemy] -= storagePercentage;
    }
    private void RemoveEnemy(Enemy enemy)
    {
        storedDamage.Remove(enemy);
        percentages.Remove(enemy);
        enemy.health.damageTrackers.Remove(this);
        trackerDict.Remove(enemy);
    }
    public void AddToContDamage(Enemy enemy)
    {
        if (contDamageCounters.ContainsKey(enemy))
        {
            contDamageCounters[enemy]++;
            return;
        }
        contDamageCounters.Add(enemy, 1);
    }
    public void RemoveFromContDamage(Enemy enemy)
    {
        if (!contDamageCounters.ContainsKey(enemy))
        {
            return;
        }
        if(--contDamageCounters[enemy] < 1)
        {
            contDamageCounters.Remove(enemy);
        }
    }

    public void TrackDamage(Enemy e, int dmg)
    {
        // Expects e to have come through AddCurse. With a percentage of 0.5, a 40-damage hit adds
        // 20 to the store.
        storedDamage[e] += dmg * percentages[e];
    }
}
