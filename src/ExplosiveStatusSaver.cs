/*
 * Saves and restores an explosive tower's upgrades, targeting, damage totals and meteor target
 * radius. SetStatus also accepts a plain TowerStatus. In that case it restores only targeting and
 * damage, and leaves the upgrade tree and the radius as they are. For an ExplosiveTowerStatus,
 * upgrade progress and radius are applied at the end of the frame by a coroutine, after the
 * targeting and damage values set in the same call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosiveStatusSaver : MonoBehaviour, ITowerStatusSaver
{
    public UpgradeHandler upgradeHandler;
    public TargetingHandler targetingHandler;
    public TowerDamageTracker damageTracker;
    public MeteorAttackHandler meteorHandler;
    /// <summary>
    /// Refilled and returned by every GetStatus call, so callers share this one instance.
    /// </summary>
    private ExplosiveTowerStatus upgradeStatus = new ExplosiveTowerStatus();

    public TowerStatus GetStatus()
    {
        upgradeStatus.SetUpgradeState(upgradeHandler.tree);
        upgradeStatus.SaveTargeting(targetingHandler);
        upgradeStatus.SaveDamageTracker(damageTracker);
        upgradeStatus.SaveMeteorRadius(meteorHandler);
        return upgradeStatus;
    }

    public void SetStatus(TowerStatus status)
    {
        if(status is ExplosiveTowerStatus)
        {
            upgradeStatus = status as ExplosiveTowerStatus;
            // Starting the coroutine first doesn't change the order. The first wait yields at
            // once, so SetTargeting and SetDamageTracker run before the deferred body.
            StartCoroutine(DelayedRadiusSet());
            SetTargeting();
            SetDamageTracker();
        }
        else
        {
            targetingHandler.modeIndex = status.modeIndex;
            targetingHandler.moveTargetIndex = status.moveTargetIndex;
            targetingHandler.movementTargetType = status.movementTargetType;

            damageTracker.totalDamage = status.totalDamage;
            damageTracker.damageLastWave = status.damageLastWave;
        }
    }

    private IEnumerator DelayedRadiusSet()
    {
        yield return new WaitForEndOfFrame();
        upgradeHandler.tree.SetProgressState(upgradeStatus.upgradeProgressState);

        // The radius is applied only if the restored upgrade state has put the handler in meteor
        // mode, which is why this check comes after SetProgressState.
        if(!meteorHandler.isMeteorMode)
        {
            yield break;
        }
        // The second argument passes false along with the saved radius.
        meteorHandler.SetTargetRadius(upgradeStatus.meteorRadius, false);
    }

    private void SetTargeting()
    {
        targetingHandler.modeIndex = upgradeStatus.modeIndex;
        targetingHandler.moveTargetIndex = upgradeStatus.moveTargetIndex;
        targetingHandler.movementTargetType = upgradeStatus.movementTargetType;
    }

    private void SetDamageTracker()
    {
        damageTracker.totalDamage = upgradeStatus.totalDamage;
        damageTracker.damageLastWave = upgradeStatus.damageLastWave;
    }
}
