/*
 * Tower upgrade that adds each of its listed modifiers, in list order, to the first
 * CombinedDamageGroup found on the tower or its children. If no such group exists, it logs an
 * error and adds nothing.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Add to Combined Damage Group")]
public class AddToCombinedDamageGroup : TowerModifier
{
    public List<Modifier> mods;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        CombinedDamageGroup damageGroup = mono.GetComponentInChildren<CombinedDamageGroup>();

        if (damageGroup == null)
        {
            Debug.LogError("Error: No combined damage group found!");
            return;
        }

        for (int i = 0; i < mods.Count; i++)
        {
            damageGroup.AddModifier(mods[i]);
        }
    }
}
