/*
 * Static switchboard holding one shared instance of each input state and the state that currently
 * receives input. SwitchStateTo exits the old state before entering the new one. The Enter helpers
 * store the handler a state needs before switching, because those states read it in EnterState.
 * ResetState returns to selectingState unless resettable is false, and HardResetState clears that
 * lock first.
 */
using System;

public class InputStateManager
{
    public static IInputState currentState;

    public static SelectingState selectingState = new SelectingState();
    public static BuildingState buildingState = new BuildingState();
    public static BlessingState blessingState = new BlessingState();
    public static UnblessState unblessState = new UnblessState();
    public static TerrainBuildingState terrainBuildingState = new TerrainBuildingState();

    public static DivineBeamState divineBeamState = new DivineBeamState();
    public static MushroomTrapState mushroomTrapState = new MushroomTrapState();
    public static HellementCreationState hellementCreationState = new HellementCreationState();
    public static CloneCreationState cloneCreationState = new CloneCreationState();
    public static SniperTargetingState sniperTargetingState = new SniperTargetingState();

    public static HextileSavingState hextileSavingState = new HextileSavingState();

    /// <summary>
    /// When false, ResetState does nothing, including the resets that states request after their
    /// last placement.
    /// </summary>
    public static bool resettable = true;

    public static event Action onStateReset;
    
    // called by universal reset actions
    public static void ResetState()
    {
        if(!resettable)
        {
            return;
        }

        SwitchStateTo(selectingState);
        onStateReset?.Invoke();
    }

    // only call when absolutely needed, may break unexpected things otherwise
    public static void HardResetState()
    {
        resettable = true;
        SwitchStateTo(selectingState);
        onStateReset?.Invoke();
    }

    public static void SwitchStateTo(IInputState newState)
    {
        // Switching to the current state is ignored. An Enter helper called while already in that
        // state still overwrites the handler field, without EnterState running again.
        if(currentState == newState)
        {
            return;
        }

        // The null check covers the first switch, when no state has been entered yet.
        currentState?.ExitState();
        currentState = newState;
        currentState.EnterState();
    }

    public static void EnterDivineBeamState(DivineBeamHandler beamHandler)
    {
        // This fires before the handler field is set and before the old state exits.
        onStateReset?.Invoke();
        divineBeamState.beamHandler = beamHandler;
        
        SwitchStateTo(divineBeamState);
    }

    public static void EnterMushroomTilePicker(MushroomTrapHandler trapHandler)
    {
        onStateReset?.Invoke();
        mushroomTrapState.trapHandler = trapHandler;
        
        SwitchStateTo(mushroomTrapState);
    }

    public static void EnterSniperTargetingState(AngledTargetHandler angleHandler)
    {
        onStateReset?.Invoke();
        sniperTargetingState.angleHandler = angleHandler;

        SwitchStateTo(sniperTargetingState);
    }

    public static void EnterHellementCreation(HellementSelectionType helleSelectionType, HellementSelectionType tileSelectionType,
        int tileSelectionCount, int tileTotalCount, ElementType selectedHellementType)
    {
        // Unlike the other Enter helpers, the settings go into the HellementCreationHandler
        // singleton, and onStateReset is not fired.
        HellementCreationHandler.I.eleSelectType = helleSelectionType;
        HellementCreationHandler.I.tileSelectType = tileSelectionType;
        HellementCreationHandler.I.tileSelectionCount = tileSelectionCount;
        HellementCreationHandler.I.tileTotalCount = tileTotalCount;
        HellementCreationHandler.I.selectedElementType = selectedHellementType;

        SwitchStateTo(hellementCreationState);
    }

    public static void EnterCloningState(SpiritCloneHandler cloneHandler)
    {
        onStateReset?.Invoke();
        cloneCreationState.cloneHandler = cloneHandler;

        SwitchStateTo(cloneCreationState);
    }

    // only switch if we're exiting from THIS specific state
    public static void ResetFrom(IInputState state)
    {
        // A state can only reset input while it is still current, so a late call from an old state
        // cannot undo a newer one.
        if(currentState != state)
        {
            return;
        }

        ResetState();
    }
}
