/*
 * Input state for the creation step. It forwards clicks to the handler singleton and drives the
 * mouse follower and the bonus panel on hover. Entering starts a new creation round; exiting only
 * hides the follower, because the handler clears its own state.
 */
using UnityEngine;

public class HellementCreationState : IInputState
{
    public void ClickAction(HexTile tile)
    {
        HellementCreationHandler.I.HandleTileClick(tile);
    }

    public void EnterState()
    {
        HellementCreationHandler.I.InitializeCreationState();
        HellementCreationHandler.I.follower.EnableFollower();
    }

    public void ExitState()
    {
        HellementCreationHandler.I.follower.DisableFollower();
    }

    public void HoverEnterAction(HexTile tile)
    {
        // Invalid tiles only mark the follower invalid and skip the bonus panel.
        if (IsTileInvalid(tile))
        {
            HellementCreationHandler.I.follower.SetInvalid();
            return;
        }
        else
        {
            HellementCreationHandler.I.follower.SetPosition(tile.transform.position);
        }

        if(tile.buildingTile != null)
        {
            HellementSelectionType type = HellementCreationHandler.I.eleSelectType;
            UpgradeTree tileTree = tile.buildingTile.UpgradeHandler.tree;

            // With a fixed element, the bonus panel previews that element on any building. In
            // per-tile mode, only tiles already chosen show the panel, with their chosen element.
            if(type == HellementSelectionType.Any)
            {
                CanvasPanelManager.I.hellementBonusPanel.FillPanel(tileTree, HellementCreationHandler.I.selectedElementType);
            }
            else
            {
                if (HellementCreationHandler.I.selectedTiles.ContainsKey(tile))
                {
                    CanvasPanelManager.I.hellementBonusPanel.FillPanel(tileTree, HellementCreationHandler.I.selectedTiles[tile]);
                }
            }
        }
    }

    public void HoverExitAction(HexTile tile)
    {
        HellementCreationHandler.I.follower.SetInvalid();

        // Only building tiles can have opened the panel, so only they close it.
        if(tile.buildingTile != null)
            CanvasPanelManager.I.hellementBonusPanel.DisablePanel();
    }

    private bool IsTileInvalid(HexTile tile)
    {
        if (tile.isInactive ||
            tile.terrainData.isBase ||
            tile.terrainData.isSpawnPoint ||
            tile.terrainData.isAirSpace ||
            tile.terrainData.isElemental)
        {
            return true;
        }

        // In Any tile-selection mode, a tile must also be listed in validTiles.
        if (HellementCreationHandler.I.tileSelectType == HellementSelectionType.Any &&
            !HellementCreationHandler.I.validTiles.Contains(tile))
        {
            return true;
        }

        return false;
    }
}
