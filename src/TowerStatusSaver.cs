/*
 * Captures and restores a tower that has no extra data: upgrade progress, targeting and damage
 * totals, all applied immediately.
 */
using UnityEngine;

public class TowerStatusSaver : MonoBehaviour, ITowerStatusSaver
{
    public UpgradeHandler upgradeHandler;
    public TargetingHandler targetingHandler;
    public TowerDamageTracker damageTracker;

    /// <summary>
    /// GetStatus reuses this object; after SetStatus it is the passed object itself, so later
    /// snapshots overwrite that object.
    /// </summary>
    private TowerStatus upgradeStatus = new TowerStatus();

    public TowerStatus GetStatus()
    {
        upgradeStatus.SetUpgradeState(upgradeHandler.tree);
        upgradeStatus.SaveTargeting(targetingHandler); 
        upgradeStatus.SaveDamageTracker(damageTracker);
        return upgradeStatus;
    }

    public void SetStatus(TowerStatus status)
    {
        upgradeStatus = status;
        // Unlike the laser and mushroom savers, upgrade progress is restored at once rather than
        // after a delay.
        upgradeHandler.tree.SetProgressState(upgradeStatus.upgradeProgressState);
        SetTargeting();
        SetDamageTracker();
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
