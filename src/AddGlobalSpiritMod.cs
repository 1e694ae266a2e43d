/*
 * Upgrade asset that registers each listed modifier with the global manager under spiritType, so
 * spirits of that type get it now and when painted later, and unregisters the same list on
 * removal.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Add Global Spirit Mod")]
public class AddGlobalSpiritMod : TowerModifier, IRemoveableTowerMod
{
    public TowerType spiritType;
    public List<Modifier> mods;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        for(int i = 0; i < mods.Count; i++)
        {
            GlobalSpiritModifierManager.I.AddModifier(spiritType, mods[i]);
        }

    }

    public void RemoveModifier(MonoBehaviour mono)
    {
        for (int i = 0; i < mods.Count; i++)
        {
            GlobalSpiritModifierManager.I.RemoveModifier(spiritType, mods[i]);
        }
    }
}
