/*
 * Sorts damage modifiers into lists and works out the damage and multiplier that apply to a given
 * enemy. Flat damage is the cached sum of the unconditional mods plus, per enemy, the conditional
 * mods that pass and the restricted mods' own evaluations. Multipliers start at 1, add every
 * applicable bonus, then are scaled by the product of the reduction factors. The Unconditional
 * methods give an enemy-free estimate that counts only AlwaysTrueCondition entries and reductions
 * without conditionals. ModifierGroup.AddModifier and RemoveModifier route mods here, and each
 * accepted change refreshes baseFinalValue.
 */
using System.Collections.Generic;
using UnityEngine;

public class DamageGroup : ModifierGroup
{
    public List<DamageModifier> modifiers = new List<DamageModifier>();
    public List<DamageModifier> conditionalMods = new List<DamageModifier>();
    public List<IRestrictedInt> restrictedMods = new List<IRestrictedInt>();

    public List<DamageMultiplier> multiModifiers = new List<DamageMultiplier>();
    public List<DamageMultiplier> conditionalMultis = new List<DamageMultiplier>();
    public List<IRestrictedFloat> restrictedMultis = new List<IRestrictedFloat>();

    public List<ReducedDamageMultiplier> reducedMultipliers = new List<ReducedDamageMultiplier>();

    /// <summary>
    /// Sum of damage from the unconditional list only; refreshed by RecalculateValue.
    /// </summary>
    public int baseFinalValue;

    /// <summary>
    /// Covers modifiers already in the list when the component loads.
    /// </summary>
    void Awake()
    {
        RecalculateValue();
    }

    /// <summary>
    /// Flat damage only; no multiplier is applied here. Example: base 10, a passing conditional of
    /// 4 and a restricted mod giving 2 total 16.
    /// </summary>
    public virtual int EvaluateEnemy(Enemy e)
    {
        return baseFinalValue + AddConditionals(e) + AddRestricted(e);
    }

    /// <summary>
    /// Enemy-free estimate: restricted mods are left out, and a conditional mod adds its damage
    /// once for each AlwaysTrueCondition entry it holds.
    /// </summary>
    public int GetUnconditionalStat()
    {
        int val = baseFinalValue;
        for (int i = 0; i < conditionalMods.Count; i++)
        {
            for (int j = 0; j < conditionalMods[i].conditionals.Count; j++)
            {
                if(conditionalMods[i].conditionals[j] is AlwaysTrueCondition)
                {
                    val += conditionalMods[i].damage;
                }
            }
        }
        return val;
    }

    /// <summary>
    /// The cast truncates: 10 damage at a 1.25 multiplier gives 12.
    /// </summary>
    public int GetUnconditionalWithMulti()
    {
        return (int)(GetUnconditionalStat() * GetUnconditionalMultiplier());
    }

    public void RecalculateValue()
    {
        int val = 0;
        for (int i = 0; i < modifiers.Count; i++)
        {
            val += modifiers[i].damage;
        }
        baseFinalValue = val;
    }

    /// <summary>
    /// Bonuses add rather than compound: +0.2 and +0.3 give 1.5, and a passing 0.2 reduction then
    /// makes it 1.2.
    /// </summary>
    public virtual float GetMultiplier(Enemy enemy)
    {
        float val = 1;
        for (int i = 0; i < multiModifiers.Count; i++)
        {
            val += multiModifiers[i].damageMultiplier;
        }

        for (int i = 0; i < conditionalMultis.Count; i++)
        {
            if (conditionalMultis[i].ConditionalsFullfilled(enemy))
            {
                val += conditionalMultis[i].damageMultiplier;
            }
        }

        for (int i = 0; i < restrictedMultis.Count; i++)
        {
            val += restrictedMultis[i].EvalutateEnemy(enemy);
        }

        val *= GetReducedMultiplier(enemy);
        
        return val;
    }

    /// <summary>
    /// Same sum as GetMultiplier but without an enemy: only the AlwaysTrueCondition entries of
    /// conditional multipliers count, and restricted multipliers are skipped.
    /// </summary>
    public float GetUnconditionalMultiplier()
    {
        float val = 1;
        for (int i = 0; i < multiModifiers.Count; i++)
        {
            val += multiModifiers[i].damageMultiplier;
        }

        for (int i = 0; i < conditionalMultis.Count; i++)
        {
            for (int j = 0; j < conditionalMultis[i].conditionals.Count; j++)
            {
                if(conditionalMultis[i].conditionals[j] is AlwaysTrueCondition)
                {
                    val += conditionalMultis[i].damageMultiplier;
                }
            }
        }
        val *= GetReducedMultiplier();

        return val;
    }

