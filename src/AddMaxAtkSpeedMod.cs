/*
 * Adds each modifier from the inspector list, in list order, to the tower's MaxAttackSpeedHandler.
 * If the tower has no such handler, it logs an error and adds nothing.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Gatling/Add New Max Speed Mods")]
public class AddMaxAtkSpeedMod : TowerModifier
{
    // List of mods to add inspector-side 
    public List<Modifier> maxSpeedMods;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        // Looked up on the tower object itself, not on its children.
        MaxAttackSpeedHandler maxAttackSpeedHandler = mono.GetComponent<MaxAttackSpeedHandler>();

        if (maxAttackSpeedHandler == null)
        {
            Debug.LogError("Error: no max attack speed handler found");
            return;
        }

        for(int i = 0; i < maxSpeedMods.Count; i++)
        {
            maxAttackSpeedHandler.AddNewMod(maxSpeedMods[i]);
        }
    }
}
