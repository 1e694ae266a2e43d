/*
 * Releases spores from a trap at a fixed interval while enemies stand on its tile, dealing area
 * damage and on-hit effects. FixedUpdate drives TriggerTrap, which scans enemiesOnMyTile and may
 * shoot a spore at the first flier. For ground enemies it calls HandleTriggerAt, which spends
 * spores and calls HandleSporeReleaseAt to damage everything in range. Release count and range
 * come from the parent MushroomTrapHandler, and total damage goes to the parent
 * TowerDamageTracker.
 */
using System.Collections.Generic;
using UnityEngine;
using Helpers;
public class TrapDamager : MonoBehaviour
{
    [HideInInspector] public List<Enemy> enemiesOnMyTile;
    [Header("Stats")]
    public DamageGroup damageGroup;

    public OnHitGroup onHitGroup;
    public AttackSpeedGroup attackSpeedGroup;
    public SporeShooter sporeShooter;
    [Header("VFX")]
    public VFX triggerVfx;
    public VFX hitVfx;
    protected MushroomTrapAnimator trapAnimator;
    protected SporeGenerator sporeGenerator;
    public MushroomTrapHandler myTrapHandler;
    protected TowerDamageTracker damageTracker;
    float timeSinceLastTrigger;

    // Start is called before the first frame update
    void Start()
    {
        timeSinceLastTrigger = Time.fixedTime;
        trapAnimator = GetComponent<MushroomTrapAnimator>();
        sporeGenerator = GetComponent<SporeGenerator>();
        myTrapHandler = GetComponentInParent<MushroomTrapHandler>();
        damageTracker = GetComponentInParent<TowerDamageTracker>();
    }

    void FixedUpdate()
    {
        // The loop catches up on missed intervals: with secondsPerAttack 0.5, the last trigger at
        // 10.0 and fixedTime 11.2, it fires twice and leaves the timer at 11.0. secondsPerAttack
        // must be positive for the loop to end.
        while (Time.fixedTime - timeSinceLastTrigger > attackSpeedGroup.secondsPerAttack)
        {
            TriggerTrap();
            timeSinceLastTrigger += attackSpeedGroup.secondsPerAttack;
        }
    }
    protected virtual void TriggerTrap()
    {
        // The trigger animation state is cleared every interval and set again only when spores are
        // released.
        trapAnimator.SetTrapTriggerState(false);
        if (enemiesOnMyTile.Count < 1 || sporeGenerator.sporeCount < 1)
            return;
        bool hitGround = false;
        bool hitFlier = false;
        for(int i = 0; i < enemiesOnMyTile.Count; i++)
        {
            // The scan stops once both a ground enemy and a flier have been seen.
            if (hitFlier && hitGround) //we only want to trigger a max of two times at most
                break;
            if (enemiesOnMyTile[i].health.isDead)
                continue;
            if (!enemiesOnMyTile[i].stats.isFlier) //ground enemy gets the enemy trigger type
                hitGround = true;
            else
            {
                if (!hitFlier)
                {
                    if (myTrapHandler.shootSporesAtFliers) //spirit forces spore release to the flier
                        sporeShooter.ShootSporeAt(enemiesOnMyTile[i]);
                    // Only the first live flier can be shot with a spore in each trigger.
                    hitFlier = true;
                }
                //anyway we'll need to check if there are more enemies // we cannot return yet because we might find a ground enemy
                continue;
            }           
        }
        // With only fliers on the tile, there is no area release.
        if(hitGround)
            HandleTriggerAt(transform.position, true); //note for Allow Spore Release To Target Fliers false only hits fliers with spores shot

    }
    public void HandleTriggerAt(Vector3 pos, bool includeFliers)
    {
        if(sporeGenerator.sporeCount < 1) { return; }

        // The released spores are taken from the count before the damage is applied.
        int sporesReleased = myTrapHandler.GetSporeReleaseCount(sporeGenerator.sporeCount);
        sporeGenerator.ChangeCountBy(-sporesReleased);
        HandleSporeReleaseAt(pos, includeFliers, sporesReleased);
        myTrapHandler.InvokeSporeRelease();
        // The max-release event needs the release to equal the handler's per-trigger maximum
        // exactly.
        if(sporesReleased == myTrapHandler.maxSporeReleasePerTrigger)
        {
            myTrapHandler.InvokeMaxSporeRelease();
        }
        trapAnimator.SetTrapTriggerState(true);
    }
    public virtual void HandleSporeReleaseAt(Vector3 pos, bool includeFliers, int sporesReleased = 1)
    {
        enemies.Clear();
        float radius = myTrapHandler.GetSporeDamageRange(sporesReleased);
        AreaOfEffect.GetEnemiesIn(pos, radius, enemies, includeFliers);
        // The trigger effect is scaled to the damage radius.
        triggerVfx.Play(pos).ExpandEffect(radius);
        int damage;
        int totalDmg = 0;

        for (int i = 0; i < enemies.Count; i++)
        {
            // For example, a base of 12 with multiplier 1 and 3 spores gives 36; Mathf.RoundToInt
            // rounds to the nearest whole number instead of truncating.
            damage = Mathf.RoundToInt(damageGroup.EvaluateEnemy(enemies[i]) * damageGroup.GetMultiplier(enemies[i]) * sporesReleased);
            // Armor penetration is always 0 here, and the total adds up what DamageBy returns.
            totalDmg += enemies[i].health.DamageBy(damage, 0);
            for (int j = 0; j < onHitGroup.modifiers.Count; j++)
            {
                // Death is checked before each modifier, so one that kills the enemy stops the
                // rest.
                if (!enemies[i].health.isDead && onHitGroup.modifiers[j].ConditionalsFullfilled(enemies[i]))
                    onHitGroup.modifiers[j].HandleHit(enemies[i]);
            }
            hitVfx.Play(enemies[i].colliderModel.center);
        }
        damageTracker.IncrementDamage(totalDmg);
    }
    /// <summary>
    /// This list is reused by every release and cleared at the start of each.
    /// </summary>
    List<Enemy> enemies = new List<Enemy>();
}
