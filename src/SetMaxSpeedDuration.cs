/*
 * Tower modifier that overwrites how long the ramping attack handler stays at max speed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Ramping Speed/Set Max Speed Duration")]
public class SetMaxSpeedDuration : TowerModifier
{
    public float newMaxSpeedDuration;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        RampingAttackHandler ramping = mono.GetComponent<RampingAttackHandler>();
        if (ramping == null)
        {
            Debug.LogError("Error: RampingAttackHandler not found!");
            // A tower without a RampingAttackHandler is left unchanged after the logged error.
            return;
        }

        // This assignment replaces the previous duration rather than adding to it.
        ramping.maxSpeedDuration = newMaxSpeedDuration;
    }
}
