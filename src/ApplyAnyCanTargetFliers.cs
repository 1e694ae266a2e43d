/*
 * Tower upgrade whose HandleTowerMod looks up the tower's CurseApplier and logs an error if the
 * tower lacks one.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Curse/Apply Any Can Target Flier")]
public class ApplyAnyCanTargetFliers : TowerModifier // (Anomaly Boss)(ScriptableObject)(copy)
{ 
    public override void HandleTowerMod(MonoBehaviour mono) // (ScriptableObject method)
    {
        var applier = mono.GetComponent<CurseApplier>();
        if (applier == null)
        {
            Debug.LogError("Error: Applier not found!");
            return;
        }
    }
}
