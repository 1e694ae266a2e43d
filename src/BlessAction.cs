/*
 * A tutorial action that blesses a fixed set of hex tiles. It looks each coordinate up in HexGrid
 * and passes the tile to TileBlesser, in list order.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Bless Action", menuName = "Tutorial/Actions/Bless Tiles")]
public class BlessAction : TutorialAction
{
    public List<CubeIndex> tileCoords;
    public override void DoAction()
    {
        HexTile tile;
        for (int i = 0; i < tileCoords.Count; i++)
        {
            tile = HexGrid.inst.TileAt(tileCoords[i]);
            TileBlesser.I.BlessTile(tile, false, false);
        }
    }
}
