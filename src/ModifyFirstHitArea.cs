/*
 * Tower modifier that sets the projectile handler's first-hit area bonus.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Modify First Hit AoE")]
public class ModifyFirstHitArea : TowerModifier
{
    public float modifyBy;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        // This assigns rather than adds, so applying it twice does not stack.
        mono.GetComponent<ProjectileHandler>().firstHitAreaBonus = modifyBy;
    }
}
