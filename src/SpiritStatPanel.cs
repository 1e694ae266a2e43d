/*
 * Shows a building tile's stats using a fixed pool of stat items, activating one item per stat and
 * hiding the rest. It refreshes the values of active items every updateRate seconds of unscaled
 * time, and needs at least as many items as the tile has stats.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpiritStatPanel : MonoBehaviour
{
    public float updateRate;
    public List<SpiritStatItem> statItems;

    private float f;

    private void Update()
    {
        f += Time.unscaledDeltaTime;
        if(f >= updateRate)
        {
            UpdateStats();
            // The timer resets to zero instead of subtracting updateRate, so any time beyond
            // updateRate is dropped.
            f = 0;
        }
    }

    public void HandleSpiritStats(BuildingTile b)
    {
        List<SpiritStat> tileStats = b.myStatHandler.GetStats();

        for (int i = 0; i < tileStats.Count; i++)
        {
            statItems[i].gameObject.SetActive(true);
            statItems[i].SetStat(tileStats[i]);

        }
        for (int i = tileStats.Count; i < statItems.Count; i++)
        {
            statItems[i].gameObject.SetActive(false);
        }
    }

    private void UpdateStats()
    {
        for (int i = 0; i < statItems.Count; i++)
        {
            if (statItems[i].gameObject.activeInHierarchy)
            {
                statItems[i].UpdateValues();
            }
        }
    }

}
