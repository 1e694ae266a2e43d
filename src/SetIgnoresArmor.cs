/*
 * Tower modifier that sets whether the tower's on-hit damage ignores armor.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Set Ignores Armor")]
public class SetIgnoresArmor : TowerModifier
{
    public bool setIgnoresArmorTo;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        // A false value can switch the flag back off.
        mono.GetComponent<OnHitHandler>().ignoresArmor = setIgnoresArmorTo;
    }
}
