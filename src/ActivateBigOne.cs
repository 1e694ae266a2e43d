/*
 * Tower upgrade that turns on the big-one flag of the tower's MeteorAttackHandler when applied. If
 * the tower has no such handler, it logs an error and changes nothing.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Explosive/Activate The Big One")]
public class ActivateBigOne : TowerModifier
{
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        MeteorAttackHandler atkHandler = mono.GetComponent<MeteorAttackHandler>();

        if (atkHandler == null)
        {
            Debug.LogError("Error: No meteor atk handler found");
            return;
        }

        atkHandler.createBigOne = true;
    }
}
