/*
 * Switches the MEGA trap damager under this tower to useArcherRange, so both its target list and
 * its release radius come from archerRangeHandler.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Mushroom/MEGA trap uses archer range")]
public class MegaUsesArcherRange : TowerModifier 
{
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        MegaTrapDamager damager = mono.GetComponentInChildren<MegaTrapDamager>();

        if (damager == null)
        {
            Debug.LogError("Error: Mega trap damager not found");
            return;
        }

        damager.useArcherRange = true;
    }
}
