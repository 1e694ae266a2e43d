/*
 * Builds the Divine tower's stat rows: beam damage, its multiplier and its rate from the upgrade
 * handler's groups, then the damage multiplier this tower grants as support from
 * DivineSupportGroup, then armor penetration. A null row, such as armor penetration when the tower
 * has none, is left in the list for StatItemHandler to drop.
 */
using System.Collections.Generic;
using UnityEngine;

public class DivineStatGetter : TowerStatGetter
{
    private DivineSupportGroup mySupportGroup;

    private List<StatItemData> dataList = new List<StatItemData>();

    //Stuff in order that you'd like to see
    public override List<StatItemData> GetStats()
    {
        dataList.Clear();
        dataList.Add(GetBeamDamage());
        dataList.Add(GetBeamDamageMultiplier());
        dataList.Add(GetBeamDamageRate());

        dataList.Add(GetDivineGroundMultiSupp());

        dataList.Add(GetArmorPen());

        return dataList;
    }

    private StatItemData GetBeamDamage()
    {
        StatItemData data = new StatItemData();
        data.statName = "Base Beam Damage";
        data.statValue = myUpgradeHandler.damageGroup.GetUnconditionalStat().ToString();
        data.hasDescription = false;

        return data;
    }
    private StatItemData GetBeamDamageMultiplier()
    {
        StatItemData data = new StatItemData();
        data.statName = "Beam Damage Multiplier";
        // RoundToInt already gives a whole number, and N0 then adds group separators, so 1.2
        // becomes "120%".
        data.statValue = (Mathf.RoundToInt(myUpgradeHandler.damageGroup.GetUnconditionalMultiplier()*100f)).ToString("N0") + "%";
        data.hasDescription = false;

        return data;
    }
    protected StatItemData GetBeamDamageRate()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Beam Damage Rate";
        // aps is shown unrounded with "/s" appended, so 2 reads "2/s".
        statData.statValue = myUpgradeHandler.attackSpeedGroup.aps.ToString() + "/s";
        statData.hasDescription = false;
        return statData;
    }
    protected StatItemData GetDivineGroundMultiSupp()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Damage Multiplier Support";
        // This value is not rounded, unlike the beam multiplier, so a support value of 0.2 shows
        // as "20%".
        statData.statValue = (mySupportGroup.GetDamageMultiSupport() * 100f).ToString() + "%";
        statData.hasDescription = true;
        statData.descValue = "This bonus is applied to Spirits placed on Divine Ground";
        return statData;
    }

    protected override void GetReferences()
    {
        base.GetReferences();
        // Runs after base.GetReferences so that myUpgradeHandler is available.
        mySupportGroup = myUpgradeHandler.GetComponent<DivineSupportGroup>();
    }
}
