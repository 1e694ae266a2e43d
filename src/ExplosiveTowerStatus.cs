/*
 * Adds the meteor attack's target radius to the tower status for explosive towers.
 */
using UnityEngine;

public class ExplosiveTowerStatus : TowerStatus
{
    public int meteorRadius;

    public void SaveMeteorRadius(MeteorAttackHandler atkHandler)
    {
        meteorRadius = atkHandler.targetRadius;
    }
}