    /// <summary>
    /// Reductions compound: 0.2 and 0.5 give 0.8 × 0.5 = 0.4. This overload counts only reductions
    /// that have no conditionals.
    /// </summary>
    float GetReducedMultiplier()
    {
        float val = 1;
        for (int i = 0; i < reducedMultipliers.Count; i++)
        {
            if (reducedMultipliers[i].conditionals.Count <= 0)
            {
                val *= (1 - reducedMultipliers[i].reducedDamageMultiplier);
            }
        }
        // Abs keeps the factor non-negative, so a lone 1.5 reduction yields |−0.5| = 0.5.
        val = Mathf.Abs(val);
        return val;
    }

    /// <summary>
    /// A reduction counts only if every one of its conditionals passes for the enemy; one with no
    /// conditionals always counts.
    /// </summary>
    float GetReducedMultiplier(Enemy e)
    {
        float val = 1;
        for (int i = 0; i < reducedMultipliers.Count; i++)
        {
            bool fulfilled = true;
            for (int j = 0; j < reducedMultipliers[i].conditionals.Count; j++)
            {
                if (!reducedMultipliers[i].conditionals[j].ConditionFulfilled(e))
                {
                    fulfilled = false;
                    break;
                }
            }
            if (fulfilled)
            {
                val *= (1 - reducedMultipliers[i].reducedDamageMultiplier);
            }
        }
        val = Mathf.Abs(val);
        return val;
    }

    public int AddConditionals(Enemy enemy)
    {
        int addedDmg = 0;
        for (int i = 0; i < conditionalMods.Count; i++)
        {
            if(conditionalMods[i].ConditionalsFullfilled(enemy))
            {
                addedDmg += conditionalMods[i].damage;
            }
        }
        return addedDmg;
    }
    
    public int AddRestricted(Enemy e)
    {
        int addedDmg = 0;
        for (int i = 0; i < restrictedMods.Count; i++)
        {
            addedDmg += restrictedMods[i].EvaluateEnemy(e);
        }
        return addedDmg;
    }

    /// <summary>
    /// The conditional check comes first, so a mod that is both conditional and restricted goes
    /// into the conditional list only.
    /// </summary>
    public override void HandleNewModifier(Modifier mod)
    {
        if (mod is DamageModifier damageMod)
        {
            if(damageMod.conditionals.Count > 0)
            {
                conditionalMods.Add(damageMod);
            }
            else if( mod is IRestrictedInt restrictedMod)
            {
                restrictedMods.Add(restrictedMod);
            }
            else
            {
                modifiers.Add(damageMod);
            }
        }
        else if (mod is DamageMultiplier multiplierMod)
        {
            if (multiplierMod.conditionals.Count > 0)
            {
                conditionalMultis.Add(multiplierMod);
            }
            else if (mod is IRestrictedFloat restrictedMod)
            {
                restrictedMultis.Add(restrictedMod);
            }
            else
            {
                multiModifiers.Add(multiplierMod);
            }
        }
        else if (mod is ReducedDamageMultiplier reducedMultiplierMod)
        {
            reducedMultipliers.Add(reducedMultiplierMod);
        }
        else
        {
            // Unrecognised mods return before the recalculation.
            Debug.LogError("Error, mod is not a damage mod");
            return;
        }

        RecalculateValue();
    }

    public override void HandleModifierRemoval(Modifier mod)
    {
        // Removes the mod from every list it could be in; Remove on a list that does not hold it
        // changes nothing.
        if (mod is DamageModifier damageMod)
        {
            modifiers.Remove(damageMod);
            conditionalMods.Remove(damageMod);
            if (mod is IRestrictedInt restrictedMod)
            {
                restrictedMods.Remove(restrictedMod);
            }
        }
        else if (mod is DamageMultiplier multiplierMod)
        {
            multiModifiers.Remove(multiplierMod);
            conditionalMultis.Remove(multiplierMod);
            if (mod is IRestrictedFloat restrictedMod)
            {
                restrictedMultis.Remove(restrictedMod);
            }
        }
        else if (mod is ReducedDamageMultiplier reducedMultiplierMod)
        {
            reducedMultipliers.Remove(reducedMultiplierMod);
        }
        else
        {
            Debug.LogError("Error, mod is not a damage mod");
            return;
        }

        RecalculateValue();
    }
}
