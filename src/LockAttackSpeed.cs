/*
 * Tower modifier that locks the tower's attacks per second at a fixed value.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Lock Attack Speed")]
public class LockAttackSpeed : TowerModifier
{
    public float setLockedApsTo;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        AttackSpeedGroup aspd = mono.GetComponent<AttackSpeedGroup>();
        if (aspd == null)
        {
            Debug.LogError("Error: no attack speed group found");
            // Without an AttackSpeedGroup nothing is locked.
            return;
        }

        aspd.speedIsLocked = true;
        aspd.lockedValue = setLockedApsTo;
        // Recalculating after setting both fields makes the lock take effect immediately.
        aspd.RecalculateValue();
    }
}
