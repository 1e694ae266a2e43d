/*
 * Tower upgrade that registers one CurseEffects value with the tower's CurseApplier through
 * AddEffect. It logs an error instead when the tower has no applier.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Curse/Apply Curse Effect")]
public class ApplyCurseEffect : TowerModifier
{
    public CurseEffects effectType;
    public override void HandleTowerMod(MonoBehaviour mono)
    { // apply mod
        var applier = mono.GetComponent<CurseApplier>();
        if (applier == null)
        {
            Debug.LogError("Error: Applie not found!");
            return;
        }
        applier.AddEffect(effectType);
    }
}
