/*
 * Lets the player move a spirit's clones between waves. SetCloneHandler hides or arms the object
 * for a selected spirit, and EnterCloneMovementMovement starts placement. OpenUpgrades then waits
 * on input-state resets until the last clone is placed, and reopens that spirit's upgrades.
 */
using UnityEngine;
using DG.Tweening;

public class CloneMover : MonoBehaviour
{
    [SerializeField]
    private GameObject waveDisabledObj;

    private HexTile tileToReturnTo;
    private BuildingTile selectedSpirit;
    private SpiritCloneHandler cloneHandler;

    public void SetCloneHandler(BuildingTile b, HexTile tile)
    {
        cloneHandler = b.GetComponentInChildren<SpiritCloneHandler>();
        // With no handler or no clones, the object hides and forgets the selection.
        if (cloneHandler == null || cloneHandler.clones.Count < 1)
        {
            tileToReturnTo = null;
            selectedSpirit = null;
            gameObject.SetActive(false);
        }
        else
        {
            // During a wave only the disabled notice is shown, and the selection and active state
            // are left as they are.
            if (WaveManager.I.waveHasStarted)
            {
                waveDisabledObj.SetActive(true);
            }
            else
            {
                waveDisabledObj.SetActive(false);
                selectedSpirit = b;
                tileToReturnTo = tile;
                gameObject.SetActive(true);
            }

        }
    }

    public void EnterCloneMovementMovement()
    {
        

        if (WaveManager.I.waveHasStarted || cloneHandler == null || !gameObject.activeInHierarchy || Time.timeScale == 0)
            return;

        // Aborts with a tooltip when no tile within placementRange of the main tile can take a
        // clone.
        if (InputStateManager.cloneCreationState.GetValidTiles(cloneHandler.mainTile, cloneHandler.placementRange) < 1)
        {
            CanvasPanelManager.I.botCenAbvUpgPanel.FillPanelDesc("UI.TOOLTIPS.NOVALIDCLONETILES", 5, true);
            return;
        }

        cloneHandler.EnterCloneMoverAtIndex(0);
        InputStateManager.onStateReset += OpenUpgrades;

    }

    void OpenUpgrades()
    {
        if(cloneHandler == null)
        {
            InputStateManager.onStateReset -= OpenUpgrades;
            return;
        }

        // Keeps waiting while clones remain: with cloneCt 2, a reset at index 1 returns and a
        // reset at index 2 reopens the panel.
        if (cloneHandler.currentCloneIndex < cloneHandler.cloneCt)
        {
            return;
        }

        UpgradePanel.I.PopulatePanel(tileToReturnTo, selectedSpirit);
        InputStateManager.onStateReset -= OpenUpgrades;
    }
}
