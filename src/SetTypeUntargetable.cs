/*
 * Tower modifier that adds conditionals to the tower's targeting handler, so enemies matching them
 * are treated as untargetable.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Set Type Untargetable")]
public class SetTypeUntargetable : TowerModifier
{
    public List<Conditional> conditionsToSetUntargetable;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        TargetingHandler targetHandler = mono.GetComponent<TargetingHandler>();
        if(targetHandler == null)
        {
            Debug.LogError("Error: No targeting handler found!");
            // Without a TargetingHandler nothing is added.
            return;
        }

        // Entries are appended, not replaced, so applying the mod twice adds each conditional
        // twice; an empty list changes nothing.
        for (int i = 0; i < conditionsToSetUntargetable.Count; i++)
        {
            targetHandler.conditionals.Add(conditionsToSetUntargetable[i]);
        }
    }
}
