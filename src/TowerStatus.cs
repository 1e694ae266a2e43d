/*
 * A serializable tower snapshot used by every status saver: upgrade progress as a list of ints
 * from the tree, the targeting mode and movement target, and damage totals kept as long.
 * Subclasses add tower-specific fields.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TowerStatus
{
    public List<int> upgradeProgressState;

    public int modeIndex;
    public int moveTargetIndex;
    public MovementTargeting movementTargetType;

    public long totalDamage;
    public long damageLastWave;


    public void SetUpgradeState(UpgradeTree tree)
    {
        upgradeProgressState = tree.GetProgressState();
    }

    public void SaveTargeting(TargetingHandler tar)
    {
        modeIndex = tar.modeIndex;
        moveTargetIndex = tar.moveTargetIndex;
        movementTargetType = tar.movementTargetType;
    }

    public void SaveDamageTracker(TowerDamageTracker damageTracker)
    {
        totalDamage = damageTracker.totalDamage;
        damageLastWave = damageTracker.damageLastWave;
    }
}
