/*
 * Upgrade asset that hands each modifier in its list to the isolation handler on the tower or one
 * of its children, which applies them only while no enemy is in range.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Sniper/Add Isolated Mod")]
public class AddIsolatedMod : TowerModifier
{
    public List<Modifier> mods;
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        ApplyModsWhenIsolated hand = mono.GetComponentInChildren<ApplyModsWhenIsolated>();
        if (hand == null)
        {
            Debug.LogError("Error: Isolation handler not found");
            return;
        }
        for (int i = 0; i < mods.Count; i++)
        {
            hand.AddNewModifier(mods[i]);
        }
        
    }
}
