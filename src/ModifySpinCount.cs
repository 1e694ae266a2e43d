/*
 * Adds modifyCountBy to the cyclone's spinCount, which moves the empowered spin: 3 plus 1 gives
 * four spins, with the fourth empowered.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Cyclone/Modify Spin Count")]
public class ModifySpinCount : TowerModifier
{
    public int modifyCountBy;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        var cycloneSpinHandler = mono.GetComponent<CycloneSpinHandler>();
        if(cycloneSpinHandler == null)
        {
            Debug.LogError("Error: No Cyclone Spin Hanlder found on this tower!");
            return;
        }
        cycloneSpinHandler.spinCount += modifyCountBy;
    }
}
