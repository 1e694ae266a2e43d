/*
 * Holds a spirit's stat assets. GetStats rebinds each one to the upgrade handler before returning
 * the list, and AddNewStat ignores any stat whose exact type is already present.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpiritStatHandler : MonoBehaviour
{
    public UpgradeHandler myUpgradeHandler;
    public List<SpiritStat> myStats;

    public List<SpiritStat> GetStats()
    {
        for(int i = 0; i < myStats.Count; i++)
        {
            myStats[i].InitializeReferences(myUpgradeHandler);
        }
        return myStats;
    }
    public void AddNewStat(SpiritStat stat)
    {
        for(int i = 0; i < myStats.Count; i++)
        {
            if (myStats[i].GetType() == stat.GetType()) { return;}
        }
        myStats.Add(stat);
    }
}
