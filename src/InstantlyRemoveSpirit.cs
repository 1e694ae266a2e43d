/*
 * Removes its own spirit by handing the HexTile among its parents to the tower seller.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Other/Instantly Remove Spirit")]
public class InstantlyRemoveSpirit : TowerModifier
{
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        var tile = mono.GetComponentInParent<HexTile>();
        TowerSeller.I.RemoveTower(tile);
    }
}
