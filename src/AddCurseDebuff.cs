/*
 * Tower upgrade that hands every debuff in its list to the tower's CurseApplier through AddDebuff.
 * If the tower has no applier, it logs an error and changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Curse/Add Curse Debuff")]
public class AddCurseDebuff : TowerModifier //(copy)(ScriptableObject)
{
    public List<Debuff> debuffs;
    public override void HandleTowerMod(MonoBehaviour mono) // (ScriptableObject method)
    {
        var applier = mono.GetComponent<CurseApplier>();
        if (applier == null)
        {
            Debug.LogError("Error: Applier not found!");
            return;
        }
        for (int i = 0; i < debuffs.Count; i++)
        {
            applier.AddDebuff(debuffs[i], true);
        }
        
    }
}
