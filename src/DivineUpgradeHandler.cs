using UnityEngine;

//used to pass upgrades to beams, based on modifiers
public class DivineUpgradeHandler : MonoBehaviour, IUpgradeHandler
{
    public DamageGroup damageGroup;
    public AttackSpeedGroup attackSpeedGroup;

    /// <summary>
    /// Routes a modifier to the damage or attack speed group of one beam.
    /// </summary>
    public void ApplyModifier(Modifier mod)
    {
        //to be safe, instantiate mods that might be used more than once
        if(mod is IUniqueModifier)
        {
            // A per-instance copy keeps stacked state from being shared through the asset.
            mod = Instantiate(mod);
        }

        // With no damage group a damage mod falls through to the attack speed check and ends at
        // the error log.
        if(mod is DamageModifier || mod is DamageMultiplier || mod is ReducedDamageMultiplier)
        {
            if (damageGroup != null)
            {
                damageGroup.AddModifier(mod);
                return;
            }
        }

        if(mod is AttackSpeedModifier)
        {
            if (attackSpeedGroup == null)
            {
                //do nothing, as the divine primary doesnt have attack speed modifiers
                return;
            }
            attackSpeedGroup.AddModifier(mod);
            return;
        }

        Debug.LogError("No suitable mod group found");
    }
}
