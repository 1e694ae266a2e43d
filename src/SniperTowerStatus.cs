/*
 * Adds the aim angle of an angled target handler to the base tower snapshot.
 */
using UnityEngine;

public class SniperTowerStatus : TowerStatus
{
    public int targetAngle;

    public void SaveTargetAngle(AngledTargetHandler tarHan)
    {
        targetAngle = tarHan.angle;
    }
}
