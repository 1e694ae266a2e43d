/*
 * Tracks elemental soul rewards during event waves and shows running counts for fire, lightning
 * and wind. CalcSoulTotal sets the wave's targets from enemy soul values, stage number, affinity
 * and eventMulti. AddSoulTotal then adds each kill's soul value, and UpdateGathered turns that
 * progress into the displayed counts. DistributeSouls zeroes the totals, resets eventMulti and
 * hides the text. Start must run first because it adds the three titansKilled keys that the other
 * methods index.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class EleSoulHandler : MonoBehaviour
{
    public int eleSoulCount;
    /// <summary>
    /// Share of each element's total that comes from titan kills; the rest of the share comes from
    /// ordinary souls.
    /// </summary>
    public float titanPercentage;

    int totalSouls;
    int gatheredSouls;

    /// <summary>
    /// Multiplier on the element totals. DistributeSouls sets it back to 1, so any boost lasts for
    /// one event.
    /// </summary>
    public float eventMulti = 1;

    public Dictionary<ElementType, int> titansKilled = new Dictionary<ElementType, int>();

    int totalBurning;
    int totalShocked;
    int totalWindy;

    int gatheredBurning;
    int gatheredShocked;
    int gatheredWindy;

    [Space]
    [SerializeField] TextMeshProUGUI burningTmp;
    [SerializeField] TextMeshProUGUI shockedTmp;
    [SerializeField] TextMeshProUGUI windyTmp;

    ResourceManager resourceManager;

    void Start()
    {
        resourceManager = ResourceManager.I;

        gatheredSouls = 0;

        titansKilled.Add(ElementType.Fire, 0);
        titansKilled.Add(ElementType.Lightning, 0);
        titansKilled.Add(ElementType.Wind, 0);

        SetTextObjActive(false);
    }

    public void CalcSoulTotal()
    {
        Dictionary<EnemyStats, int> enemyCount = WaveManager.I.selectedLevel.GetEnemyTypeCount();

        int newTotal = 0;

        foreach(KeyValuePair<EnemyStats, int> kvp in enemyCount)
        {
            newTotal += (kvp.Key.soulValue * kvp.Value);
        }

        totalSouls = newTotal;

        int stageNum = WaveManager.I.selectedLevel.stageNumber + 1;

        // Example: eleSoulCount 10, stageNumber 2 (so stageNum is 3), fire affinity 2 and
        // eventMulti 1 give 10 * 3 * 1.5 * 1 = 45 burning souls; the cast drops any fraction.
        totalBurning = (int)(eleSoulCount * stageNum 
        * (1 + 0.25f * AffinityManager.I.fireMeter.affinityLevel) * eventMulti);

        totalShocked = (int)(eleSoulCount * stageNum 
        * (1 + 0.25f * AffinityManager.I.lightningMeter.affinityLevel) * eventMulti);
        
        totalWindy = (int)(eleSoulCount * stageNum 
        * (1 + 0.25f * AffinityManager.I.windMeter.affinityLevel) * eventMulti);

        titansKilled[ElementType.Fire] = 0;
        titansKilled[ElementType.Lightning] = 0;
        titansKilled[ElementType.Wind] = 0;

        UpdateGathered();

        SetTextObjActive(true);
    }

    public void UpdateGathered()
    {
        // Ordinary kills are scaled by (1 - titanPercentage). With titanPercentage 0.2 and half
        // the souls gathered, the ratio is 0.5 * 0.8 = 0.4. The cap at 1 stops the ordinary part
        // from exceeding the whole total.
        float normalRatio = ((float)gatheredSouls / (float)totalSouls) * (1f - titanPercentage);

        if (normalRatio > 1)
        {
            normalRatio = 1;
        }

        float titanFireRatio = titanPercentage * (titansKilled[ElementType.Fire] / EventWaveManager.I.titanSpawner.fireTitanCount);
        float titanLightRatio = titanPercentage * (titansKilled[ElementType.Lightning] / EventWaveManager.I.titanSpawner.lightningTitanCount);
        float titanWindRatio = titanPercentage * (titansKilled[ElementType.Wind] / EventWaveManager.I.titanSpawner.windTitanCount);

        // Each count is the total times the ordinary ratio plus the element's titan ratio, rounded
        // to the nearest integer. A total of 45 with a 0.4 ratio and no titans gives 18.
        gatheredBurning = Mathf.RoundToInt((totalBurning * normalRatio) + (totalBurning * titanFireRatio));
        gatheredShocked = Mathf.RoundToInt((totalShocked * normalRatio) + (totalShocked * titanLightRatio));
        gatheredWindy = Mathf.RoundToInt((totalWindy * normalRatio) + (totalWindy * titanWindRatio));

        burningTmp.SetText(string.Format("{0}", gatheredBurning));

        shockedTmp.SetText(string.Format("{0}", gatheredShocked));

        windyTmp.SetText(string.Format("{0}", gatheredWindy));
    }

    public void DistributeSouls()
    {     
        totalSouls = 0;
        gatheredSouls = 0;

        totalBurning = 0;
        totalShocked = 0;
        totalWindy = 0;

        eventMulti = 1;

        SetTextObjActive(false);
    }

    public void AddSoulTotal(int soulValue)
    {
        // Kills outside event waves add nothing to the gathered souls.
        if(!EventWaveManager.I.waveIsEvent)
        {
            return;
        }

        gatheredSouls += soulValue;

        UpdateGathered();
    }

    void SetTextObjActive(bool val)
    {
        burningTmp.gameObject.SetActive(val);
        shockedTmp.gameObject.SetActive(val);
        windyTmp.gameObject.SetActive(val);
    }
}
