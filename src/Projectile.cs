/*
 * A pooled projectile that turns a collision or the end of its path into damage through the
 * owner's OnHitHandler. ProjectileMovement carries it to an enemy or a point, and
 * ProjectileCollision reports hits. Both routes feed HandleEnemyHit, which chooses single-target
 * or area damage, runs projectile modifiers, effects and after-effects, and grows the chain
 * multiplier. onHitHandler is not set in this class and must be assigned before the first hit.
 * OnDisable resets the per-flight state: hit count, chain multiplier and modifier list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Projectile : PooledMonoBehaviour
{
    public bool isAoe;
    public float aoeRadius;
    public float bonusRadius;
    public bool applyOnHits;
    public float damageMultiplier = 1;
    public bool overrideExplosionPos;

    public VFX customExplosionVfx;
    public Transform explosionPosOverride;

    [HideInInspector] public bool aoeIsConditional;
    [HideInInspector] public ProjectileMovement movement;
    [HideInInspector] public ProjectileCollision collisionScript;
    [HideInInspector] public AoEGroup aoeGroup;
    [HideInInspector] public AfterEffectGroup afterEffectGroup;
    [HideInInspector] public OnHitHandler onHitHandler;
    [HideInInspector] public bool hasBeenSplit;
    public TowerVfxHandler vfxHandler;
    public ProjectileDisabler disabler;
    bool returnToSender;
    float chainMultiplier;
    public float firstHitMultiplier = 1f;
    public float firstHitAreaBonus;
    private List<Enemy> enemiesInArea = new List<Enemy>();
    public int enemyHitCt;
    public List<ProjectileModifier> projMods;

    void Awake()
    {
        movement = GetComponent<ProjectileMovement>();
        collisionScript = GetComponent<ProjectileCollision>();
        // These handlers are subscribed once for the object's lifetime, not on each fire.
        collisionScript.onCollide += HandleEnemyHit;
        movement.onEndPath += HandleEndPath;        
        disabler = GetComponent<ProjectileDisabler>();
    }

    public void FireAt(Enemy targetEnemy, bool targetIsPrimary = true, AttackAnimator animator = null)
    {
        collisionScript.isTriggered = false;
        collisionScript.targetIsPrimary = targetIsPrimary;
        movement.SetDestination(targetEnemy, animator);
    }

    public void FireAt(Vector3 targetPos, AttackAnimator animator = null, bool _returnToSender = false)
    {
        returnToSender = _returnToSender;
        collisionScript.isTriggered = false;
        // Shots at a position never count as hitting a primary target.
        collisionScript.targetIsPrimary = false;
        movement.SetDestination(targetPos, animator);
    }

    void HandleEndPath()
    {
        if (collisionScript == null || disabler == null)
            return;
        // While more than one bounce remains and bounceFromDead is set, the path end goes to the
        // collision script instead of exploding.
        if (collisionScript.bouncesLeft > 1 && collisionScript.bounceFromDead)
        {

            collisionScript.BounceFromDead();
            return;
        }
        if (returnToSender) 
        {
            // The projectile is rerouted to the owner at height 2 and the flag is cleared, so the
            // next path end explodes.
            movement.SetDestination(new Vector3(onHitHandler.transform.position.x, 2, onHitHandler.transform.position.z), null);
            returnToSender = false;
            return;
        }


        collisionScript.isTriggered = true;
        // A detonation with no enemy still deals area damage when a radius applies; otherwise only
        // the effect plays.
        HandleEnemyHit(null);
        disabler.ReturnToPool();
    }

    void HandleEnemyHit(Enemy enemy)
    {
        enemiesInArea.Clear();
        //this is the position where damage will be applied
        Transform myTransform = transform;
        if (overrideExplosionPos && explosionPosOverride != null)
        {
            myTransform = explosionPosOverride;
        }
        Vector3 pos = myTransform.position;
        //chain multiplier will be used for damage calcs
        float cm = chainMultiplier * damageMultiplier;
        // For example, chainMultiplier 1, damageMultiplier 1 and firstHitMultiplier 1.5 give 1.5
        // on the first hit and 1 afterwards unless the chain grows.
        if(enemyHitCt == 0)
        {
            cm *= firstHitMultiplier;
        }
        // The first hit gets area treatment whenever firstHitAreaBonus is positive, even for a
        // non-area projectile.
        if (isAoe || (enemyHitCt == 0 && firstHitAreaBonus > 0))
        {
            
            //this is where the AOE bonus is determined
            float range = DetermineAreaOfEffect(enemy);
            if(range > 0)
            {
                // Fliers are included only if the owner's targeting handler can target them; the
                // list was cleared above because this call appends to it.
                AreaOfEffect.GetEnemiesIn(myTransform.position, range, enemiesInArea, onHitHandler.myTargetingHandler.canTargetFliers);
                //all enemies in the area are handled
                onHitHandler.EnemyHit(enemiesInArea, cm, applyOnHits);
                
                for (int i = 0; i < enemiesInArea.Count; i++)
                {
                    HandleProjMods(enemiesInArea[i]);
                }
                vfxHandler?.PlaySubHit(enemiesInArea);
            }
            else if(enemy != null)
            {
                // A zero or negative radius falls back to hitting only the struck enemy.
                onHitHandler.EnemyHit(enemy, cm, applyOnHits);
                HandleProjMods(enemy);
            }            
            if (customExplosionVfx != null)
            {
                vfxHandler?.PlayHit(pos, customExplosionVfx, range);
            }            
            else
            {
                vfxHandler?.PlayHit(pos, range);
            }
        }
        else
        {
            if (enemy != null)
            {
                onHitHandler.EnemyHit(enemy, cm, applyOnHits);
                HandleProjMods(enemy);
                vfxHandler?.PlayHit(enemy, 0);
            }
            else
            {
                vfxHandler?.PlayHit(pos, 0);
            }         
        }
        if (afterEffectGroup != null)
        {
            // After-effects run on every hit, with a null enemy when the path ended without one.
            afterEffectGroup.HandlerAfterEffects(this, enemy);
        }
        // The counter rises after the hit, so first-hit bonuses apply only to the first call of
        // each flight.
        enemyHitCt++;
        if (onHitHandler.chainMultiplies)
        {
            // The multiplier compounds: with multiplierPerChain 0.2, it goes 1, 1.2, 1.44 over
            // three hits.
            chainMultiplier *= (1 + onHitHandler.multiplierPerChain);
        }
        else
        {
            chainMultiplier = 1;
        }
    }

    /// <summary>
    /// This is where we handle projectile mods for each enemy that is hit.
    /// Projectile Mods are used to implement hit effects for projectiles
    /// </summary>
    void HandleProjMods(Enemy enemy) 
    {
        if(enemy == null || projMods == null || projMods.Count < 1)
        {
            return;
        }
        for (int i = 0; i < projMods.Count; i++)
        {
            projMods[i].HandleHit(enemy, this);
        }
    }

    float DetermineAreaOfEffect(Enemy enemy)
    {
        float radius;
        // The conditional radius needs a struck enemy, so a path-end detonation uses aoeRadius.
        if (aoeIsConditional && enemy != null)
        {
            radius = aoeGroup.GetConditionalRadius(enemy);
        }
        else
        {
            radius = aoeRadius;
        }
        radius += bonusRadius;
        if (enemyHitCt == 0)
        {
            // For example, aoeRadius 0, bonusRadius 0 and firstHitAreaBonus 2 give 2 on the first
            // hit and 0 afterwards, which turns later hits single-target.
            radius += firstHitAreaBonus;
        }
        return radius;
    }

    private void OnDisable()
    {
        base.OnDisable();
        returnToSender = false;
        chainMultiplier = 1;
        // A reused projectile starts with no modifiers until new ones are assigned.
        projMods = null;
        enemyHitCt = 0;
    }

    private void OnEnable()
    {
        // hasBeenSplit is cleared each time the object is enabled.
        hasBeenSplit = false;
    }
    
    private void OnDestroy()
    {
        movement.onEndPath -= HandleEndPath;
    }
}
