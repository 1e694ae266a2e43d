/*
 * Abstract purchase requirement for an Upgrade; Upgrade.Purchase shows errorMessage when the
 * condition fails.
 */
using UnityEngine;

public abstract class UpgradeCondition : ScriptableObject
{
    public string errorMessage;

    public abstract bool ConditionFulfilled(UpgradeHandler upgradeHandler);
}
