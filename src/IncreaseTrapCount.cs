/*
 * Raises the mushroom trap handler's maximum trap count by trapsToAdd, handing the change to
 * IncreaseMaxTrapCountBy instead of editing a field directly.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Increased Trap Count")]
public class IncreaseTrapCount : TowerModifier
{
    public int trapsToAdd;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        MushroomUpgradeHandler handler = mono.GetComponent<MushroomUpgradeHandler>();

        if (handler == null)
        {
            Debug.LogError("Error: No mushroom upgrade handler found!");
        }

        handler.trapHandler.IncreaseMaxTrapCountBy(trapsToAdd);
    }
}
