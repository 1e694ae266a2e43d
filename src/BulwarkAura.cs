/*
 * Aura that makes enemies in range pass their incoming damage to the aura's owner by swapping in
 * RedirectDamage as their damage calculation.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "New Enemy Ability", menuName = "Enemy Abilities/Aura/Bulwark Aura")]
public class BulwarkAura : AuraAbility
{
    public override string AbilityDesc => LocalizationManager.GetTranslation("ENEMY.ABILITIES.AURAS.BULWARK");
    
    public override void HandleEnemyEntrance(Enemy enemy)
    {
        // Other Bulwarks never receive the redirect, so damage they take is never passed on.
        if (enemy.stats.enemyLabel == "Bulwark") { return; }
        base.HandleEnemyEntrance(enemy);
    }

    protected override void ApplyAuraEffects(Enemy enemy)
    {
        enemy.health.damageCalculation = RedirectDamage;
    }

    protected override void RemoveAuraEffects(Enemy enemy)
    {
        if (enemy.stats.enemyLabel == "Bulwark") { return; }
        // Clears the hook only if it is still this aura's, leaving one set by anything else in
        // place.
        if (enemy.health.damageCalculation == RedirectDamage) { enemy.health.damageCalculation = null; }
    }
    
    protected override void HandleAuraDisable()
    {
        for (int i = 0; i < enemiesInAura.Count; i++)
        {
            enemiesInAura[i].health.damageCalculation = null;
        }
    }

    private int RedirectDamage(int dmg, int armorPen)
    {
        parentEnemyScript.health.DamageBy(dmg, armorPen);
        return 0;
    }
}
