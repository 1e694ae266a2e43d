/*
 * Upgrade condition that allows purchase only before the current wave has started.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Upgrade Condition", menuName = "Upgrade Conditions/Wave Not Started")]
public class WaveNotStartedCondition : UpgradeCondition
{
    public override bool ConditionFulfilled(UpgradeHandler upgradeHandler)
    {
        return !WaveManager.I.waveHasStarted;
    }
}
