/*
 * Sets the tower's ammo cap to newMaxAmmo, refills ammo to that cap and restarts attacking. Towers
 * without an AmmoAttackHandler are left untouched.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Set Max Ammo")]
public class AmmoModifier : TowerModifier
{
    public int newMaxAmmo;
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        AmmoAttackHandler ammo = mono.GetComponent<AmmoAttackHandler>();
        if (ammo == null)
        {
            return;
        }
        ammo.maxAmmo = newMaxAmmo;
        ammo.currentAmmo = newMaxAmmo;
        ammo.StartAttacking();
    }
}
