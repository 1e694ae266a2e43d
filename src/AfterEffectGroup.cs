/*
 * Runs after-effect modifiers on a projectile and the enemy it affected, in the order they were
 * added. Before a new modifier is added, it may evict an older one it names as replaced. A unique
 * modifier evicts the first held modifier of the same runtime type, and any other modifier evicts
 * that exact instance. Removal takes out one matching instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class AfterEffectGroup : ModifierGroup
{
    public List<AfterEffectModifier> modifiers = new List<AfterEffectModifier>();


    public void HandlerAfterEffects(Projectile proj, Enemy enemy)
    {
        for(int i = 0; i < modifiers.Count; i++)
        {
            modifiers[i].HandleAfterEffect(proj, enemy);
        }
    }

    public override void HandleNewModifier(Modifier mod)
    {
        var replacementMod = mod as IReplacementAfterEffect;
        if(replacementMod != null && replacementMod.ModToReplace != null)
        {
            if(mod is IUniqueModifier)
            {
                for(int i = 0; i < modifiers.Count; i++)
                {
                    // Matching is by runtime type rather than by reference, so a copied modifier
                    // still finds its target. The break limits eviction to the first match.
                    if(modifiers[i].GetType() == replacementMod.ModToReplace.GetType())
                    {
                        modifiers.RemoveAt(i);
                        break;
                    }
                }
            } else
            {
                // Removes the first entry equal to that instance, and does nothing if it is not
                // held.
                modifiers.Remove(replacementMod.ModToReplace);
            }
        }

        var addMod = mod as AfterEffectModifier;
        if (addMod != null)
        {
            modifiers.Add(addMod);
        }
        else
        {
            Debug.LogError("Error: mod is not an after effect mod");
        }
    }

    public override void HandleModifierRemoval(Modifier mod)
    {
        var addMod = mod as AfterEffectModifier;
        if (addMod != null)
        {
            modifiers.Remove(addMod);
        }
        else
        {
            Debug.LogError("Error: mod is not an after effect mod");
        }
    }
}
