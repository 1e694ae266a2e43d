/*
 * Pooled trigger object that carries an AuraAbility. It starts the ability and its looping VFX,
 * scales itself to the aura radius, and forwards enemy colliders entering or leaving to the
 * ability's entrance and exit handlers.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class EnemyAura : PooledMonoBehaviour
{
    private VFX myAuraVfx;
    private AuraAbility myAuraAbility;

    public void InitializeAura(AuraAbility auraAbility, Enemy parentEnemy, Transform parentTransform)
    {
        myAuraAbility = auraAbility;
        myAuraAbility.InitializeAura(parentEnemy);
        InitializeVfx(parentTransform);
        // A uniform scale by auraRadius sets the trigger's reach; a radius of 3 triples it on
        // every axis.
        transform.localScale = new Vector3(myAuraAbility.auraRadius, myAuraAbility.auraRadius, myAuraAbility.auraRadius);
    }

    private void InitializeVfx(Transform parent)
    {
        myAuraVfx = myAuraAbility.auraVfx.Play(parent, -1f);
        myAuraVfx.ExpandEffect(myAuraAbility.auraRadius);
    }
    
    public void DisableAura()
    {
        // Releases only the VFX; the ability disables itself through its own death hook.
        if (myAuraVfx == null) { return; }
        myAuraVfx.gameObject.SetActive(false);
        myAuraVfx = null;
    }
    
    public void OnTriggerEnter(Collider other)
    {
        EnemyCollider enemyCol = other.GetComponent<EnemyCollider>();
        if (enemyCol != null) { myAuraAbility.HandleEnemyEntrance(enemyCol.enemy); }
    }
    private void OnTriggerExit(Collider other)
    {
        EnemyCollider enemyCol = other.GetComponent<EnemyCollider>();
        if (enemyCol != null) { myAuraAbility.HandleEnemyExit(enemyCol.enemy); }
    }
}
