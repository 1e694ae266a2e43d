/*
 * Waits one second after start, then upgrades the Fire, Lightning and Wind elements in turn, twice
 * each, a quarter second apart, through TileTierHandler. The whole sequence takes 1 + 5 × 0.25 =
 * 2.25 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InstantHellementThree : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(SetAllHellements());
    }

    private IEnumerator SetAllHellements()
    {
        yield return new WaitForSeconds(1f);
        TileTierHandler.I.UpgradeElement(ElementType.Fire);
        yield return new WaitForSeconds(0.25f);
        TileTierHandler.I.UpgradeElement(ElementType.Lightning);
        yield return new WaitForSeconds(0.25f);
        TileTierHandler.I.UpgradeElement(ElementType.Wind);
        yield return new WaitForSeconds(0.25f);
        TileTierHandler.I.UpgradeElement(ElementType.Fire);
        yield return new WaitForSeconds(0.25f);
        TileTierHandler.I.UpgradeElement(ElementType.Lightning);
        yield return new WaitForSeconds(0.25f);
        TileTierHandler.I.UpgradeElement(ElementType.Wind);
    }
}
