/*
 * Switches the tower's MeteorAttackHandler into meteor mode. If the tower has no such handler, it
 * logs an error and does nothing.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Explosive/Set To Meteor Mode")]
public class SetToMeteorMode : TowerModifier
{
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        MeteorAttackHandler atkHandler = mono.GetComponent<MeteorAttackHandler>();

        if(atkHandler == null)
        {
            Debug.LogError("Error: No Meteor handler found");
            return;
        }

        atkHandler.EnableMeteorMode();

    }
}
