/*
 * Captures and restores a laser tower's upgrades, clone positions, repurchase count, targeting,
 * damage totals and absorbed-blessing counts. GetStatus refreshes one reused LaserTowerStatus from
 * the live handlers and returns that same object, and SaveAbsorbedBlessings writes into it between
 * snapshots. SetStatus adopts the given status and applies targeting, damage and absorption
 * bonuses at once. A coroutine then waits 0.03 s before it rebuilds the clones and upgrade
 * progress. The clone handler's isBeingLoaded flag stays true from SetStatus until that coroutine
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserStatusSaver : MonoBehaviour, ITowerStatusSaver
{
    public UpgradeHandler upgradeHandler;
    public SpiritCloneHandler cloneHandler;
    public TargetingHandler targetingHandler;
    public TowerDamageTracker damageTracker;

    /// <summary>
    /// This instance is reused, so every GetStatus returns the same object until SetStatus replaces
    /// it.
    /// </summary>
    LaserTowerStatus laserStatus = new LaserTowerStatus();

    public TowerStatus GetStatus()
    {
        laserStatus.SetUpgradeState(upgradeHandler.tree);
        laserStatus.SetCloneIndex(cloneHandler);
        // The repurchase count is read from the first upgrade of the tier that follows
        // upgradeTiers[2].upgrades[2].
        laserStatus.SetRepurchaseCount(upgradeHandler.tree.upgradeTiers[2].upgrades[2].nextTier.upgrades[0]);
        laserStatus.SaveTargeting(targetingHandler);
        laserStatus.SaveDamageTracker(damageTracker);
        return laserStatus;
    }

    public void SetStatus(TowerStatus status)
    {
        laserStatus = status as LaserTowerStatus;
        cloneHandler.isBeingLoaded = true;
        SetTargeting();
        SetDamageTracker();
        // The tier-3 absorption upgrade grants damage only; the first upgrade of its next tier
        // grants both damage and attack speed from the tier-4 count.
        SetAbsorptionDamage(upgradeHandler.tree.upgradeTiers[2].upgrades[1], laserStatus.blessAbsorb3Count);
        SetAbsorptionDamage(upgradeHandler.tree.upgradeTiers[2].upgrades[1].nextTier.upgrades[0], laserStatus.blessAbsorb4Count);
        SetAbsorptionSpeed(upgradeHandler.tree.upgradeTiers[2].upgrades[1].nextTier.upgrades[0], laserStatus.blessAbsorb4Count);
        StartCoroutine(DelayedApplication());
    }

    private IEnumerator DelayedApplication()
    {
        yield return new WaitForSeconds(.03f);
        cloneHandler.cloneCt = laserStatus.cloneCt;
        upgradeHandler.tree.SetProgressState(laserStatus.upgradeProgressState);

        // Saved tiles are used first, and any clones beyond them go through delayed creation;
        // cloneCt 3 with two saved tiles places two clones and defers one.
        for (int i = 0; i < laserStatus.cloneCt; i++)
        {
            if (i < laserStatus.cloneIndeces.Count)
            {
                cloneHandler.HandleCloneTileSelection(HexGrid.inst.TileAt(laserStatus.cloneIndeces[i]));
            }
            else
            {
                cloneHandler.BeginDelayedCloneCreation();
            }
        }

        upgradeHandler.tree.HandleRepurchaseable(laserStatus.repurchaseCount, 5, 0);
        cloneHandler.isBeingLoaded = false;
    }

    void SetTargeting()
    {
        targetingHandler.modeIndex = laserStatus.modeIndex;
        targetingHandler.moveTargetIndex = laserStatus.moveTargetIndex;
        targetingHandler.movementTargetType = laserStatus.movementTargetType;
    }
    void SetDamageTracker()
    {
        damageTracker.totalDamage = laserStatus.totalDamage;
        damageTracker.damageLastWave = laserStatus.damageLastWave;
    }

    public void SaveAbsorbedBlessings(int ct, int tier)
    {
        laserStatus.SetAbsorbCount(ct, tier);
    }

    void SetAbsorptionDamage(Upgrade upgrade, int blessingCt)
    {
        // A count of zero leaves the upgrade untouched.
        if (blessingCt == 0)
        { return; }

        DamagePerNearbyBlessing _c = null;
        // Only the first DamagePerNearbyBlessing modifier on the upgrade is used.
        for (int i = 0; i < upgrade.modifiers.Count; i++)
        {
            if (upgrade.modifiers[i] is DamagePerNearbyBlessing _comp)
            {
                _c = _comp;
                break;
            }
        }

        if (_c == null)
        { Debug.LogError("Error: No damage absoption mod found on this spirit!"); return; }

        _c.HandleReloadedApplication(blessingCt, upgradeHandler);
    }

    void SetAbsorptionSpeed(Upgrade upgrade, int blessingCt)
    {
        if (blessingCt == 0)
        { return; }

        ASpdPerNearbyBlessing _c = null;
        for (int i = 0; i < upgrade.modifiers.Count; i++)
        {
            if (upgrade.modifiers[i] is ASpdPerNearbyBlessing _comp)
            {
                _c = _comp;
                break;
            }
        }

        if (_c == null)
        { Debug.LogError("Error: No damage absoption mod found on this spirit!"); return; }

        _c.HandleReloadedApplication(blessingCt, upgradeHandler);
    }
}
