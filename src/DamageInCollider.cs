/*
 * Damages enemies whose colliders enter this trigger, either by a flat amount or by passing the
 * hit to the parent OnHitHandler with a multiplier.
 */
using UnityEngine;

public class DamageInCollider : MonoBehaviour
{
    public enum DamageMode { Flat, OnHitHandler }
    public DamageMode damageMode;

    public int flatDamage;
    public float damageMultiplier = 1f;
    public bool applyOnHits = true;
    private OnHitHandler myOnHitHandler;

    private void Start()
    {
        myOnHitHandler = GetComponentInParent<OnHitHandler>();
    }

    private void OnTriggerEnter(Collider other)
    {
        EnemyCollider col = other.GetComponent<EnemyCollider>();
        // Skips colliders that are not enemies, dead enemies and enemies not yet spawned.
        if (col == null || col.enemy.health.isDead || !col.enemy.movement.spawned)
            return;

        if (damageMode == DamageMode.Flat)
        {
            col.enemy.health.DamageBy(flatDamage, 999);
        }
        else if (damageMode == DamageMode.OnHitHandler)
        {
            // damageMultiplier and applyOnHits are passed to the handler unchanged.
            myOnHitHandler.EnemyHit(col.enemy, damageMultiplier, applyOnHits);
        }
    }
}
