/*
 * Gives the tower's MaxAttackSpeedHandler its own copy of every modifier in modsToApply. If that
 * handler is missing, it logs an error and adds nothing.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Ramping Speed/Add Max Speed Mod")]
public class AddMaxSpeedMod : TowerModifier
{
    public List<Modifier> modsToApply;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        MaxAttackSpeedHandler handler = mono.GetComponent <MaxAttackSpeedHandler>();
        if (handler == null)
        {
            Debug.LogError("Error: MaxAttackSpeedHandler not found!");
            return;
        }
        for (int i = 0; i < modsToApply.Count; i++)
        {
            // Instantiate makes a fresh copy, so changes made through the handler stay off the
            // shared asset and off other towers.
            Modifier inst = Instantiate(modsToApply[i]);
            handler.maxSpeedMods.Add(inst);
        } 
    }
}
