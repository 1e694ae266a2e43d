/*
 * Shifts the trap handler's baseReleaseDamageRange by modifyRangeBy, a float that may be negative.
 * The trap handler is looked up among this tower's children.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Modify Release Range")]
public class ModifySporeReleaseRange : TowerModifier
{
    public float modifyRangeBy;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        MushroomTrapHandler trapHandler = mono.GetComponentInChildren<MushroomTrapHandler>();
        if (trapHandler == null)
        {
            Debug.LogError("Error: No mushroom trap handler found");
            return;
        }

        trapHandler.baseReleaseDamageRange += modifyRangeBy;
    }
}
