/*
 * Fills a fixed pool of StatItem rows from a TowerStatGetter, skipping null entries and hiding any
 * rows left unused.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatItemHandler : MonoBehaviour
{
    public List<StatItem> statItems;


    public void FillStats(TowerStatGetter statGetter)
    {
        List<StatItemData> stats = statGetter.GetStats();

        int i = 0;
        for (int j = 0; j < stats.Count;)
        {
            // Null rows are removed in place without advancing j, so the next entry slides into
            // index j. This removal changes the getter's own reused list.
            if (stats[j] == null)
            {
                stats.RemoveAt(j);
                continue;
            }
            statItems[i].gameObject.SetActive(true);
            statItems[i].FillStat(stats[j]);

            i++;
            j++;
        }
        
        //Disable unnecessary stat items
        for (; i < statItems.Count; i++)
        {
            statItems[i].gameObject.SetActive(false);
        }
    }
}
