/*
 * Captures and restores a sniper tower's upgrades, targeting, damage totals and aim angle, all
 * applied at once with no delay. GetStatus refreshes and returns one reused SniperTowerStatus.
 */
using UnityEngine;

public class SniperStatusSaver : MonoBehaviour, ITowerStatusSaver
{
    public UpgradeHandler upgradeHandler;
    public TargetingHandler targetingHandler;
    public TowerDamageTracker damageTracker;
    public AngledTargetHandler angledTargetHandler;

    private SniperTowerStatus upgradeStatus = new SniperTowerStatus();

    public TowerStatus GetStatus()
    {
        upgradeStatus.SetUpgradeState(upgradeHandler.tree);
        upgradeStatus.SaveTargeting(targetingHandler);
        upgradeStatus.SaveDamageTracker(damageTracker);
        upgradeStatus.SaveTargetAngle(angledTargetHandler);
        return upgradeStatus;
    }

    public void SetStatus(TowerStatus status)
    {
        // A SniperTowerStatus replaces the held status and also restores upgrades and the aim
        // angle. Any other status restores only targeting and damage and leaves the held status as
        // it was.
        if (status is SniperTowerStatus)
        {
            upgradeStatus = status as SniperTowerStatus;
            upgradeHandler.tree.SetProgressState(upgradeStatus.upgradeProgressState);
            angledTargetHandler.SetAngle(upgradeStatus.targetAngle);
            SetTargeting();
            SetDamageTracker();
            return;
        }

        // These values are read straight from the given status, because the held SniperTowerStatus
        // is not replaced on this path.
        targetingHandler.modeIndex = status.modeIndex;
        targetingHandler.moveTargetIndex = status.moveTargetIndex;
        targetingHandler.movementTargetType = status.movementTargetType;

        damageTracker.totalDamage = status.totalDamage;
        damageTracker.damageLastWave = status.damageLastWave;
    }

    void SetTargeting()
    {
        targetingHandler.modeIndex = upgradeStatus.modeIndex;
        targetingHandler.moveTargetIndex = upgradeStatus.moveTargetIndex;
        targetingHandler.movementTargetType = upgradeStatus.movementTargetType;
    }
    void SetDamageTracker()
    {
        damageTracker.totalDamage = upgradeStatus.totalDamage;
        damageTracker.damageLastWave = upgradeStatus.damageLastWave;
    }
}
