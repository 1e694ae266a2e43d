using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds support modifiers that the divine beams pass on to the towers they support.
/// </summary>
public class DivineSupportGroup : ModifierGroup
{
    public List<Modifier> modifiers;

    public override void HandleNewModifier(Modifier mod)
    {
        modifiers.Add(mod);
    }

    public override void HandleModifierRemoval(Modifier mod)
    {
        modifiers.Remove(mod);
    }

    /// <summary>
    /// Sums the damageMultiplier of unconditional DamageMultiplier entries; with entries of 0.2 and
    /// 0.3 the result is 0.5, and an empty list gives 0.
    /// </summary>
    public float GetDamageMultiSupport()
    {
        float total = 0;

        for(int i = 0; i < modifiers.Count; i++) { 
            //only count mods without conditionals, as we dont want to support towers if they dont fulfill conditions
            DamageMultiplier mod = modifiers[i] as DamageMultiplier; 
            // Other modifier types and any multiplier with conditionals contribute nothing.
            if(mod != null && mod.conditionals.Count == 0)
            {
                total += mod.damageMultiplier;
            }
        }

        return total;
    }
}
