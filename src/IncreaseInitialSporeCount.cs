/*
 * Raises the starting spore count on the trap handler by sporesToAdd each time the modifier is
 * applied, reaching it through the MushroomUpgradeHandler on the same object.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Increase Initial Spores")]
public class IncreaseInitialSporeCount : TowerModifier
{
    public int sporesToAdd;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        MushroomUpgradeHandler handler = mono.GetComponent<MushroomUpgradeHandler>();

        if (handler == null)
        {
            Debug.LogError("Error: No mushroom upgrade handler found!");
        }

        handler.trapHandler.initialSporeCount += sporesToAdd;
    }
}
