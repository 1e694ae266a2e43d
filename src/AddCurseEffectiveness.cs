/*
 * Tower upgrade that passes bonusEffect to the tower's CurseApplier through AddCurseEffectiveness.
 * The Range attribute limits bonusEffect to 0–1 only when it is set in the Inspector.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Curse/Add Curse Effectiveness")]
public class AddCurseEffectiveness : TowerModifier //(copy)(ScriptableObject)
{
    [Range(0, 1)]
    public float bonusEffect;
    public override void HandleTowerMod(MonoBehaviour mono) // (ScriptableObject method)
    { // apply mod
        var applier = mono.GetComponent<CurseApplier>();
        if (applier == null)
        {
            Debug.LogError("Error: Applie not found!");
            return;
        }
        applier.AddCurseEffectiveness(bonusEffect);
    }
}
