/*
 * Tower modifier that replaces the ramping attack handler's ramp time and refreshes its derived
 * speed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Ramping Speed/Set Ramp Time")]
public class SetRampTime : TowerModifier
{
    public float newRampTime;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        RampingAttackHandler ramping = mono.GetComponent<RampingAttackHandler>();
        if (ramping == null)
        {
            Debug.LogError("Error: Ramping Attack Handler not found!");
            // A tower without a RampingAttackHandler is left unchanged after the logged error.
            return;
        }

        ramping.rampTime = newRampTime;
        // SetRampSpeed must follow the assignment so the ramp speed is derived from the new time.
        ramping.SetRampSpeed();
    }
}
