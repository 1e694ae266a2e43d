/*
 * A bundle of modifiers aimed at either the mushroom archer or its trapper. HandleModifier and
 * HandleRemoval switch on modTarget and route each entry of modsToApply, by its type, to a
 * modifier group on the MushroomUpgradeHandler. Removal therefore has to run with the same
 * modTarget and list to reach the groups the mods were added to. Entries whose type matches no
 * group are logged as errors and skipped.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Mushroom Modifier")]
public class MushroomModifier : Modifier
{
    /// <summary>
    /// Chooses which set of groups on the upgrade handler the bundled mods go to.
    /// </summary>
    public enum ModTarget
    {
        Archer,
        Trapper
    }
    public ModTarget modTarget;
    /// <summary>
    /// The entries are passed to the groups as they are, with no copy made here.
    /// </summary>
    public List<Modifier> modsToApply;

    public void HandleModifier(MushroomUpgradeHandler upgradeHandler)
    {
        switch (modTarget)
        {
            case ModTarget.Archer:
                ApplyArcherMod(upgradeHandler);
                break;
            case ModTarget.Trapper:
                ApplyTrapperMod(upgradeHandler);
                break;

        }
    }

    void ApplyArcherMod(MushroomUpgradeHandler upgradeHandler)
    {
        for (int modIndex = 0; modIndex < modsToApply.Count; modIndex++)
        {
            Modifier currentMod = modsToApply[modIndex];

            // Initialization runs before routing and for any mod that implements IInitializedMod,
            // even one that then matches no group. The trapper path has no such step.
            if (currentMod is IInitializedMod initMod)
            {
                initMod.InitializeMod(upgradeHandler);
            }

            // Type checks run in order and the first match wins, so each mod is placed in exactly
            // one group.
            if (currentMod is DamageModifier)
            {
                upgradeHandler.damageGroup.AddModifier(currentMod);
            }
            else if (currentMod is AttackSpeedModifier)
            {
                upgradeHandler.attackSpeedGroup.AddModifier(currentMod);
            }
            else if (currentMod is ArmorPenModifier)
            {
                upgradeHandler.armorPenGroup.AddModifier(currentMod);
            }
            else
            {
                Debug.LogError($"Error: No suitable mod group was found for the mushroom archer mod {currentMod}");
            }
        }
    }

    void ApplyTrapperMod(MushroomUpgradeHandler upgradeHandler)
    {
        for (int modIndex = 0; modIndex < modsToApply.Count; modIndex++)
        {
            Modifier currentMod = modsToApply[modIndex];

            // DamageModifier and DamageMultiplier share trapDamageGroup; on this path, attack
            // speed means the trap release speed.
            if (currentMod is DamageModifier || currentMod is DamageMultiplier)
            {
                upgradeHandler.trapDamageGroup.AddModifier(currentMod);
            }
            else if (currentMod is AttackSpeedModifier)
            {
                upgradeHandler.trapReleaseSpeedGroup.AddModifier(currentMod);
            }
            else if (currentMod is OnHitModifier)
            {
                upgradeHandler.trapOnHitGroup.AddModifier(currentMod);
            }
            else
            {
                Debug.LogError($"Error: No suitable mod group was found for the mushroom trapper mod {currentMod}");
            }
        }
    }

    /// <summary>
    /// Uses the same type order as ApplyArcherMod, so each mod is taken out of the group it was
    /// added to.
    /// </summary>
    void RemoveArcherMod(MushroomUpgradeHandler upgradeHandler)
    {
        for (int modIndex = 0; modIndex < modsToApply.Count; modIndex++)
        {
            Modifier currentMod = modsToApply[modIndex];

            if (currentMod is DamageModifier)
            {
                upgradeHandler.damageGroup.RemoveModifier(currentMod);
            }
            else if (currentMod is AttackSpeedModifier)
            {
                upgradeHandler.attackSpeedGroup.RemoveModifier(currentMod);
            }
            else if (currentMod is ArmorPenModifier)
            {
                upgradeHandler.armorPenGroup.RemoveModifier(currentMod);
            }
            else
            {
                Debug.LogError($"Error: No suitable mod group was found for the mushroom archer mod {currentMod}");
            }
        }
    }

    /// <summary>
    /// Uses the same routing as ApplyTrapperMod, so each mod leaves the group it entered.
    /// </summary>
    void RemoveTrapperMod(MushroomUpgradeHandler upgradeHandler)
    {
        for (int modIndex = 0; modIndex < modsToApply.Count; modIndex++)
        {
            Modifier currentMod = modsToApply[modIndex];

            if (currentMod is DamageModifier || currentMod is DamageMultiplier)
            {
                upgradeHandler.trapDamageGroup.RemoveModifier(currentMod);
            }
            else if (currentMod is AttackSpeedModifier)
            {
                upgradeHandler.trapReleaseSpeedGroup.RemoveModifier(currentMod);
            }
            else if (currentMod is OnHitModifier)
            {
                upgradeHandler.trapOnHitGroup.RemoveModifier(currentMod);
            }
            else
            {
                Debug.LogError($"Error: No suitable mod group was found for the mushroom trapper mod {currentMod}");
            }
        }
    }

    /// <summary>
    /// A modTarget value outside the switch cases does nothing, just as in HandleModifier.
    /// </summary>
    public void HandleRemoval(MushroomUpgradeHandler upgradeHandler)
    {
        switch (modTarget)
        {
            case ModTarget.Archer:
                RemoveArcherMod(upgradeHandler);
                break;
            case ModTarget.Trapper:
                RemoveTrapperMod(upgradeHandler);
                break;

        }
    }
}
