/*
 * A UI button that lets the player re-aim a selected spirit that has an AngledTargetHandler.
 * SetTargetingHandler decides whether the button shows, and EnterTargetingState switches input
 * into sniper targeting. A one-shot listener on InputStateManager.onStateReset then reopens the
 * upgrade panel for the same tile and spirit.
 */
using UnityEngine;

public class SniperTargetingButton : MonoBehaviour
{
    [SerializeField] GameObject waveDisabledObj;
    HexTile tileToReturnTo;
    BuildingTile selectedSpirit;

    AngledTargetHandler targetingHandler;

    public void SetTargetingHandler(BuildingTile b, HexTile tile)
    {
        this.targetingHandler = b.GetComponentInChildren<AngledTargetHandler>();

        // A spirit without an AngledTargetHandler gets no button, and the stored tile and spirit
        // are cleared.
        if(targetingHandler == null)
        {
            tileToReturnTo = null;
            selectedSpirit = null;
            this.gameObject.SetActive(false);
            return;
        }

        // During a wave the disabled overlay is shown and the stored tile and spirit stay as they
        // were, even though targetingHandler already points at the new spirit.
        if (WaveManager.I.waveHasStarted)
        {
            waveDisabledObj.SetActive(true);
            return;
        }

        waveDisabledObj.SetActive(false);
        selectedSpirit = b;
        tileToReturnTo = tile;
        gameObject.SetActive(true);
    }

    public void EnterTargetingState()
    {
        // Refuses during a wave, without a handler, while the button is hidden, or while time is
        // paused at scale 0.
        if (WaveManager.I.waveHasStarted || targetingHandler == null || !gameObject.activeInHierarchy || Time.timeScale == 0)
        {
            return;
        }

        InputStateManager.EnterSniperTargetingState(targetingHandler);
        InputStateManager.onStateReset += OpenUpgrades;
    }

    void OpenUpgrades()
    {
        // The handler unsubscribes itself on both paths, so it runs once per EnterTargetingState.
        if(targetingHandler == null)
        {
            InputStateManager.onStateReset -= OpenUpgrades;
            return;
        }

        UpgradePanel.I.PopulatePanel(tileToReturnTo, selectedSpirit);
        InputStateManager.onStateReset -= OpenUpgrades;
    }

}
