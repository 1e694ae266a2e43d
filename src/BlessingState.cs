/*
 * Input state for blessing tiles. Hovering moves a blessing follower onto a tile only when
 * PathChecker finds its paths still valid, and clicking blesses the tile through TileBlesser. The
 * tileToReset field links hover and exit: HoverEnterAction stores the tile whose path preview was
 * applied, and HoverExitAction clears it. ExitState resets that tile if the state is left while it
 * is still hovered. A click on a tile that already holds a building is handed to the selecting
 * state instead.
 */
using UnityEngine;

public class BlessingState : IInputState
{
    /// <summary>
    /// When hovered over, set this tile to not be invalid
    /// </summary>
    public HexTile tileToReset;
    public void ClickAction(HexTile tile)
    {
        // In building mode every check below is skipped and the tile is blessed directly.
        if (!TerrainBuilder.I.inBuildingMode)
        {
            if (tile.terrainData.isCorrupted)
            {
                CanvasPanelManager.I.botCenPanel.FillPanelDesc("UI.TOOLTIPS.CORRUPTEDTILES", 5f, true);
                return;
            }
            if (tile.buildingTile != null)
            {
                // The switch comes first so that the selecting state, now current, handles this
                // same click.
                InputStateManager.SwitchStateTo(InputStateManager.selectingState);
                InputStateManager.currentState.ClickAction(tile);
                return;
            }
            if (tile.isInactive || tile.terrainData.blessable == false) { return; }
            if (!PathChecker.I.PathsAreValid(tile))
            {
                CanvasPanelManager.I.botCenPanel.FillPanelDesc("UI.TOOLTIPS.INVALIDPATH", 5f, true);
                return;
            }
        }
        // The follower is marked invalid before the tile is blessed, which matches what
        // HoverEnterAction shows for tiles that are already blessed.
        TileBlesser.I.blessingFollower.SetInvalid();
        TileBlesser.I.BlessTile(tile, false, false);
    }

    public event System.Action onExitState;
    public void ExitState()
    {
        PathChecker.I.ResetPaths();
        if(tileToReset != null)
        {
            PathChecker.I.ResetTile(tileToReset);
            tileToReset = null;
        }
        TileBlesser.I.blessingFollower.DisableFollower();
        CanvasPanelManager.I.cornerPanel.DeactivatePanel();
        CanvasPanelManager.I.botCenPanel.DeactivatePanel();
        onExitState?.Invoke();
    }

    public void HoverEnterAction(HexTile tile)
    {
        if (tile.isInactive || tile.terrainData.blessable == false || tile.isBlessed)
        {
            TileBlesser.I.blessingFollower.SetInvalid();
            return;
        }
        // Only a tile whose paths stay valid moves the follower and is remembered for reset.
        // Otherwise the follower keeps whatever look it had before.
        if (PathChecker.I.PathsAreValid(tile))
        {
            TileBlesser.I.blessingFollower.SetPosition(tile.transform.position);
            TileBlesser.I.SetFollowerTmp(tile);

            tileToReset = tile;
        }
    }
    public void HoverExitAction(HexTile tile)
    {
        if (tile.isInactive || tile.terrainData.blessable == false) { return; }
        PathChecker.I.ResetTile(tile);
        PathChecker.I.ResetPaths();

        TileBlesser.I.blessingFollower.SetInvalid();
        tileToReset = null;
    }

    public void EnterState()
    {
        CanvasPanelManager.I.cornerPanel.FillPanelDesc("UI.BLESSINGS.BLESSINGS", "UI.BLESSINGS.BLESSINGTOOLTIP", 0f);
        TileBlesser.I.blessingFollower.EnableFollower();
    }
}
