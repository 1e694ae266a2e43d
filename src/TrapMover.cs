/*
 * UI control that lets the player move a selected STARC spirit's traps outside waves and then
 * reopen that spirit's upgrade panel. SetTrapHandler stores the selection, EnterTrapMover starts
 * trap picking, and OpenUpgrades waits on input-state resets until currentTrapIndex reaches
 * trapCount.
 */
using UnityEngine;

public class TrapMover : MonoBehaviour
{
   [SerializeField] GameObject waveDisabledObj;

    HexTile tileToReturnTo;
    BuildingTile selectedSpirit;
    MushroomTrapHandler trapHandler;

    public void SetTrapHandler(BuildingTile b, HexTile tile)
    {
        // Any other spirit hides this control and clears the tile and handler.
        if(b.spiritID != (int)Spirit.STARC)
        {
            tileToReturnTo = null;
            trapHandler = null;
            gameObject.SetActive(false);
            return;
        }
        if (WaveManager.I.waveHasStarted)
        {
            // During a wave, the disabled notice is shown, and the earlier selection and active
            // state are left as they were.
            waveDisabledObj.SetActive(true);
            return;
        }
        waveDisabledObj.SetActive(false);

        tileToReturnTo = tile;
        selectedSpirit = b;
        trapHandler = b.GetComponentInChildren<MushroomTrapHandler>();
        gameObject.SetActive(true);
    }
    public void EnterTrapMover()
    {
        if (WaveManager.I.waveHasStarted || trapHandler == null || !gameObject.activeInHierarchy || Time.timeScale == 0)
            return;
        // When no free tile is left in trap range, a tooltip is shown instead of entering the
        // picker.
        if (MushroomTrapState.GetAvailableTileCount(tileToReturnTo, trapHandler.trapRange) == 0)
        {
            CanvasPanelManager.I.botCenPanel.FillPanelDesc("UI.TOOLTIPS.OUTOFTRAPTILES",5,true);
            return;            
        }
        trapHandler.EnterTrapPickerAtIndex(0);
        InputStateManager.onStateReset += OpenUpgrades;
    }
    void OpenUpgrades()
    {
        if (trapHandler == null)
        {
            InputStateManager.onStateReset -= OpenUpgrades;
            return;
        }
        // While currentTrapIndex is below trapCount, the method returns and stays subscribed, so
        // it runs again on the next reset.
        if (trapHandler.currentTrapIndex < trapHandler.trapCount)
            return;
        UpgradePanel.I.PopulatePanel(tileToReturnTo, selectedSpirit);
        InputStateManager.onStateReset -= OpenUpgrades;
    }
}
