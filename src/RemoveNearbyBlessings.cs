/*
 * Removes the blessing from every blessed, building-free, uncorrupted tile within range of the
 * tower, at the moment the modifier is applied. Corrupted blessed tiles are left as they are.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Other/Remove Nearby Blessings")]
public class RemoveNearbyBlessings : TowerModifier
{
    public int range;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        HexTile parentTile = mono.GetComponentInParent<HexTile>();
        List<HexTile> tiles = HexGrid.inst.TilesInRange(parentTile, range);
        for (int i = 0; i < tiles.Count; i++)
        {
            if (tiles[i].isBlessed && tiles[i].buildingTile == null && !tiles[i].terrainData.isCorrupted)
            {
                TileBlesser.I.UnblessTile(tiles[i], false);
            }
        }
    }
}
