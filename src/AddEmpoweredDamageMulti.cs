/*
 * A tower upgrade that adds moreEmpoweredMulti to the cyclone spin handler's empowered multiplier.
 * Each application adds again, and a tower without that handler only logs an error.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Cyclone/Add Empowered Damage Multi")]
public class AddEmpoweredDamageMulti : TowerModifier
{
    public float moreEmpoweredMulti;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        CycloneSpinHandler spinHandler = mono.GetComponent<CycloneSpinHandler>();

        if (spinHandler == null)
        {
            Debug.LogError("Error: No Cyclone Spin Hanlder found on this tower!");
            return;
        }

        spinHandler.empoweredMultiplier += moreEmpoweredMulti;
    }
}
