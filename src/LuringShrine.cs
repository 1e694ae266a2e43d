/*
 * Modifier shrine that adds a lure on its own tile through LureManager at initialization. It adds
 * the lure again after a restart or a save load, each time looking the tile up from the stored
 * cube index.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Shrine", menuName = "Challenge Shrines/Luring Shrine")]
public class LuringShrine : ModifierShrine
{
    public override void HandleInitialization(ChallengeShrine parentMono)
    {
        base.HandleInitialization(parentMono);

        HexTile baseTile = parentMono.myTile;
        // The base call already stored this index; restarts and loads use it to find the tile
        // again.
        myTileIndex = baseTile.index;

        SetLure(baseTile);
    }

    public override void HandleGameRestart()
    {
        base.HandleGameRestart();

        HexTile baseTile = HexGrid.inst.TileAt(myTileIndex);

        SetLure(baseTile);
    }

    private void SetLure(HexTile tile)
    {
        LureManager.I.AddLure(tile);
    }

    /// <summary>
    /// Loads the actual state of wherever the lure in relation to the shrine is
    /// </summary>
    public override void LoadSavedState()
    {
        base.LoadSavedState();


        HexTile baseTile = HexGrid.inst.TileAt(myTileIndex);

        SetLure(baseTile);

    }



}
