/// <summary>
/// Input state for aiming a sniper's angle; angleHandler must be set beforehand. EnterState starts
/// SniperTargetSetter at the handler's position and range and shows it. Any click passes the
/// handler to HandleAngleSet and requests a reset, and ExitState hides the setter and clears the
/// handler. Hovering does nothing.
/// </summary>
public class SniperTargetingState : IInputState
{
    public AngledTargetHandler angleHandler;

    public void ClickAction(HexTile tile)
    {
        SniperTargetSetter.I.HandleAngleSet(angleHandler);
        InputStateManager.ResetState();
    }

    public void EnterState()
    {
        CanvasPanelManager.I.botCenPanel.FillPanelDesc("UI.TOOLTIPS.SNIPERANGLETARGETING");
        CanvasPanelManager.I.spiritPanel.AnimateOut();
        SniperTargetSetter.I.InitializeTargetSetter(angleHandler.transform.position, angleHandler.rangeGroup.finalValue);
        SniperTargetSetter.I.gameObject.SetActive(true);
    }

    public void ExitState()
    {
        angleHandler = null;
        CanvasPanelManager.I.botCenPanel.DeactivatePanel();
        CanvasPanelManager.I.spiritPanel.AnimateIn();
        SniperTargetSetter.I.gameObject.SetActive(false);
    }

    public void HoverEnterAction(HexTile tile)
    {
        
    }

    public void HoverExitAction(HexTile tile)
    {
        
    }
}
