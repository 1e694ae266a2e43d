/*
 * Saves and restores a dragon tower's upgrade state, the purchase count of one repeatable upgrade,
 * its targeting mode and its damage totals through a DragonTowerStatus. GetStatus fills in the
 * same status object each time and returns it. SetStatus copies the targeting and damage values
 * back, restores upgrade progress, and then applies the repurchase count.
 */
using UnityEngine;

public class DragonStatusSaver : MonoBehaviour, ITowerStatusSaver
{
    public UpgradeHandler upgradeHandler;
    public TargetingHandler targetingHandler;
    public TowerDamageTracker damageTracker;
    private DragonTowerStatus dragonStatus = new DragonTowerStatus();

    public TowerStatus GetStatus()
    {
        dragonStatus.SetUpgradeState(upgradeHandler.tree);
        // Reads the count from the first upgrade of the first tier.
        dragonStatus.SetRepurchaseCount(upgradeHandler.tree.upgradeTiers[0].upgrades[0]);
        dragonStatus.SaveTargeting(targetingHandler);
        dragonStatus.SaveDamageTracker(damageTracker);
        return dragonStatus;
    }

    public void SetStatus(TowerStatus status)
    {
        // Any status that is not a DragonTowerStatus becomes null here.
        dragonStatus = status as DragonTowerStatus;
        SetTargeting();
        SetDamageTracker();
        upgradeHandler.tree.SetProgressState(dragonStatus.upgradeProgressState);
        // The repurchase count is applied after SetProgressState, once the tree's progress has
        // been restored.
        upgradeHandler.tree.HandleRepurchaseable(dragonStatus.repurchaseCount, 0, 0);
    }

    private void SetTargeting()
    {
        targetingHandler.modeIndex = dragonStatus.modeIndex;
        targetingHandler.moveTargetIndex = dragonStatus.moveTargetIndex;
        targetingHandler.movementTargetType = dragonStatus.movementTargetType;
    }

    private void SetDamageTracker()
    {
        damageTracker.totalDamage = dragonStatus.totalDamage; 
        damageTracker.damageLastWave = dragonStatus.damageLastWave;
    }
}
