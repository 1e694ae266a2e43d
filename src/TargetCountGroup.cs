/*
 * Keeps a list of target count modifiers and stores the sum of their counts in finalValue. The sum
 * is recalculated after every add or remove.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TargetCountGroup : ModifierGroup
{
    public int finalValue;
    public List<TargetCountModifier> modifiers = new List<TargetCountModifier>();

    private void Awake()
    {
        // Covers modifiers already in the serialized list when the object loads.
        RecalculateValue();
    }

    public void RecalculateValue()
    {
        // For example, counts of 1 and 2 give 3, and an empty list gives 0.
        int value = 0;
        for (int i = 0; i < modifiers.Count; i++)
        {
            value += modifiers[i].count;
        }
        finalValue = value;
    }

    public override void HandleNewModifier(Modifier mod)
    {
        TargetCountModifier tcm = mod as TargetCountModifier;
        if (tcm != null)
        {
            // There is no duplicate check, so adding the same modifier twice counts it twice.
            modifiers.Add(tcm);
        }
        else
        {
            Debug.LogError("Error, mod is not a target count mod");
            return;
        }
        RecalculateValue();
    }

    public event Action onRemoveMod;
    public override void HandleModifierRemoval(Modifier mod)
    {
        TargetCountModifier tcm = mod as TargetCountModifier;
        if (tcm != null)
        {
            if (modifiers.Contains(tcm))
            {
                // List.Remove drops only the first matching entry.
                modifiers.Remove(tcm);
            }
        }
        else
        {
            Debug.LogError("Error, mod is not a target count mod");
            return;
        }
        RecalculateValue();
        // Fires after recalculation for any target count mod, even one that was not in the list.
        onRemoveMod?.Invoke();
    }
}
