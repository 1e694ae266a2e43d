/*
 * Totals armour penetration from modifiers. The sum of unconditional ones is cached in finalValue,
 * and conditional ones are added per enemy at query time. Adding sorts a modifier by whether it
 * has conditionals, removing clears it from both lists, and each change is followed by a
 * recompute.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArmorPenGroup : ModifierGroup
{
    public List<ArmorPenModifier> modifiers = new List<ArmorPenModifier>();
    public List<ArmorPenModifier> conditionalMods = new List<ArmorPenModifier>();
    public int finalValue;

    private void Awake()
    {
        RecalculateValue();
    }

    public void RecalculateValue()
    {
        int currentPen = 0;

        for (int i = 0; i < modifiers.Count; i++)
        {
            currentPen += modifiers[i].armorPen;
        }

        finalValue = currentPen;
    }

    /// <summary>
    /// Cached base plus the enemy-specific part: a finalValue of 5 and one fulfilled conditional
    /// worth 3 give 8.
    /// </summary>
    public int GetArmorPen(Enemy e)
    {
        int pen = finalValue;

        pen += AddConditionals(e);

        return pen;
    }

    int AddConditionals(Enemy enemy)
    {
        int pen = 0;

        for (int i = 0; i < conditionalMods.Count; i++)
        {
            // Conditionals here get a context value of 0, unlike the radius group, which passes
            // its cached total.
            if (conditionalMods[i].ConditionalsFullfilled(enemy, 0f))
            {
                pen += conditionalMods[i].armorPen;
            }
        }

        return pen;
    }

    public override void HandleNewModifier(Modifier mod)
    {
        ArmorPenModifier pen = mod as ArmorPenModifier;

        if (pen != null)
        {
            if (pen.conditionals.Count > 0)
            {
                conditionalMods.Add(pen);
            }
            else
            {
                modifiers.Add(pen);
            }
        }
        else
        {
            Debug.LogError("Error, mod is not an armorPen mod");
            return;
        }

        RecalculateValue();
    }

    public override void HandleModifierRemoval(Modifier mod)
    {
        ArmorPenModifier pen = mod as ArmorPenModifier;

        if (pen != null)
        {
            // Both lists are cleared so callers need not know which one held the modifier; Remove
            // does nothing where the modifier is absent.
            modifiers.Remove(pen);
            conditionalMods.Remove(pen);
        }
        else
        {
            Debug.LogError("Error, mod is not an armorPen mod");
            return;
        }

        RecalculateValue();
    }
}
