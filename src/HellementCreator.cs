/*
 * Turns a tile into an elemental tile through TerrainBuilder, refusing inactive, air-space, base
 * and spawn-point tiles with a logged error. If a building stands on the tile, its
 * PlacementBonusHandler rechecks elements afterwards.
 */
using UnityEngine;

public class HellementCreator : MonoBehaviour
{
    public static void CreateHellement(HexTile tile, ElementType elementType)
    {
        if (tile.isInactive || tile.terrainData.isAirSpace || tile.terrainData.isBase || tile.terrainData.isSpawnPoint)
        {
            Debug.LogError("Error: Attemping to set tile Hellement on something that shouldn't be a Hellement");
            return;
        }

        TerrainBuilder.I.SetElement(tile, elementType);

        if (tile.buildingTile != null)
            tile.GetComponentInChildren<PlacementBonusHandler>().CheckForElements();
    }
}
