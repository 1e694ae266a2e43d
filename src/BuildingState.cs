/*
 * Input state for placing the selected building. On entry it reads the selector's tile type as a
 * BuildingTile, and for the Divine it asks the divine beam state to highlight divine tiles.
 * Hovering shows the hellement bonus panel, the range highlight and the shrine challenge panel,
 * and it positions or invalidates the ghost follower. Hover exit clears these again and restores
 * the divine highlight. A click that passes the chain of checks paints the tile, resets the input
 * state and animates the tower preview out, while ExitState clears highlights and panels and drops
 * the selected building.
 */
using UnityEngine;
using DG.Tweening;
using I2.Loc;


public class BuildingState : IInputState
{
    public BuildingTile selectedBuilding;
    public void ClickAction(HexTile tile)
    {
        // Checks run in a fixed order: inactive tile, equilibrium, soul cost, blessing, then the
        // Divine's rules. Only one tooltip is shown per click.
        if (tile.isInactive) { return; }
        // CheckForEquilibrium shows its own localized tooltip whenever it rejects the tile.
        if (CheckForEquilibrium(tile) == false) { return; }

        if (ResourceManager.I.souls.Count < selectedBuilding.SoulCost)
        {
            CanvasPanelManager.I.botCenPanel.FillPanelDesc("UI.TOOLTIPS.NOTENOUGHSOULS", 5f, true);
            return;
        }
        // Unblessed tiles are always refused, but the blessing hint appears only when the tile
        // could be blessed, so unblessable tiles fail without a tooltip.
        if (TilePainter.I.selector.selectedTileType is BuildingTile && !tile.isBlessed)
        {
            if (tile.terrainData.blessable)
            {
                CanvasPanelManager.I.botCenPanel.FillPanelDesc("UI.TOOLTIPS.BLESSTHISTILE", 5f, true);
            }
            return;
        }
        if (selectedBuilding != null && selectedBuilding.spiritID == SpiritID.divine)
        {
            if (TileIsDivineInvalid(tile))
            {
                CanvasPanelManager.I.botCenPanel.FillPanelDesc("UI.TOOLTIPS.DIVINEPLACEMENT", 4f, true);
                return;
            }
            else if (BeamTileManager.CheckProspectiveTile(tile) == false)
            {
                // This branch is reached only for tiles outside the invalid set that
                // BeamTileManager still rejects as a prospective tile.
                CanvasPanelManager.I.botCenPanel.FillPanelDesc("UI.TOOLTIPS.DIVINEOUTOFTILES", 4f, true);
                return;
            }
        }
        // The tile is painted while selectedBuilding is still set, and the input state is reset
        // only afterwards.
        TilePainter.I.PaintTile(tile);
        InputStateManager.ResetState();
        TowerPreview.I.AnimateOut();
    }

    public void HoverEnterAction(HexTile tile)
    {
        if (tile.placementUI != null) { CanvasPanelManager.I.hellementBonusPanel.FillPanel(selectedBuilding.upgradeHandler.tree, tile.terrainData.elementType); }
        if (tile.isInactive == false && tile.terrainData.isAirSpace == false && tile.terrainData.isSpawnPoint == false && tile.terrainData.isBase == false) { RangeHighlighter.I.HighlightRange(tile); }
        if (tile.terrainData.isShrine) { CanvasPanelManager.I.challengePanel.ActivatePanel(); }
        // Any one of these conditions marks the ghost invalid and returns before it is positioned.
        if (tile.isInactive || !tile.isBlessed || tile.buildingTile != null || ResourceManager.I.souls.Count < selectedBuilding.SoulCost)
        {
            TilePainter.I.ghostHandler.selectedFollower.SetInvalid();
            return;
        }
        // This reads the selection through TilePaintSelector.I, while ClickAction and EnterState
        // go through TilePainter.I.selector.
        if (TilePaintSelector.I.selectedTileType is BuildingTile && tile.isBlessed)
        {
            if (selectedBuilding.spiritID == SpiritID.divine)
            {
                if (TileIsDivineInvalid(tile))
                {
                    TilePainter.I.ghostHandler.selectedFollower.SetInvalid();

                }
                else
                {
                    TilePainter.I.ghostHandler.selectedFollower.SetPosition(tile.transform.position);
                }
            }
            else
            {
                TilePainter.I.ghostHandler.selectedFollower.SetPosition(tile.transform.position);
            }
        }
    }

    public void HoverExitAction(HexTile tile)
    {
        if (tile.isInactive) { return; }
        RangeHighlighter.I.ClearRange();
        if (selectedBuilding != null && selectedBuilding.spiritID == SpiritID.divine)
        {
            // Re-applies the divine tile highlight for the Divine once the range highlight is
            // cleared.
            InputStateManager.divineBeamState.HighlightDivineTiles();
        }
        if (tile.placementUI != null) { CanvasPanelManager.I.hellementBonusPanel.DisablePanel(); }
        if (tile.terrainData.isShrine) { CanvasPanelManager.I.challengePanel.DeactivatePanel(); }
    }

    public event System.Action onExitState;
    public void ExitState()
    {
        TileHighlighter.I.ClearAll();
        // selectedBuilding stays null until EnterState or SetSelectedBuilding sets it again.
        selectedBuilding = null;
        CanvasPanelManager.I.botCenPanel.DeactivatePanel();
        CanvasPanelManager.I.hellementBonusPanel.DisablePanel();
        onExitState?.Invoke();
    }

    public event System.Action onBuildingSelected;
    public void SetSelectedBuilding(BuildingTile b)
    {
        // Unlike EnterState, this does not trigger the divine tile highlight. It only stores the
        // building and notifies listeners.
        selectedBuilding = b;
        onBuildingSelected?.Invoke();
    }

    public void EnterState()
    {
        // The as cast leaves selectedBuilding null when the selected type is not a BuildingTile,
        // and the null check below covers that case.
        selectedBuilding = TilePainter.I.selector.selectedTileType as BuildingTile;
        if (selectedBuilding != null && selectedBuilding.spiritID == SpiritID.divine)
        {
            InputStateManager.divineBeamState.HighlightDivineTiles();
        }
    }

    private bool TileIsDivineInvalid(HexTile tile)
    {
        // A tile listed in BeamTileManager.invalidTiles cannot take the Divine.
        return (BeamTileManager.invalidTiles.Contains(tile));
    }

    /// <summary>
    /// Returns true for non-elemental tiles or when EquilibriumManager accepts the tower type on
    /// the tile's element. Otherwise it shows a localized error and returns false.
    /// </summary>
    private bool CheckForEquilibrium(HexTile tile)
    {
        if(tile.terrainData.isElemental == false) { return true; }
        if(EquilibriumManager.I.IsValidPlacement(selectedBuilding.myTowerType, tile.terrainData.elementType)){ return true; }

            // The element label key is built from the enum name in upper case, and the translated
            // label is lower-cased before it goes into the error format. An element named Fire
            // would use the key HELLEMENT.FIRE.LABEL.
            string errorMsg = string.Format(LocalizationManager.GetTranslation("UI.TOOLTIPS.EQUILIBRIUMERROR"), LocalizationManager.GetTranslation("HELLEMENT." + tile.terrainData.elementType.ToString().ToUpper() + ".LABEL").ToLower());
            CanvasPanelManager.I.botCenPanel.FillPanelDesc(errorMsg, 5f, false);
            return false;
    }
}
