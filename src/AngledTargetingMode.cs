/*
 * Targeting mode for a fixed lane. While the linked AngledTargetHandler has an enemy in its lane,
 * it returns that lane's first enemy, tells the projectile handler to fire along the set angle and
 * turns the tower toward it. Otherwise it defers to the targeting handler's first mode.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Targeting/Mode/Angled")]
public class AngledTargetingMode : TargetingMode
{
    public PiercingProjectileHandler myProjHandler;

    public AngledTargetHandler angledTargetingHandler;

    public TargetingHandler targetingHandler;

    public TowerRotator towerRotator;

    public override string Label
    {
        get { return LocalizationManager.GetTranslation("TARGETINGMODE.ANGLED"); }
    }
    /// <summary>
    /// This list is reused across calls, so each result replaces the previous one.
    /// </summary>
    List<Enemy> eList = new List<Enemy>();
    public override List<Enemy> GetTargets(List<Enemy> enemiesInRange, int targetCount, MovementTargeting movementTargetType)
    {
        if (angledTargetingHandler.enemiesInCollider.Count > 0)
        {
            eList.Clear();
            eList.Add(angledTargetingHandler.enemiesInCollider[0]);
            myProjHandler.willTargetAngle = true;
            towerRotator.SetCustomRotation(angledTargetingHandler.angle);
            return eList;
        }

        return targetingHandler.modes[0].GetTargets(enemiesInRange, targetCount, movementTargetType);
    }
}
