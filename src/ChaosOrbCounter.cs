/*
 * Shows on a TextMeshPro label how many chaos orbs the player holds across a set of maps. It sums
 * each map's saved orb count and can add a slash and the maximum possible.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ChaosOrbCounter : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI counterTmp;

    [SerializeField]
    private List<MapProgData> mapsToCheck;

    [SerializeField]
    private bool includeTotal = true;

    private void Start()
    {
        CountOrbs();
    }

    void CountOrbs()
    {
        int orbCount = 0;
        // The maximum is the map count times the fixed per-map total, e.g. 3 maps give 3 × 11 =
        // 33.
        int totalCount = mapsToCheck.Count * MapProgData.TotalOrbCount;

        // Get the map progress data from the loader
        for (int i = 0; i < mapsToCheck.Count; i++)
        {
            MapProgData data = MapProgLoader.LoadData(mapsToCheck[i]);
            orbCount += data.GetChaosOrbCount();
        }

        string text = orbCount.ToString();
        if (includeTotal)
        {
            text += $"/{totalCount}";
        }

        counterTmp.SetText(text);
    }

    /// <summary>
    /// Replaces the whole serialized map list with this one map, so later counts cover only it.
    /// </summary>
    public void CountOrbs(MapProgData map)
    {
        mapsToCheck.Clear();
        mapsToCheck.Add(map);
        CountOrbs();
    }
}
