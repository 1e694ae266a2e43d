/*
 * A tutorial action that creates a hellement of the chosen element on one grid tile. It then plays
 * that tile's entrance effect and a creation sound that matches the element.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

[CreateAssetMenu(fileName = "Create Hellement", menuName = "Tutorial/Actions/Create Hellement")]
public class CreateHellement : TutorialAction
{
    public ElementType hellementType;
    public CubeIndex tileIndex;
    public override void DoAction()
    {
        HexTile tile = HexGrid.inst.TileAt(tileIndex);
        HellementCreator.CreateHellement(tile, hellementType);
        tile.moveEffect.PlayEntrance();

        // Only Fire, Lightning and Wind have a sound here; any other ElementType is still created,
        // but silently.
        switch (hellementType)
        {
            case ElementType.Fire:
                MasterAudio.PlaySoundAndForget("Create Fire");
                break;
            case ElementType.Lightning:
                MasterAudio.PlaySoundAndForget("Create Lightning");
                break;
            case ElementType.Wind:
                MasterAudio.PlaySoundAndForget("Create Wind");
                break;
        }
    }
}
