/*
 * Tower modifier asset that carries a new set of shock stats.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Add New Shock Stats")]
public class ShockModifier : TowerModifier
{
    public ShockStats newShockStats;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
    }
}
