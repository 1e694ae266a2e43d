/*
 * Holds the on-hit modifiers of one owner and gives each a back reference to this group, which
 * some of them read for the shared effect time or for running coroutines. Debuff modifiers get
 * their own copy of the debuff, initialized with this object's upgrade handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnHitGroup : ModifierGroup
{
    public List<OnHitModifier> modifiers = new List<OnHitModifier>();
    public float effectGroupTime;

    /// <summary>
    /// Wires modifiers placed in the list before play.
    /// </summary>
    void Start()
    {
        SetOnHitGroup();
    }
    
    void SetOnHitGroup()
    {
        for (int i = 0; i < modifiers.Count; i++)
        {
            modifiers[i].onHitGroup = this;
        }
    }

    public override void HandleNewModifier(Modifier mod)
    {
        if (mod is OnHitModifier onHitMod)
        {
            if(mod is ApplyDebuff debuffMod)
            {
                // Replaces the mod's field with a clone, so initialization works on the copy and
                // leaves the original debuff asset untouched.
                debuffMod.debuffToApply = Instantiate(debuffMod.debuffToApply);

                if(debuffMod.debuffToApply is IInitializedMod initializedBuff)
                {
                    initializedBuff.InitializeMod(GetComponent<UpgradeHandler>());
                }
            }
            onHitMod.onHitGroup = this;
            modifiers.Add(onHitMod);
        }
        else
        {
            Debug.LogError("Error, mod is not an onHit mod");
        }
    }

    public override void HandleModifierRemoval(Modifier mod)
    {
        if(mod is OnHitModifier onHitMod)
        {
            if (modifiers.Contains(onHitMod))
            {
                modifiers.Remove(onHitMod);
            }
        }
        else
        {
            Debug.LogError("Error, mod is not an onHit mod");
        }
    }
}
