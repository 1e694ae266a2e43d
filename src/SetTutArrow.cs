/*
 * A tutorial action that shows the tutorial arrow at the world position of the tile at hexIndex.
 */
using UnityEngine;

public class SetTutArrow : TutorialAction
{
    public CubeIndex hexIndex;
    public override void DoAction()
    {
        TutorialDirector.I.SetArrowPosition(HexGrid.inst.TileAt(hexIndex).transform.position);
    }
}
