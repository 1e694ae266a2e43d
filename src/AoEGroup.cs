/*
 * Sums radius bonuses from area-of-effect modifiers. Unconditional bonuses are cached in
 * unconditionalValue, and conditional ones sit in a separate list that is checked per query. Each
 * add or removal rebuilds the cache, and a removal then raises onModifierRemoved. Callers ask for
 * a radius for a given enemy, or for one that counts only conditionals that always hold.
 */
using System.Collections.Generic;
using UnityEngine;

public class AoEGroup : ModifierGroup
{
    public List<AoeModifier> modifiers = new List<AoeModifier>();
    public List<AoeModifier> conditionalModifiers = new List<AoeModifier>();

    public float unconditionalValue; //we want to cache it so we can call it multiple times without calculating (use the parent groups value to get capacities)

    private void Awake()
    {
        RecalculateValue();
    }

    /// <summary>
    /// Sums radiusToAdd over the unconditional list only, so modifiers of 1.5 and 2 give 3.5. This
    /// runs in Awake and after each change, so the getters never loop over that list.
    /// </summary>
    public void RecalculateValue()
    {
        float currentVal = 0;
        for (int i = 0; i < modifiers.Count; i++)
        {
            currentVal += modifiers[i].radiusToAdd;
        }

        unconditionalValue = currentVal;
    }

    public float GetUnconditionalRadius()
    {
        float currentVal = unconditionalValue;

        //add conditionals with 0% requirement
        for (int i = 0; i < conditionalModifiers.Count; i++)
        {
            // The radius is added once per AlwaysTrueCondition the modifier holds, so a modifier
            // with two such conditions adds its radius twice. A modifier whose conditions are all
            // of other kinds adds nothing here.
            for (int j = 0; j < conditionalModifiers[i].conditionals.Count; j++)
            {
                if (conditionalModifiers[i].conditionals[j] is AlwaysTrueCondition)
                {
                    currentVal += conditionalModifiers[i].radiusToAdd;
                }
            }
        }

        return currentVal;
    }

    public float GetConditionalRadius(Enemy enemy)
    {
        float currentVal = unconditionalValue;

        for (int i = 0; i < conditionalModifiers.Count; i++)
        {
            // The cached unconditional radius is passed as the context value, not the running
            // total that already includes earlier conditional bonuses.
            if (conditionalModifiers[i].ConditionalsFullfilled(enemy, unconditionalValue))
            {
                currentVal += conditionalModifiers[i].radiusToAdd;
            }
        }

        return currentVal;
    }

    public override void HandleNewModifier(Modifier mod)
    {
        AoeModifier aoeMod = mod as AoeModifier;

        if (aoeMod != null)
        {
            // A mod with an empty conditionals list counts toward the cached value. Any listed
            // conditional moves it to the per-query list.
            if (mod.conditionals.Count > 0)
            {
                conditionalModifiers.Add(aoeMod);
            }
            else
            {
                modifiers.Add(aoeMod);
            }
        }
        else
        {
            Debug.LogError("Error, mod is not an aoe mod");
            return;
        }

        RecalculateValue();
    }

    //used to update the tower range
    public event System.Action onModifierRemoved;
    public override void HandleModifierRemoval(Modifier mod)
    {
        AoeModifier aoeMod = mod as AoeModifier;

        if (aoeMod != null)
        {
            if (conditionalModifiers.Contains(aoeMod))
            {
                conditionalModifiers.Remove(aoeMod);
            }
            else if (modifiers.Contains(aoeMod))
            {
                modifiers.Remove(aoeMod);
            }
        }
        else
        {
            Debug.LogError("Error, mod is not an aoe mod");
            return;
        }

        // Raised after the cache is rebuilt, so listeners read the new unconditionalValue.
        RecalculateValue();
        onModifierRemoved?.Invoke();
    }
}
