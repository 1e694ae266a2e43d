/*
 * Adds a spore generation speed modifier to the upgrade handler's sporeGenSpeedGroup, and
 * RemoveModifier takes it back out, so this upgrade can be reversed.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/Increase Spore Gen")]
public class IncreaseSporeGen : TowerModifier, IRemoveableTowerMod
{
    public AttackSpeedModifier sporeGenSpeed;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        MushroomUpgradeHandler handler = mono.GetComponent<MushroomUpgradeHandler>();

        if (handler == null)
        {
            Debug.LogError("Error: No mushroom upgrade handler found!");
        }

        handler.sporeGenSpeedGroup.AddModifier(sporeGenSpeed);
    }


    public void RemoveModifier(MonoBehaviour mono)
    {
        MushroomUpgradeHandler handler = mono.GetComponent<MushroomUpgradeHandler>();
        if (handler == null)
        {
            Debug.LogError("Error: No mushroom upgrade handler found!");
        }

        // Passes the same sporeGenSpeed reference that HandleTowerMod added, so the group is asked
        // to remove the exact instance it received.
        handler.sporeGenSpeedGroup.RemoveModifier(sporeGenSpeed);
    }
}
