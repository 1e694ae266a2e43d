/*
 * A pooled projectile that carries an ability to a target and casts it on arrival. When fired at
 * an enemy, the cast runs on collision and hits that enemy. When fired at a point, the cast runs
 * at the end of the path with no target list, and the projectile then returns to the pool.
 * OnDisable removes both handlers so a reused instance starts with no stale subscriptions.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbilityProjectile : PooledMonoBehaviour
{
    [SerializeField] private VFX vfx;
    public Ability ability;
    public ProjectileMovement movement;
    public ProjectileCollision collisionScript;
    private ProjectileDisabler disabler;

    /// <summary>
    /// Components on the same GameObject are looked up once; both FireAt overloads rely on them.
    /// </summary>
    void Awake()
    {
        movement = GetComponent<ProjectileMovement>();
        collisionScript = GetComponent<ProjectileCollision>();
        disabler = GetComponent<ProjectileDisabler>();
    }

    public void FireAt(Enemy targetEnemy)
    {
        collisionScript.isTriggered = false;
        collisionScript.targetIsPrimary = true;
        movement.SetDestination(targetEnemy, null);
        // A handler is added on each fire and removed again in OnDisable.
        collisionScript.onCollide += CastAbility;
    }

    public void FireAt(Vector3 targetPos)
    {
        Debug.Log("firing at pos");
        collisionScript.isTriggered = false;
        movement.SetDestination(targetPos, null);
        movement.onEndPath += CastAbility;
    }

    void CastAbility()
    {
        // The cast gets no target list and uses the projectile's current position; this path-end
        // version is the one that hands the projectile back to the pool.
        ability.Cast(null, transform.position, null);
        PlayVfx();
        Debug.Log("casting null");
        disabler.ReturnToPool();
    }

    void CastAbility(Enemy enemy)
    {
        // The struck enemy is wrapped in a one-element list for the cast.
        ability.Cast(new List<Enemy>{enemy}, transform.position, null);
        Debug.Log("casting enemy");
        PlayVfx();
    }

    private void PlayVfx()
    {
        if(vfx == null) { return; }
        vfx.Play(transform.position);
    }

    private void OnDisable()
    {
        base.OnDisable();
        collisionScript.onCollide -= CastAbility;
        movement.onEndPath -= CastAbility;
    }
}
