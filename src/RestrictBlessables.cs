/*
 * A tutorial action that leaves exactly one tile blessable. It clears the blessable flag on every
 * grid tile, then sets it back on the unrestricted coordinate.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Restrict Blessings", menuName = "Tutorial/Actions/Restrict Blessings")]
public class RestrictBlessables : TutorialAction
{
    public CubeIndex unrestricted;
    public override void DoAction()
    {
        foreach (KeyValuePair<CubeIndex, HexTile> kvp in HexGrid.inst.grid)
        {
            kvp.Value.terrainData.blessable = false;
        }

        // This runs after the loop, so this tile ends up blessable; UnrestrictBlessings later
        // undoes the restriction.
        HexGrid.inst.TileAt(unrestricted).terrainData.blessable = true;
    }
}
