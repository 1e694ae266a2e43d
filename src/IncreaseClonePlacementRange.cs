/*
 * Adds increaseRangeBy to placementRange on the clone handler of the same object (2 plus 1 gives
 * 3), and logs an error and stops when there is no handler.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Increase Clone Placement Range")]
public class IncreaseClonePlacementRange : TowerModifier
{
    public int increaseRangeBy;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        var cloneHandler = mono.GetComponent<SpiritCloneHandler>();
        if (cloneHandler == null)
        {
            Debug.LogError("Error, no clone handler found");
            return;
        }

        cloneHandler.placementRange += increaseRangeBy;
    }
}
