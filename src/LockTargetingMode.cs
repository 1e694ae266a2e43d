/*
 * Replaces the tower's targeting modes with a single copy of modeToLock. It also sets targeting to
 * any movement type and marks the mode as locked.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Targeting/Lock To Mode")]
public class LockTargetingMode : TowerModifier
{
    public TargetingMode modeToLock;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        TargetingHandler handler = mono.GetComponent<TargetingHandler>();
        // Index 0 is the only valid entry once the list holds a single mode.
        handler.modeIndex = 0;
        handler.movementTargetType = MovementTargeting.Any;
        handler.modes.Clear();
        handler.modes.Add(Instantiate(modeToLock));
        handler.modeIsLocked = true;
    }
}
