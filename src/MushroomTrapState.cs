/*
 * Input state for choosing the tiles of one MushroomTrapHandler's traps; trapHandler must be set
 * before EnterState. EnterState computes the free tiles within the handler's range, highlights
 * them and shows the placement ghost. Clicks on listed tiles are forwarded to PickTrapLocation,
 * and the state resets once the handler's index reaches trapCount. ExitState first creates any
 * traps still owed, on random free tiles or as invalid traps when none remain, then clears the UI.
 */
using System;


using System.Collections.Generic;

using UnityEngine;



public class MushroomTrapState : IInputState

{

    //if the player clicked on a valid tile, we place the selected trap there and the state machine resets

    public void ClickAction(HexTile tile)

    {

        // Uses the same filter as hovering, so clicks on tiles outside the computed list are
        // ignored.
        if (tile.isInactive || tile.terrainData.isAirSpace || !availableTiles.Contains(tile))

        {

            return;

        }



        trapHandler.PickTrapLocation(tile);

        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Mushroom Trap Move");



        // If trapHandler is null after placement, the UI is cleared and input reset instead of
        // reading the handler.
        if(trapHandler == null)

        {

            HandleFirstTrapNoValid();

            return;

        }



        // The handler's index reaches trapCount only after the last slot has been placed.
        if(trapHandler.currentTrapIndex == trapHandler.trapCount)

        {

            InputStateManager.ResetState();

        }

    }



    public MushroomTrapHandler trapHandler;

    /// <summary>
    /// Filled by HighlightAvailableTiles. CheckForMissingTraps removes tiles from it as it uses
    /// them, and it is set to null on exit.
    /// </summary>
    List<HexTile> availableTiles;



    public void EnterState()

    {

        HighlightAvailableTiles();

        // With no free tile the state has already been reset and exited.
        if(trapHandler == null)
            return;

        CanvasPanelManager.I.botCenPanel.FillPanelDesc("UI.TOOLTIPS.TRAPMOVEMENT", 0f, true);

        CanvasPanelManager.I.spiritPanel.AnimateOut();

        TilePainter.I.mushTrapGhost.EnableFollower();

    }



    public void ExitState()

    {

        // Must run before trapHandler is cleared, because it fills the handler's owed traps.
        CheckForMissingTraps();

        trapHandler = null;

        TileHighlighter.I.ClearAll();

        CanvasPanelManager.I.botCenPanel.DeactivatePanel();

        availableTiles = null;

        CanvasPanelManager.I.spiritPanel.AnimateIn();

        TilePainter.I.mushTrapGhost.DisableFollower();

        TilePainter.I.uiArrowController.DisableController();

    }



    public void HoverEnterAction(HexTile tile)

    {

        // An invalid hover switches the arrow mode off and puts the ghost in its invalid look.
        if (tile.isInactive || tile.terrainData.isAirSpace || !availableTiles.Contains(tile))

        {

            TilePainter.I.uiArrowController.SetMode(false);

            TilePainter.I.mushTrapGhost.SetInvalid();

            return;

        }



        TilePainter.I.uiArrowController.SetMode(true);

        TilePainter.I.mushTrapGhost.SetPosition(tile.transform.position);

    }



    public void HoverExitAction(HexTile tile)

    {



    }



    #region Tile Handling

    /// <summary>
    /// Builds the list from tiles in range, dropping the handler's own tile, inactive and air-space
    /// tiles, and tiles already present in trapTileDict. If none remain, the current trap goes
    /// invalid on parentTile and the state resets before any highlighting.
    /// </summary>
    public void HighlightAvailableTiles()

    {

        List<HexTile> freeTiles = HexGrid.inst.TilesInRange(trapHandler.parentTile, trapHandler.trapRange);



        freeTiles.Remove(trapHandler.parentTile);



        for(int i = 0; i < freeTiles.Count; i++)

        {

            if(freeTiles[i].isInactive || freeTiles[i].terrainData.isAirSpace || MushroomTrap.trapTileDict.ContainsValue(freeTiles[i]))

            {

                // The i-- after a removal makes the loop re-check slot i, which now holds the next
                // tile. Removing index 2 of 5 shifts old index 3 into 2.
                freeTiles.Remove(freeTiles[i--]);

            }

        }



        availableTiles = freeTiles;



        if(availableTiles.Count == 0)

        {

            trapHandler.HandleNoValidTiles();

            InputStateManager.ResetState();

            return;

        }



        TileHighlighter.I.Highlight(availableTiles);

    }



    /// <summary>
    /// Applies the same filter as HighlightAvailableTiles but only counts the result. It is static
    /// so the handler can ask before entering the state.
    /// </summary>
    public static int GetAvailableTileCount(HexTile tile, int range)

    {

        List<HexTile> freeTiles = HexGrid.inst.TilesInRange(tile, range);



        freeTiles.Remove(tile);



        for (int i = 0; i < freeTiles.Count; i++)

        {

            if (freeTiles[i].isInactive || freeTiles[i].terrainData.isAirSpace || MushroomTrap.trapTileDict.ContainsValue(freeTiles[i]))

            {

                freeTiles.Remove(freeTiles[i--]);

            }

        }



        return freeTiles.Count;

    }

    #endregion



    #region Helper Methods

    /// <summary>
    /// Example: trapCount 3, 1 trap, 1 free tile. The first missing trap lands on that tile, which
    /// is removed from the list, and the second is created invalid.
    /// </summary>
    private void CheckForMissingTraps()

    {

        if(trapHandler == null)

            return;



        int missingTrapCount = trapHandler.trapCount - trapHandler.traps.Count;

        for(int i = 0; i < missingTrapCount; i++)

        {

            // Points the index at the slot CreateTrap is about to append, so the validity call
            // below hits the new trap.
            trapHandler.currentTrapIndex = trapHandler.traps.Count;



            if(availableTiles.Count == 0)

            {

                trapHandler.CreateInvalidTrap();

                continue;

            }



            // The integer overload of Random.Range excludes its upper bound, so any index in the
            // list can be chosen.
            HexTile tile = availableTiles[UnityEngine.Random.Range(0, availableTiles.Count)];

            trapHandler.CreateTrap(tile);

            trapHandler.traps[trapHandler.currentTrapIndex].SetLocationValidityTo(true);

            availableTiles.Remove(tile);

        }

    }



    private void HandleFirstTrapNoValid()

    {

        trapHandler = null;

        TileHighlighter.I.ClearAll();

        CanvasPanelManager.I.botCenPanel.DeactivatePanel();

        availableTiles = null;

        CanvasPanelManager.I.spiritPanel.AnimateIn();

        TilePainter.I.mushTrapGhost.DisableFollower();

        TilePainter.I.uiArrowController.DisableController();



        InputStateManager.ResetState();

    }

    #endregion

}
