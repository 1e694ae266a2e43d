/*
 * Upgrade asset that replaces the spirit's upgrade resource type with newResourceType, and has no
 * removal path.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Set New Resource Type")]
public class SetNewResourceType : TowerModifier
{
    public Resource newResourceType;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        mono.GetComponent<UpgradeHandler>().resourceType = newResourceType;
    }
}
