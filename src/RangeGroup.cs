/*
 * Sums the range of its range modifiers into finalValue, recomputed after each accepted add or
 * removal.
 */
using UnityEngine;
using System.Collections.Generic;

public class RangeGroup : ModifierGroup
{
    public List<RangeModifier> modifiers = new List<RangeModifier>();
    public int finalValue;

    /// <summary>
    /// Raised only on removal, after finalValue is recomputed and before the base onModifierChange
    /// event.
    /// </summary>
    public event System.Action onRemoveMod;

    /// <summary>
    /// Covers modifiers assigned before the component loads.
    /// </summary>
    void Awake()
    {
        RecalculateValue();
    }

    public void RecalculateValue()
    {
        int val = 0;
        for (int i = 0; i < modifiers.Count; i++)
        {
            val += modifiers[i].range;
        }
        finalValue = val;
    }

    public override void HandleNewModifier(Modifier mod)
    {
        if(mod is RangeModifier rangeMod)
        {
            modifiers.Add(rangeMod);
        }
        else
        {
            // Unrecognised mods return without recalculating, though the base class still raises
            // onModifierChange.
            Debug.LogError("Error, mod is not a range mod");
            return;
        }

        RecalculateValue();
    }

    public override void HandleModifierRemoval(Modifier mod)
    {
        if (mod is RangeModifier rangeMod)
        {
            if(modifiers.Contains(rangeMod))
            {
                modifiers.Remove(rangeMod);
            }
        }
        else
        {
            Debug.LogError("Error, mod is not a range mod");
            return;
        }

        RecalculateValue();
        onRemoveMod?.Invoke();
    }
}
