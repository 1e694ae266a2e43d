/*
 * Base for abilities that apply an effect to each qualifying enemy that enters range and remove it
 * when that enemy leaves. InitializeAura hooks DisableAura to the parent's death. The
 * enemiesInAura list keeps an enemy from being affected twice, and fliers are skipped unless
 * includeFliers is set.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AuraAbility : EnemyAbility
{
    [Header("Aura Settings")]
    public float auraRadius;
    public VFX auraVfx;
    public bool includeFliers;

    protected Enemy parentEnemyScript;
    protected List<Enemy> enemiesInAura = new List<Enemy>();
    private bool auraIsActive;
    
    protected abstract void ApplyAuraEffects(Enemy enemy);
    protected abstract void RemoveAuraEffects(Enemy enemy);
    
    protected abstract void HandleAuraDisable();

    public virtual void InitializeAura(Enemy parentEnemy)
    {
        parentEnemyScript = parentEnemy;
        parentEnemyScript.health.onDeath += DisableAura;
        auraIsActive = true;
    }
    
    public virtual void HandleEnemyEntrance(Enemy enemy)
    {
        if (!auraIsActive || enemiesInAura.Contains(enemy)) { return; }
        if (!includeFliers && enemy.stats.isFlier) { return; }
        enemiesInAura.Add(enemy);
        ApplyAuraEffects(enemy);
    }
    
    public void HandleEnemyExit(Enemy enemy)
    {
        if (!enemiesInAura.Contains(enemy)) { return; }
        enemiesInAura.Remove(enemy);
        RemoveAuraEffects(enemy);
    }
    
    public void DisableAura()
    {
        // A null parent marks the aura as already disabled, so repeated calls do nothing.
        if (parentEnemyScript == null) { return; }
        parentEnemyScript.health.onDeath -= DisableAura;
        parentEnemyScript = null;
        auraIsActive = false;
        // Subclasses undo their effects here while enemiesInAura still holds every enemy; it is
        // cleared only afterwards.
        HandleAuraDisable();
        enemiesInAura.Clear();
    }
}
