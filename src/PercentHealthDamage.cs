/*
 * Restricted damage modifier treating its damage field as a percentage of the target's current or
 * max health, with an optional flat cap.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Restricted/Percent Health Damage")]
public class PercentHealthDamage : DamageModifier, IRestrictedInt
{

    public bool hasCap;
    public int damageCap;
    public HealthType healthType;
    public enum HealthType
    {
        Current, Max
    }
    
    public int EvaluateEnemy(Enemy e)
    {
        int dmg = 0;
        switch (healthType)
        {
            case HealthType.Current:
                // The cast truncates: damage 10 against currentHealth 255 gives 25.
                dmg = (int)(damage * e.health.currentHealth / 100f);
                break;
            case HealthType.Max:
                dmg = (int)(damage * e.health.maxHealth / 100f);
                break;
            default:
                return 0;
        }

        // The cap applies only when hasCap is set; otherwise the result is unbounded.
        if(hasCap && dmg > damageCap)
        {
            dmg = damageCap;
        }

        return dmg;
    }
}
