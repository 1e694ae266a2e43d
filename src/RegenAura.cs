/*
 * Aura that adds bonusRegen to the regen per second of each enemy in range, subtracts it on exit,
 * and subtracts it from all still inside when disabled.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "New Enemy Ability", menuName = "Enemy Abilities/Aura/Regen Aura")]
public class RegenAura : AuraAbility
{
    public int bonusRegen;
    /// <summary>
    /// The description formats the flat bonusRegen into the localized text.
    /// </summary>
    public override string AbilityDesc => string.Format(LocalizationManager.GetTranslation("ENEMY.ABILITIES.AURAS.REGEN"), bonusRegen);
    
    protected override void ApplyAuraEffects(Enemy enemy)
    {
        enemy.health.regenHandler.regenPerSecond += bonusRegen;
    }
    protected override void HandleAuraDisable()
    {
        for (int i = 0; i < enemiesInAura.Count; i++) { RemoveAuraEffects(enemiesInAura[i]); }
    }
    protected override void RemoveAuraEffects(Enemy enemy)
    {
        enemy.health.regenHandler.regenPerSecond -= bonusRegen;
    }
}
