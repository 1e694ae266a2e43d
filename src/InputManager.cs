using System;
using UnityEngine.InputSystem;

/// <summary>
/// Holds the game's one Controls instance, enabled from first use, and the state of a pending key
/// rebind.
/// </summary>
public static class InputManager
{
    public static Controls inputActions { get; } = CreateControls();

    public static event Action<InputAction, int> rebindStarted;
    public static event Action rebindComplete;

    /// <summary>
    /// The action waiting for a new key, or null when no rebind is pending.
    /// </summary>
    public static InputAction actionAwaitingRebind { get; private set; }

    private static Controls CreateControls()
    {
        var controls = new Controls();
        controls.Enable();
        return controls;
    }

    /// <summary>
    /// Drops any pending rebind. Safe with nothing pending; it raises no event, because
    /// RebindCanceller calls it from rebindComplete.
    /// </summary>
    public static void CancelRebind()
    {
        actionAwaitingRebind = null;
    }
}
