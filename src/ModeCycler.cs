/*
 * Drives the targeting-mode and movement-targeting labels for the bound TargetingHandler.
 * SetHandler binds a handler and refreshes both labels, while each Cycle method forwards a step to
 * the handler and refreshes only the label it changed. Both cycle calls do nothing while the game
 * is paused (timeScale 0) or no handler is bound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using TMPro;
using I2.Loc;

public class ModeCycler : MonoBehaviour
{
    public TargetingHandler targetingHandler;
    public TextMeshProUGUI modeTmp;
    public GameObject moveTypeGo;
    public TextMeshProUGUI moveTypeTmp;


    public void SetHandler(TargetingHandler handler)
    {
        targetingHandler = handler;
        SetModeText();
        SetMoveTypeText();
    }

    public void CycleMode(int i)
    {
        if (targetingHandler == null || Time.timeScale == 0)
            return;

        targetingHandler.CycleMode(i);

        SetModeText();
    }

    public void CycleMovementTargeting(int i)
    {
        // Movement targeting only cycles when this handler belongs to the building currently
        // selected in UpgradePanel.
        if (
            targetingHandler == null
            || targetingHandler != UpgradePanel.I.selectedBuilding.upgradeHandler.targetingHandler
            || Time.timeScale == 0
        )
            return;

        targetingHandler.CycleMovementTargeting(i);

        SetMoveTypeText();
    }

    private void SetModeText()
    {
        string mode = "";
        if (targetingHandler != null)
            mode = targetingHandler.modes[targetingHandler.modeIndex].Label;
        // With no handler bound, the label is cleared to an empty string.
        modeTmp.text = mode.ToUpper();
    }

    private void SetMoveTypeText()
    {
        string mode = "";
        if (targetingHandler != null)
        {
            mode = LocalizationManager.GetTranslation("TARGETINGMODE." + targetingHandler.movementTargetType.ToString().ToUpper());
        }
        moveTypeTmp.text = mode.ToUpper(); 

        if (targetingHandler == null)
            return;

        bool active = targetingHandler.canTargetFliers;
        // && binds tighter than ||, so a locked mode always hides the movement row; otherwise a
        // flier-only handler hides it unless WillAlwaysShowGrounTargeting returns true.
        if (targetingHandler.onlyTargetsFliers && !targetingHandler.WillAlwaysShowGrounTargeting() || targetingHandler.modeIsLocked)
            active = false;

        moveTypeGo.SetActive(active);
    }
}
