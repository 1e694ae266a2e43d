/*
 * Turns on tile activation for the divine tower's first beam, for both its enemy finder and its
 * support handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Divine/Enable Adjacnet Tiles")]
public class EnableAdjacentTiles : TowerModifier
{
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        var beamFinder = mono.GetComponent<DivineBeamHandler>().beams[0].GetComponent<BeamEnemyFinder>();
        if(beamFinder == null)
        {
            Debug.LogError("Error: no beam enemy finder found");
            return;
        }

        var supportHandler = mono.GetComponent<DivineBeamHandler>().beams[0].GetComponent<BeamSupportHandler>();
        //activate my tiles
        mono.StartCoroutine(DelayedActivation(beamFinder, supportHandler));
    }

    IEnumerator DelayedActivation(BeamEnemyFinder finder, BeamSupportHandler supp)
    {
        // The coroutine runs on the tower's MonoBehaviour and waits until the end of the current
        // frame before activating both components.
        yield return new WaitForEndOfFrame();
        finder.ActivateMyTiles();
        supp.ActivateMyTiles();
    }
}
