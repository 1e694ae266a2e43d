/*
 * Damage multiplier that scales with the target's max health relative to a configured cap.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Damage/Health Based Multiplier")]
public class HealthBasedMultiplier : DamageMultiplier, IRestrictedFloat
{
    [Tooltip("Returns a multiplier based on the enemy's max health. Gets the percentage of the enemy's max health over the cap and multiplies it by the damageMultiplier value")]
    public int multiplierHealthCap;

    public float EvalutateEnemy(Enemy e)
    {
        // The ratio is clamped to 0..1, so health at or above the cap gives the full multiplier.
        // Example: maxHealth 500, cap 1000, damageMultiplier 2 gives 1.0.
        return Mathf.Clamp01(((float)(e.health.maxHealth) / (float)(multiplierHealthCap))) * damageMultiplier;
    }
}
