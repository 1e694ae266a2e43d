/*
 * Input state for positioning a divine beam handler's beams on tiles that BeamTileManager accepts.
 * beamHandler must be assigned before entry, which EnterDivineBeamState does. EnterState shows the
 * ghost follower and highlights BeamTileManager.tiles, and each valid click moves a beam until
 * currentBeamIndex reaches beamCt. On exit, a handler that still has fewer beams than beamCt gets
 * one placed automatically, then the visuals and occupied-tile marks are cleared.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class DivineBeamState : IInputState
{
    public DivineBeamHandler beamHandler;

    public void EnterState()
    {
        CanvasPanelManager.I.botCenPanel.FillPanelDesc("UI.TOOLTIPS.BEAMPLACEMENTRANGE");
        CanvasPanelManager.I.spiritPanel.AnimateOut();
        TilePainter.I.divineBeamGhost.EnableFollower();

        // With fewer beams than beamCt, null is passed; otherwise the beam at currentBeamIndex is
        // passed, but only when that index is below beams.Count.
        if (beamHandler.beams.Count < beamHandler.beamCt)
        {
            BeamTileManager.SetOccupiedTiles(null);
        }
        else if (beamHandler.beams.Count > beamHandler.currentBeamIndex)
        {
            BeamTileManager.SetOccupiedTiles(beamHandler.beams[beamHandler.currentBeamIndex]);
        }

        HighlightDivineTiles();
    }

    public void ClickAction(HexTile tile)
    {
        if (tile.isInactive || !BeamTileManager.IsTileValid(tile))
        {
            return;
        }

        beamHandler.PickBeamLocation(tile);
        MasterAudio.PlaySoundAndForget("Divine Beam Move");

        if (beamHandler.currentBeamIndex == beamHandler.beamCt)
        {
            InputStateManager.ResetState();
        }
    }

    public void ExitState()
    {
        // This runs before beamHandler is nulled because it reads the handler.
        CheckForMissingBeams();
        beamHandler = null;
        TileHighlighter.I.ClearAll();
        CanvasPanelManager.I.botCenPanel.DeactivatePanel();
        CanvasPanelManager.I.spiritPanel.AnimateIn();
        TilePainter.I.divineBeamGhost.DisableFollower();
        BeamTileManager.SetOccupiedTiles(null);
        TilePainter.I.uiArrowController.DisableController();
        TileHighlighter.I.ClearAllSpecialsOf(TileSpecialType.RANGETILE);
    }

    public void HoverEnterAction(HexTile tile)
    {
        if (tile.isInactive || !BeamTileManager.IsTileValid(tile))
        {
            TilePainter.I.divineBeamGhost.SetPositionInvalid(tile.transform.position);
            TilePainter.I.uiArrowController.SetMode(false);
            return;
        }

        TilePainter.I.divineBeamGhost.SetPosition(tile.transform.position);
        TilePainter.I.uiArrowController.SetMode(true);
    }

    public void HoverExitAction(HexTile tile)
    {
        TilePainter.I.divineBeamGhost.SetInvalid();
    }

    public void HighlightDivineTiles()
    {
        TileHighlighter.I.Highlight(BeamTileManager.tiles);
    }

    private void CheckForMissingBeams()
    {
        // if there are no divine beam handlers left
        if (beamHandler == null)
        {
            return;
        }

        // beam ct is equal, all beams are placed and we can exit
        if (beamHandler.beams.Count == beamHandler.beamCt)
        {
            return;
        }

        // loop through range distances to check all beam tiles regardless of design
        for (int i = 3; i < 20; i++)
        {
            var surroundingTiles = HexGrid.inst.TilesInRange(beamHandler.tile, i);

            for (var j = 0; j < surroundingTiles.Count; j++)
            {
                if (!BeamTileManager.IsTileValid(surroundingTiles[j]))
                {
                    continue;
                }

                beamHandler.PickBeamLocation(surroundingTiles[j]);
                return;
            }
        }
    }
}
