/*
 * Input state that only raises onEnterAbilityState and onExitAbilityState as it is entered and
 * left. Its click and hover actions do nothing.
 */
using UnityEngine;

public class CastAbilityState : IInputState
{
    public void ClickAction(HexTile	 tile)
    {
        //do nothing
    }

    public event System.Action onEnterAbilityState;
    public void EnterState()
    {
        onEnterAbilityState?.Invoke();
    }

    public event System.Action onExitAbilityState;
    public void ExitState()
    {
        onExitAbilityState?.Invoke();
    }

    public void HoverEnterAction(HexTile tile)
    {
        //do nothing
    }

    public void HoverExitAction(HexTile tile)
    {
        //do nothing
    }
}
