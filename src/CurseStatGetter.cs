/*
 * Builds the stat rows shown for the Curse tower. It reads curse duration and slow strength from
 * the CurseApplier found beside the upgrade handler, and mixes them in display order with the
 * shared rows from TowerStatGetter.
 */
using System.Collections.Generic;
using UnityEngine;

public class CurseStatGetter : TowerStatGetter
{

    /// <summary>
    /// Set in GetReferences from the same object as myUpgradeHandler, and null until then.
    /// </summary>
    private CurseApplier myCurseApplier;

    private List<StatItemData> dataList = new List<StatItemData>();

    //Stuff in order that you'd like to see
    public override List<StatItemData> GetStats()
    {
        // The same list instance is cleared and returned on every call, so a caller's earlier
        // result is emptied by the next call.
        dataList.Clear();
        dataList.Add(GetCurseDuration());

        dataList.Add(GetAttackSpeed());
        dataList.Add(GetSlowStrength());
        dataList.Add(GetRange());
        dataList.Add(GetFlierTargeting());
        dataList.Add(GetTargetCount());
        dataList.Add(GetChain());

        return dataList;
    }

    private StatItemData GetSlowStrength()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Slow Strength";
        // Converts the fraction to a percent without rounding, so 0.25 shows as "25%".
        statData.statValue = (myCurseApplier.SlowStrength*100f).ToString() + "%";
        statData.hasDescription = true;
        statData.descValue = "If an enemy is cursed by multiple Curse Spirits, only the strongest slow will take effect";

        return statData;
    }
    private StatItemData GetCurseDuration()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Curse Duration";
        statData.statValue = myCurseApplier.CurseDuration.ToString() + "s";
        statData.hasDescription = false;

        return statData;
    }

    protected override void GetReferences()
    {
        base.GetReferences();
        // Runs after base.GetReferences because it needs myUpgradeHandler to be set.
        myCurseApplier = myUpgradeHandler.GetComponent<CurseApplier>();
    }
}
