/*
 * Applies a list of modifiers through the tower's upgrade handler when its RampingAttackHandler
 * reaches maximum speed, and removes them when the cooldown starts. Subscriptions are made in
 * Awake and removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaxAttackSpeedHandler : MonoBehaviour
{
    public List<Modifier> maxSpeedMods;
    UpgradeHandler upgradeHandler;

    RampingAttackHandler atk;

    private void Awake()
    {
        upgradeHandler = GetComponent<UpgradeHandler>();
        atk = GetComponent<RampingAttackHandler>();
        atk.onMaxSpeed += ApplyMods;
        atk.onCooldown += RemoveMods;
    }

    public void AddNewMod(Modifier mod)
    {
        // The modifier is only stored here; it first takes effect on the next onMaxSpeed.
        maxSpeedMods.Add(mod);
    }

    void ApplyMods()
    {
        RemoveMods();
        for (int i = 0; i < maxSpeedMods.Count; i++)
        {
            upgradeHandler.ApplyModifier(maxSpeedMods[i]);
        }
    }

    void RemoveMods()
    {
        for (int i = 0; i < maxSpeedMods.Count; i++)
        {
            upgradeHandler.RemoveModifier(maxSpeedMods[i]);
        }
    }

    private void OnDestroy()
    {
        atk.onMaxSpeed -= ApplyMods;
        atk.onCooldown -= RemoveMods;
    }

}
