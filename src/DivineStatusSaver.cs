/*
 * Saves and restores a divine tower's upgrades, beam placements and damage totals through a
 * DivineTowerStatus. GetStatus refreshes and returns the same status object on every call.
 * SetStatus applies the damage totals immediately. Beams and upgrade progress follow after a short
 * coroutine delay, and isBeingLoaded stays set on the beam handler during that delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DivineStatusSaver : MonoBehaviour, ITowerStatusSaver
{
    public UpgradeHandler upgradeHandler;
    public DivineBeamHandler beamHandler;
    public TowerDamageTracker damageTracker;
    private DivineTowerStatus divineStatus = new DivineTowerStatus();

    public TowerStatus GetStatus()
    {
        divineStatus.SetUpgradeState(upgradeHandler.tree);
        divineStatus.SetBeamIndex(beamHandler);
        divineStatus.SaveDamageTracker(damageTracker);

        // The same instance comes back each time, so a caller holding an earlier result sees later
        // refreshes.
        return divineStatus;
    }

    public void SetStatus(TowerStatus status)
    {
        // The cast returns null for any other status type, and the later field reads would then
        // fail.
        divineStatus = status as DivineTowerStatus;
        beamHandler.isBeingLoaded = true;
        SetDamageTracker();

        StartCoroutine(DelayedApplication());
    }

    private IEnumerator DelayedApplication()
    {
        yield return new WaitForSeconds(0.03f);

        beamHandler.beamCt = divineStatus.beamCt;

        // Resetting the index before re-picking means the saved locations are placed starting from
        // the first beam.
        beamHandler.currentBeamIndex = 0;

        for (int i = 0; i < divineStatus.beamIndeces.Count; i++)
        {
            // Each stored cube index is turned back into a grid tile and picked in its saved
            // order.
            beamHandler.PickBeamLocation(HexGrid.inst.TileAt(divineStatus.beamIndeces[i]));
        }

        // Upgrade progress is restored only after the beams are placed, and isBeingLoaded is
        // cleared after that.
        upgradeHandler.tree.SetProgressState(divineStatus.upgradeProgressState);
        beamHandler.isBeingLoaded = false;
    }

    private void SetDamageTracker()
    {
        damageTracker.totalDamage = divineStatus.totalDamage;
        damageTracker.damageLastWave = divineStatus.damageLastWave;
    }
}
