/*
 * Captures and restores a mushroom tower's upgrades, trap positions, targeting and damage totals.
 * GetStatus refreshes and returns the one mushStatus instance. SetStatus adopts the given status
 * and applies targeting and damage at once. A coroutine rebuilds the traps and upgrade progress
 * after 0.03 s, and the trap handler's isBeingLoaded flag stays raised until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MushroomStatusSaver : MonoBehaviour, ITowerStatusSaver
{
    public MushroomUpgradeHandler upgradeHandler;
    public MushroomTrapHandler trapHandler;
    public TargetingHandler targetingHandler;
    public TowerDamageTracker damageTracker;

    public MushroomTowerStatus mushStatus = new MushroomTowerStatus();

    public TowerStatus GetStatus()
    {
        mushStatus.SetUpgradeState(upgradeHandler.tree);
        mushStatus.SetTrapIndex(trapHandler);
        mushStatus.SaveTargeting(targetingHandler);
        mushStatus.SaveDamageTracker(damageTracker);
        return mushStatus;
    }

    public void SetStatus(TowerStatus status)
    {
        mushStatus = status as MushroomTowerStatus;
        trapHandler.isBeingLoaded = true;
        SetTargeting();
        SetDamageTracker();
        StartCoroutine(DelayedApplication());
    }

    private IEnumerator DelayedApplication()
    {
        yield return new WaitForSeconds(.03f);
        trapHandler.trapCount = mushStatus.trapCount;
        for (int i = 0; i < mushStatus.trapIndeces.Count; i++)
        {
            // traps[i] is read straight after CreateTrap, so each new trap is expected to land at
            // index i of the handler's list.
            trapHandler.CreateTrap(HexGrid.inst.TileAt(mushStatus.trapIndeces[i]));
            trapHandler.traps[i].SetLocationValidityTo(true);
        }
        // Upgrade progress is restored only after all traps exist.
        upgradeHandler.tree.SetProgressState(mushStatus.upgradeProgressState);
        trapHandler.isBeingLoaded = false;
    }

    void SetTargeting()
    {
        targetingHandler.modeIndex = mushStatus.modeIndex;
        targetingHandler.moveTargetIndex = mushStatus.moveTargetIndex;
        targetingHandler.movementTargetType = mushStatus.movementTargetType;
    }
    void SetDamageTracker()
    {
        damageTracker.totalDamage = mushStatus.totalDamage;
        damageTracker.damageLastWave = mushStatus.damageLastWave;
    }
}
