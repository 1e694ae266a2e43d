/*
 * Default input state. Clicking a tile that has a building opens the upgrade panel, range
 * highlight and targeting mode cycler for it, and raises onSpiritSelected. Hovering shows an info
 * panel that matches the tile's terrain.
 */
using System;
using Michsky.MUIP;
using TMPro;
using UnityEngine;
public class SelectingState : IInputState
{
    public event Action onSpiritSelected;

    public void ClickAction(HexTile tile)
    {
        // Inactive tiles ignore clicks, and clicking an empty tile does nothing either.
        if (tile.isInactive)
        {
            return;
        }

        if(tile.buildingTile != null)
        {
            UpgradePanel.I.PopulatePanel(tile, tile.buildingTile);
            RangeHighlighter.I.HighlightRange(tile, tile.buildingTile);
            UpgradePanel.I.modeCycler.SetHandler(tile.buildingTile.UpgradeHandler.targetingHandler);
            onSpiritSelected?.Invoke();
        }
    }

    public void HoverEnterAction(HexTile tile)
    {
        // Only the first matching terrain flag is used: elemental, then shrine, then spawn point.
        // HoverExitAction checks in the same order, so it closes the same kind of panel that was
        // opened.
        if(tile.terrainData.isElemental)
        {
            // An empty elemental tile shows its tier panel; a built one shows the bonus panel for
            // the building's upgrade tree.
            if(tile.buildingTile == null)
            {
                CanvasPanelManager.I.hellementTierPanel.FillPanel(tile.terrainData.elementType);
            }
            else
            {
                CanvasPanelManager.I.hellementBonusPanel.FillPanel(tile.buildingTile.upgradeHandler.tree, tile.terrainData.elementType);
            }
        }
        else if (tile.terrainData.isShrine)
        {
            CanvasPanelManager.I.challengePanel.ActivatePanel();
        }
        else if(tile.terrainData.isSpawnPoint)
        {
            CanvasPanelManager.I.spawnPanel.ActivatePanel(tile.terrainData.spawnType);
        }
    }

    public void HoverExitAction(HexTile tile)
    {
        if(tile.terrainData.isElemental)
        {
            if (tile.buildingTile == null)
            {
                CanvasPanelManager.I.hellementTierPanel.DisablePanel();
            }
            else
            {
                CanvasPanelManager.I.hellementBonusPanel.DisablePanel();
            }
        }
        else if (tile.terrainData.isShrine)
        {
            CanvasPanelManager.I.challengePanel.DeactivatePanel();
        }
        else if(tile.terrainData.isSpawnPoint)
        {
            CanvasPanelManager.I.spawnPanel.DeactivatePanel();
        }
    }

    public void ExitState()
    {
        // Both hellement panels are closed here, whichever tile was last hovered.
        TowerPreview.I.AnimateOut();
        CanvasPanelManager.I.hellementTierPanel.DisablePanel();
        CanvasPanelManager.I.hellementBonusPanel.DisablePanel();
    }

    public void EnterState()
    {
        
    }
}
