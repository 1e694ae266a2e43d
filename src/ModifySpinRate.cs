/*
 * Multiplies CycloneAttackHandler.spinRate by multiplySpinRateBy, so 0.5 with a factor of 0.8
 * becomes 0.4. Each application compounds on the current value, and mini cyclones use this value
 * as their delay between spins.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Cyclone/Modify Spin Rate")]
public class ModifySpinRate : TowerModifier
{
    public float multiplySpinRateBy;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        var cycloneAttackHandler = mono.GetComponent<CycloneAttackHandler>();
        if (cycloneAttackHandler == null)
        {
            Debug.LogError("Error: No Cyclone Spin Hanlder found on this tower!");
            return;
        }
        cycloneAttackHandler.spinRate *= multiplySpinRateBy;
    }
}
