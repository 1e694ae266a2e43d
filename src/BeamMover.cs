/*
 * Drives the UI control that lets the player move a divine tower's beams. SetBeamHandler receives
 * the selected building. A non-divine building clears the stored references and hides the control,
 * and during a wave the disabled overlay shows instead. EnterBeamMovement opens beam picking at
 * index 0 and hooks OpenUpgrades to the input-state reset, which reopens the upgrade panel once
 * every beam is placed and then unhooks itself.
 */
using UnityEngine;

public class BeamMover : MonoBehaviour
{

    [SerializeField] GameObject waveDisabledObj;

    private HexTile tileToReturnTo;
    private BuildingTile selectedDivine;
    private DivineBeamHandler beamHandler;

    public void SetBeamHandler(BuildingTile b, HexTile tile)
    {

        if (b.spiritID != SpiritID.divine)
        {
            tileToReturnTo = null;
            selectedDivine = null;
            beamHandler = null;
            gameObject.SetActive(false);
            return;
        }

        if (WaveManager.I.waveHasStarted)
        {
            waveDisabledObj.SetActive(true);
            return;
        }
        waveDisabledObj.SetActive(false);

        selectedDivine = b;
        tileToReturnTo = tile;
        beamHandler = b.GetComponentInChildren<DivineBeamHandler>();
        gameObject.SetActive(true);
    }

    public void EnterBeamMovement()
    {
        // Nothing happens during a wave, without a handler, while the control is hidden or while
        // the game is paused.
        if (WaveManager.I.waveHasStarted || beamHandler == null || !gameObject.activeInHierarchy || Time.timeScale == 0) return;

        if (BeamTileManager.validTiles.Count == 0)
        {
            CanvasPanelManager.I.botCenPanel.FillPanelDesc("UI.TOOLTIPS.NOTENOUGHBEAMTILES", 4, true);
            return;
        }

        beamHandler.EnterBeamPickerAtIndex(0);
        InputStateManager.onStateReset += OpenUpgrades;
    }

    private void OpenUpgrades()
    {
        if (beamHandler == null)
        {
            InputStateManager.onStateReset -= OpenUpgrades;
            return;
        }

        // Resets that come while currentBeamIndex is still below beamCt keep the subscription, so
        // the panel opens only after the last beam has been placed.
        if (beamHandler.currentBeamIndex < beamHandler.beamCt) return;

        UpgradePanel.I.PopulatePanel(tileToReturnTo, selectedDivine);
        InputStateManager.onStateReset -= OpenUpgrades;
    }
}
