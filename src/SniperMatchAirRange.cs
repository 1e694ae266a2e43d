/*
 * Tower modifier listed under Sniper; applying it runs an empty HandleTowerMod.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Sniper/Match Air Range")]
public class SniperMatchAirRange : TowerModifier
{
    public override void HandleTowerMod(MonoBehaviour mono)
    {

    }
}
