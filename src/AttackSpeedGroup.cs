/*
 * Turns attack-speed modifiers into attacks per second and seconds per attack. Flat rates are
 * summed and then scaled by a combined multiplier. Values are computed in Awake and after each add
 * or removal, and onValueRecalculated lets other groups follow along. A lock pins the live rate to
 * lockedValue while rawAps and rawSpa keep the computed one.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttackSpeedGroup : ModifierGroup
{
    public List<AttackSpeedModifier> modifiers = new List<AttackSpeedModifier>();
    public float secondsPerAttack; //stored the value on awake for quicker lookup during runtime
    public float aps;

    [Header("Lock Settings")]
    public bool speedIsLocked = false;
    public float rawSpa;
    public float rawAps;
    public float lockedValue;

    private void Awake()
    {
        RecalculateValue();
    }

    public event System.Action onValueRecalculated;
    public void RecalculateValue()
    {
        // Flat rates of 1 and 0.5 with one additive 0.2 give 1.5 × 1.2 = 1.8 attacks per second,
        // or about 0.556 seconds per attack.
        float attackRate = GetAttacksPerSecond();
        float multiplier = GetMultiplier();

        aps = attackRate * multiplier;
        // With no flat modifiers aps is 0, and this float division yields infinity rather than
        // throwing.
        secondsPerAttack = 1 / aps;

        rawSpa = secondsPerAttack;
        rawAps = aps;

        // The raw values are stored before the lock overrides aps, so they keep what the modifiers
        // produce.
        if (speedIsLocked)
        {
            aps = lockedValue;
            secondsPerAttack = 1 / aps;
        }

        onValueRecalculated?.Invoke();
    }

    //used by combined groups to get the raw attacks per second
    public virtual float GetAttacksPerSecond()
    {
        float attackRate = 0;

        for (int i = 0; i < modifiers.Count; i++)
        {
            if (modifiers[i].speedType == AttackSpeedType.Flat)
            {
                attackRate += modifiers[i].attacksPerSecond;
            }
        }

        return attackRate;
    }

    //used by combined groups
    public virtual float GetMultiplier()
    {
        // Additive terms add to the running total and multiplicative terms scale it, so order
        // matters. Starting from 1, +0.5 then ×1.5 gives 2.25, but ×1.5 then +0.5 gives 2.0.
        float attackRate = 1;

        for (int i = 0; i < modifiers.Count; i++)
        {
            if (modifiers[i].speedType == AttackSpeedType.Multiplier)
            {
                if (modifiers[i].multiType == AttackSpeedMultiType.Additive)
                {
                    attackRate += modifiers[i].multiplier;
                }
                else if (modifiers[i].multiType == AttackSpeedMultiType.Multiplier)
                {
                    attackRate *= (1 + modifiers[i].multiplier);
                }
            }
        }

        return attackRate;
    }

    public override void HandleNewModifier(Modifier mod)
    {
        var attackMod = mod as AttackSpeedModifier;

        if (attackMod != null)
        {
            modifiers.Add(attackMod);
        }
        else
        {
            Debug.LogError("Error, mod is not an attack speed mod");
            return;
        }

        RecalculateValue();
    }

    public override void HandleModifierRemoval(Modifier mod)
    {
        var attackMod = mod as AttackSpeedModifier;

        if (attackMod != null)
        {
            modifiers.Remove(attackMod);
        }
        else
        {
            Debug.LogError("Error, mod is not an attack speed mod");
            return;
        }

        RecalculateValue();
    }
}
