/*
 * Widens the mushroom trap handler's trapRange by bonusRange, an integer, each time the modifier
 * is applied through the tower's MushroomUpgradeHandler.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Increase Trap Placement Range")]
public class IncreaseTrapPlacementRange : TowerModifier
{
    public int bonusRange;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        MushroomUpgradeHandler handler = mono.GetComponent<MushroomUpgradeHandler>();

        if(handler == null)
        {
            Debug.LogError("Error: No mushroom upgrade handler found!");
        }

        handler.trapHandler.trapRange += bonusRange;
    }
}
