/*
 * Aura that multiplies the speed of enemies in range by 1 + bonusSpeed and divides it back out on
 * exit or disable.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "New Enemy Ability", menuName = "Enemy Abilities/Aura/Speed Aura")]
public class SpeedAura : AuraAbility
{
    public float bonusSpeed;
    /// <summary>
    /// A bonusSpeed of 0.25 shows as 25 and gives ×1.25, which dividing by 1.25 undoes.
    /// </summary>
    public override string AbilityDesc => string.Format(LocalizationManager.GetTranslation("ENEMY.ABILITIES.AURAS.SPEED"), Mathf.RoundToInt(bonusSpeed * 100));
    
    protected override void ApplyAuraEffects(Enemy enemy)
    {
        enemy.movement.speedMultiplier *= (1 + bonusSpeed);
    }
    protected override void HandleAuraDisable()
    {
        for (int i = 0; i < enemiesInAura.Count; i++) { RemoveAuraEffects(enemiesInAura[i]); }
    }
    protected override void RemoveAuraEffects(Enemy enemy)
    {
        enemy.movement.speedMultiplier /= (1 + bonusSpeed);
    }
}
