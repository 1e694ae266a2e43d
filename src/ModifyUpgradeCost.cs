/*
 * Removable upgrade that scales the upgrade cost multiplier by multiplyCostBy and divides it back
 * out on removal.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Modify Upgrade Cost")]
public class ModifyUpgradeCost : TowerModifier, IRemoveableTowerMod
{
    public float multiplyCostBy = 1;
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        mono.GetComponent<UpgradeHandler>().upgradeCostMulti *= multiplyCostBy;
    }

    /// <summary>
    /// With 0.8, applying it twice gives 0.64, and removing it once returns 0.8.
    /// </summary>
    public void RemoveModifier(MonoBehaviour mono)
    {
        mono.GetComponent<UpgradeHandler>().upgradeCostMulti /= multiplyCostBy;
    }
}
