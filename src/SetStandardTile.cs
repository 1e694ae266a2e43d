/*
 * A tutorial action that turns each listed grid coordinate into a standard tile. It resolves each
 * coordinate through HexGrid and hands the tile to TerrainBuilder.SetStandard, in list order.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "Set Standard TIles", menuName = "Tutorial/Actions/Set Standard TIles")]
public class SetStandardTile : TutorialAction
{
    public List<CubeIndex> tilesToSet;
    public override void DoAction()
    {
        HexTile tileToSet;
        for (int i = 0; i < tilesToSet.Count; i++)
        {
            tileToSet = HexGrid.inst.TileAt(tilesToSet[i]);
            TerrainBuilder.I.SetStandard(tileToSet);
        }
    }
}
