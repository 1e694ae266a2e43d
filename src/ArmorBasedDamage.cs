/*
 * Restricted damage modifier that scales its base damage by the target's armor.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Restricted/Armor Based Damage")]
public class ArmorBasedDamage : DamageModifier, IRestrictedInt
{
    public int EvaluateEnemy(Enemy e)
    {
        int armor = e.health.armorHandler.armor;
        // Negative armor yields 0 rather than negative damage.
        if (armor < 0)
        {
            return 0;
        }

        // Example: damage 5 against armor 3 gives 15; zero armor gives 0.
        return damage * armor;
    }
}
