/*
 * Upgrade condition requiring a minimum number of blessed, unbuilt tiles around the tower's hex.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Upgrade Condition", menuName = "Upgrade Conditions/Nearby Unoccupied Blessings")]
public class NearbyUnoccupiedBlessingsCondition : UpgradeCondition
{
    public int minBlessings;
    public int checkRange;
    public bool includeHellements;

    public override bool ConditionFulfilled(UpgradeHandler upgradeHandler)
    {
        int blessingCount = 0;

        // Tiles are gathered around the HexTile that owns the upgrade handler, out to checkRange.
        List<HexTile> tiles = HexGrid.inst.TilesInRange(upgradeHandler.GetComponentInParent<HexTile>(), checkRange);
        for (int i = 0; i < tiles.Count; i++)
        {
            if (tiles[i].isBlessed && tiles[i].buildingTile == null)
            {
                // Elemental tiles count only when includeHellements is set.
                if (!includeHellements && tiles[i].terrainData.isElemental)
                {
                    continue;
                }

                blessingCount++;
            }
        }

        // Example: minBlessings 2 with one qualifying tile fails; minBlessings 0 always passes.
        if (blessingCount < minBlessings)
        {
            return false;
        }

        return true;
    }
}
