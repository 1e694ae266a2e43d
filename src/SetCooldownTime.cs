/*
 * Tower modifier that overwrites the ramping attack handler's cooldown duration.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Ramping Speed/Set Cooldown Time")]
public class SetCooldownTime : TowerModifier
{
    public float newCooldownDuration;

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
        ramping.cooldownDuration = newCooldownDuration;
    }
}
