/*
 * A tutorial action that recomputes the blessable flag for every grid tile, which undoes
 * RestrictBlessables.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Unrestrict Blessings", menuName = "Tutorial/Actions/Unrestrict Blessings")]
public class UnrestrictBlessings : TutorialAction
{
    public override void DoAction()
    {
        TerrainTile tile;
        foreach (KeyValuePair<CubeIndex, HexTile> kvp in HexGrid.inst.grid)
        {
            tile = kvp.Value.terrainData;
            // Air space, base, inactive and spawn point tiles are set unblessable; every other
            // tile becomes blessable, whatever its flag was before.
            if (tile.isAirSpace || tile.isBase || kvp.Value.isInactive || tile.isSpawnPoint)
            {
                kvp.Value.terrainData.blessable = false;
            }
            else
            {
                kvp.Value.terrainData.blessable = true;
            }
        }
    }
}
