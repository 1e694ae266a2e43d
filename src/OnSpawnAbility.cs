/*
 * Base for timed abilities started when an enemy begins moving. It plays apply VFX and applies the
 * buff, waits abilityDuration, then removes the buff with its VFX; each VFX is optional.
 */
using System.Collections;
using UnityEngine;

public abstract class OnSpawnAbility : EnemyAbility
{
    [Header("VFX")]
    public VFX applyVfx;
    public VFX activeVfx;
    public VFX removeVfx;
    
    [Header("Ability Settings")]
    public float abilityDuration;
    
    /// <summary>
    /// Set by HandleSpawn and read by subclasses in ApplyBuff and RemoveBuff.
    /// </summary>
    protected Enemy myEnemyScript;

    public void HandleSpawn(Enemy enemy)
    {
        myEnemyScript = enemy;
        // Runs on the enemy because StartCoroutine belongs to MonoBehaviour, not ScriptableObject.
        enemy.StartCoroutine(HandleAbility());
    }

    private IEnumerator HandleAbility()
    {
        yield return new WaitForEndOfFrame();
        if (applyVfx != null) { applyVfx.Play(myEnemyScript.colliderModel.center, abilityDuration); }
        ApplyBuff();
        if (activeVfx != null) { activeVfx.Play(myEnemyScript.colliderModel.center, abilityDuration); }
        yield return new WaitForSeconds(abilityDuration);
        RemoveBuff();
        if (removeVfx != null) { removeVfx.Play(myEnemyScript.colliderModel.center, abilityDuration); }
    }
    
    protected abstract void ApplyBuff();
    protected abstract void RemoveBuff();
}
