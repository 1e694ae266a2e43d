/*
 * Tower upgrade that lengthens curses by adding bonusDuration to the tower's
 * CurseApplier.baseCurseDuration, so stacked copies sum their bonuses. A tower without an applier
 * only logs an error.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Curse/Add Curse Duration")]
public class AddCurseDuration : TowerModifier //(copy)(ScriptableObject)
{
    public float bonusDuration;
    public override void HandleTowerMod(MonoBehaviour mono) // (ScriptableObject method)
    { // apply mod
        var applier = mono.GetComponent<CurseApplier>();
        if(applier == null)
        {
            Debug.LogError("Error: Applie not found!");
            return;
        }
        applier.baseCurseDuration += bonusDuration;
    }
}
