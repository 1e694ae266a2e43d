/*
 * Raises maxSporeReleasePerTrigger on the trap handler by increaseMaxSporeReleaseBy.
 * MegaTrapDamager compares its single-spore release against this value to decide whether to raise
 * the max-release event.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Increase Max Spore Release")]
public class IncreaseSporeReleaseCt : TowerModifier
{
    public int increaseMaxSporeReleaseBy;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        MushroomUpgradeHandler handler = mono.GetComponent<MushroomUpgradeHandler>();

        if (handler == null)
        {
            Debug.LogError("Error: No mushroom upgrade handler found!");
        }

        handler.trapHandler.maxSporeReleasePerTrigger += increaseMaxSporeReleaseBy;

    }
}
