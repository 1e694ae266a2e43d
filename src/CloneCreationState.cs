/*
 * Input state for placing a spirit's clones on nearby tiles. EnterState needs cloneHandler to be
 * set first, which EnterCloningState does, and collects the candidate tiles into validTiles. Each
 * accepted click hands a tile to the handler until currentCloneIndex reaches cloneCt, and then a
 * reset is requested. On exit, clones that are still missing go on random free candidate tiles
 * before the handler and the list are cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloneCreationState : IInputState
{
    public SpiritCloneHandler cloneHandler;

    private List<HexTile> validTiles = new List<HexTile>();

    public void ClickAction(HexTile tile)
    {
        // The candidates are fixed on entry, so the building check catches tiles that gained a
        // building after the list was built.
        if(!validTiles.Contains(tile) || tile.buildingTile != null)
        {
            return;
        }

        cloneHandler.HandleCloneTileSelection(tile);

        // The reset runs ExitState through InputStateManager, unless resettable is false.
        if(cloneHandler.currentCloneIndex == cloneHandler.cloneCt)
        {
            InputStateManager.ResetState();
        }
    }

    public void EnterState()
    {
        GetValidTiles(cloneHandler.mainTile, cloneHandler.placementRange);
        CanvasPanelManager.I.botCenPanel.FillPanelDesc("UI.TOOLTIPS.CLONEPLACEMENTRANGE");
        CanvasPanelManager.I.spiritPanel.AnimateOut();
        TilePainter.I.ghostHandler.SetGhost(cloneHandler.mainTile.buildingTile.spiritID);
    }

    public void ExitState()
    {
        // This must run before cloneHandler is nulled and validTiles is cleared, because it reads
        // both.
        CheckForMissingClones();
        cloneHandler = null;
        validTiles.Clear();
        CanvasPanelManager.I.botCenPanel.DeactivatePanel();
        CanvasPanelManager.I.spiritPanel.AnimateIn();
        TilePainter.I.ghostHandler.DisableGhost();
        TilePainter.I.uiArrowController.DisableController();
    }

    public void HoverEnterAction(HexTile tile)
    {
        if(!validTiles.Contains(tile))
        {
            TilePainter.I.ghostHandler.selectedFollower.SetInvalid();
            TilePainter.I.uiArrowController.SetMode(false);
            return;
        }

        TilePainter.I.uiArrowController.SetMode(true);
        TilePainter.I.ghostHandler.selectedFollower.SetPosition(tile.transform.position);        
    }

    public void HoverExitAction(HexTile tile)
    {
        
    }

    public int GetValidTiles(HexTile tile, int range)
    {
        var surroundingTiles = HexGrid.inst.TilesInRange(tile, range);

        foreach(var surroundTile in surroundingTiles)
        {
            // Inactive, air-space, unblessed, elemental and occupied tiles are skipped; only the
            // remaining tiles can hold a clone.
            if(surroundTile.isInactive || surroundTile.terrainData.isAirSpace || !surroundTile.isBlessed || surroundTile.terrainData.isElemental || surroundTile.buildingTile != null)
            {
                continue;
            }

            validTiles.Add(surroundTile);
        }

        // remove places our main spawn is at
        validTiles.Remove(tile);

        TileHighlighter.I.Highlight(validTiles);

        return validTiles.Count;
    }
    
    // attempts to place at the last minute if not all spots are valid
    private void CheckForMissingClones()
    {
        if(cloneHandler == null)
        {
            return;
        }

        // clone count is equal, all spawns are placed and we can exit
        if(cloneHandler.cloneCt == cloneHandler.clones.Count)
        {
            return;
        }

        if(validTiles.Count == 0)
        {
            return;
        }

        // Only tiles that are still empty at exit time can take a clone.
        var freeTiles = validTiles.FindAll(t => t.buildingTile == null);

        // The loop compares clones.Count with cloneCt, unlike ClickAction, which checks
        // currentCloneIndex. It stops when either side runs out: with 3 clones needed, 1 placed
        // and 1 free tile, one more clone is placed and the loop ends one short.
        while(cloneHandler.clones.Count < cloneHandler.cloneCt && freeTiles.Count > 0)
        {
            var r = Random.Range(0, freeTiles.Count);

            var tile = freeTiles[r];
            // Removing the picked tile stops a later random draw from choosing it twice.
            freeTiles.RemoveAt(r);

            cloneHandler.HandleCloneTileSelection(tile);
        }
    }
}
