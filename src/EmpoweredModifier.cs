/*
 * Applies a list of upgrade modifiers to the tower only while an empowered spin runs. ApplyMods is
 * hooked to onEmpoweredStart and RemoveMods to onEmpoweredEnd, both walking empoweredMods in list
 * order. The spin raises both events around its hits and effects, so the modifiers cover exactly
 * that spin. OnDestroy unsubscribes both handlers.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Cyclone/Empowered Modifier")]
public class EmpoweredModifier : TowerModifier, IUniqueModifier
{
    public List<Modifier> empoweredMods;

    private UpgradeHandler myUpgradeHandler;
    private CycloneSpinHandler mySpinHandler;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        mySpinHandler = mono.GetComponent<CycloneSpinHandler>();
        if (mySpinHandler == null)
        {
            Debug.LogError("Error: No cyclone spin handler found!");
            return;
        }

        myUpgradeHandler = mono.GetComponent<UpgradeHandler>();

        mySpinHandler.onEmpoweredStart += ApplyMods;
        mySpinHandler.onEmpoweredEnd += RemoveMods;
    }

    private void ApplyMods()
    {
        for(int i = 0; i < empoweredMods.Count; i++)
        {
            // Applies the list's asset instances as they are, without cloning them.
            myUpgradeHandler.ApplyModifier(empoweredMods[i]);
        }
    }

    private void RemoveMods()
    {
        for(int i = 0; i < empoweredMods.Count; i++)
        {
            myUpgradeHandler.RemoveModifier(empoweredMods[i]);
        }
    }

    private void OnDestroy()
    {
        mySpinHandler.onEmpoweredStart -= ApplyMods;
        mySpinHandler.onEmpoweredEnd -= RemoveMods;
    }
}
