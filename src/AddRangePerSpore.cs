/*
 * Adds bonusRangePerSpore to the per-spore range bonus of the mushroom trap handler on the tower
 * it is applied to.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Add Range Per Spore")]
public class AddRangePerSpore : TowerModifier
{
    public float bonusRangePerSpore;

    public override void HandleTowerMod(MonoBehaviour mono)
    {

        MushroomUpgradeHandler upgradeHandler = mono.GetComponent<MushroomUpgradeHandler>();
        if (upgradeHandler == null)
        {
            Debug.LogError("Error: No mushroom upgrade handler found!");
        }

        // The value is added, so applications stack: applying a 0.5 modifier twice raises the
        // handler's value by 1.0.
        upgradeHandler.trapHandler.bonusRangePerSpore += bonusRangePerSpore;
    }
}
