/*
 * Asks the tower's mushroom trap handler to create its mega trap; the creation work itself happens
 * in MushroomTrapHandler.CreateMegaTrap.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Create Mega Trap")]
public class CreateMegaTrap : TowerModifier
{
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        MushroomUpgradeHandler upgradeHandler = mono.GetComponent<MushroomUpgradeHandler>();
        if (upgradeHandler == null)
        {
            Debug.LogError("Error: No mushroom upgrade handler found!");
        }

        upgradeHandler.trapHandler.CreateMegaTrap();
    }
}
