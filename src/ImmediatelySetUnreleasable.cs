/*
 * Upgrade asset that makes the owning building unsellable at once through the BuildingTile found
 * among its parents.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Set Unsellable")]

public class ImmediatelySetUnreleasable : TowerModifier
{
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        mono.GetComponentInParent<BuildingTile>().SetUnsellableImmediate();
    }
}
