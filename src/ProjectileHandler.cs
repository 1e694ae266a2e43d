/*
 * Launches pooled projectiles for a tower, either at an enemy or at a world point. Every launch
 * path passes through SetProjectile, which copies the handler's current speed, bounce, pierce, AoE
 * and first-hit settings and its component references onto the projectile. On Start, missing
 * sibling components are looked up, and AoE state is cached from the AoEGroup. That cache is
 * recomputed whenever the group's modifiers change or are removed, so each shot carries the latest
 * radius. onProjSet lets other code adjust a projectile after it has been configured.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectileHandler : MonoBehaviour
{
    public List<Transform> projStarts;

    [Space][Header("Projectile Settings")]
    public Projectile projectilePf;
    public float projSpeed;
    [Header("Chain/Pierce Settings")]
    public int bounceCount;
    public float firstHitMulti;
    
    public bool projIsPierce;
    [Space]
    public int shockCount;
    public bool bounceIsLocked;
    public int lockedBounceVal;
    public int rawBounceVal;
    public float firstHitAreaBonus;
    public int flierExtraBounceReduction;
    public bool onlyTriggerOnTarget;
    bool projIsAoe;
    [SerializeField] float projAoeRadius;
    bool projAoeIsConditional;
    public OnHitHandler onHitHandler;
    public AoEGroup aoeGroup;
    public AfterEffectGroup afterEffectGroup;
    public RangeHandler rangeHandler;
    public TowerVfxHandler vfxHandler;
    [Header("Projectile Mods")]
    public List<ProjectileModifier> projectileMods;
    /// <summary>
    /// Serialized references win; GetComponent only fills those left empty.
    /// </summary>
    private void Start()
    {
        if (onHitHandler is null)
        {
            onHitHandler = GetComponent<OnHitHandler>();
        }
        if (aoeGroup is null)
        {
            aoeGroup = GetComponent<AoEGroup>();
        }
        if (afterEffectGroup is null)
        {
            afterEffectGroup = GetComponent<AfterEffectGroup>();
        }
        if (rangeHandler is null)
        {
            rangeHandler = GetComponent<RangeHandler>();
        }
        if (vfxHandler is null)
        {
            vfxHandler = GetComponent<TowerVfxHandler>();
        }

        // The AoEGroup may live on a parent object. If none is found there either, the
        // subscription below throws.
        if (aoeGroup == null)
        {
            aoeGroup = GetComponentInParent<AoEGroup>();
        }
        aoeGroup.onModifierChange += GetAoe;
        aoeGroup.onModifierRemoved += GetAoe;
        GetAoe();
    }
    void GetAoe()
    {
        // AoE turns on if any modifier exists, conditional or not. The radius always comes from
        // unconditionalValue, so a group with only conditional modifiers gives projIsAoe true and
        // projAoeIsConditional true, with whatever unconditionalValue holds.
        if (aoeGroup.modifiers.Count > 0 || aoeGroup.conditionalModifiers.Count > 0)
        {
            projIsAoe = true;
            projAoeRadius = aoeGroup.unconditionalValue;
            if (aoeGroup.conditionalModifiers.Count > 0)
            {
                projAoeIsConditional = true;
            }
            else
            {
                projAoeIsConditional = false;
            }


        }
        else
        {
            projIsAoe = false;
            projAoeRadius = 0;
            projAoeIsConditional = false;
        }
    }
    #region TargetToEnemies
    public void ProjectileTo(Enemy enemy, AttackAnimator animator = null, int projStartVal = 0, Vector3? startPos = null, bool overrideTriggerOnTarget = false)
    {
       
        // A dead target gets no projectile, and nothing is taken from the pool.
        if (enemy.health.isDead) { return; }
        var proj = projectilePf.Get<Projectile>();
        

        bool triggerOnTarget = onlyTriggerOnTarget;
        if (overrideTriggerOnTarget)
        {
            triggerOnTarget = true;
        }

        Transform start;
        // A start index past the end falls back to the first start point. With two starts, index 2
        // uses projStarts[0]. A negative index would still throw.
        if(projStartVal >= projStarts.Count)
        {
            start = projStarts[0];
        }
        else
        {
            start = projStarts[projStartVal];
        }
        
        // An explicit startPos takes precedence. The animator binds the movement's start transform
        // only when no startPos is given.
        if (startPos.HasValue)
        {
            proj.transform.position = startPos.Value;
        }
        else
        {
            if(animator != null)
            {
                proj.movement.startTransform = start;
            }
            
            proj.transform.position = start.position;
        }
        

        SetProjectile(proj);

        

        // Release goes through a virtual method so subclasses can change how the configured
        // projectile is fired.
        HandleProjectileRelease(proj,enemy,triggerOnTarget, animator);
        

        
    }

    #endregion
    #region TargetToPoint
    /// <summary>
    /// Point shots use the default prefab and the first start point.
    /// </summary>
    public void ProjectileTo(Vector3 target)
    {
        var proj = projectilePf.Get<Projectile>();


        proj.transform.position = projStarts[0].position;

        SetProjectile(proj);

        proj.FireAt (target);
    }
    public void ProjectileTo(Vector3 target, Vector3 startPos, Projectile specialProj = null)
    {
        Projectile proj;

        

        // specialProj replaces the prefab for this shot only, but still gets every handler setting
        // from SetProjectile.
        if(specialProj != null)
        {
            proj = specialProj.Get<Projectile>();
        }
        else
        {
            proj = projectilePf.Get<Projectile>();
        }

        
        proj.transform.position = startPos;

        SetProjectile(proj);

        proj.FireAt(target);

    }
    #endregion

    public virtual void HandleProjectileRelease(Projectile proj, Enemy enemy, bool triggerOnTarget, AttackAnimator animator)
    {
        proj.FireAt(enemy, triggerOnTarget, animator);
    }

    public void AddProjectileMod(ProjectileModifier mod)
    {
        projectileMods.Add(mod);
    }

    /// <summary>
    /// Locking stores the current bounce count as the raw value and then forces the locked value.
    /// For example, bounceCount 3 locked at 1 leaves rawBounceVal 3 and bounceCount 1.
    /// </summary>
    public void LockBounceValue()
    {
        bounceIsLocked = true;
        rawBounceVal = bounceCount;
        bounceCount = lockedBounceVal;
    }
    public event System.Action onAddRaw;
    /// <summary>
    /// Only the raw count changes here; bounceCount is left to onAddRaw subscribers.
    /// </summary>
    public void AddRawBounce(int ct)
    {
        rawBounceVal += ct;
        onAddRaw?.Invoke();
    }
    

    /// <summary>
    /// The projectile receives the same projectileMods list object, not a copy, so later
    /// AddProjectileMod calls also reach projectiles already in flight. Enemy collisions are always
    /// set to trigger.
    /// </summary>
    public void SetProjectile(Projectile proj)
    {
        proj.movement.speed = projSpeed;
        proj.onHitHandler = onHitHandler;
        proj.applyOnHits = true;
        proj.afterEffectGroup = afterEffectGroup;
        proj.isAoe = projIsAoe;
        proj.aoeRadius = projAoeRadius;
        proj.aoeGroup = aoeGroup;
        proj.aoeIsConditional = projAoeIsConditional;
        proj.projMods = projectileMods;
        proj.vfxHandler = vfxHandler;
        proj.firstHitMultiplier = firstHitMulti;
        proj.firstHitAreaBonus = firstHitAreaBonus;
        proj.collisionScript.bouncesLeft = bounceCount;
        proj.collisionScript.isPierce = projIsPierce;
        proj.collisionScript.shocksLeft = shockCount;
        proj.collisionScript.triggersOnEnemyCollision = true;
        proj.collisionScript.flierExtraBounceReduction = flierExtraBounceReduction;

        // Raised last so subscribers see a fully configured projectile and can override any value
        // set above.
        onProjSet?.Invoke(proj);
    }

    public delegate void ProjectileSetEvent(Projectile proj);
    public ProjectileSetEvent onProjSet;
}
