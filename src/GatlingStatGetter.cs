/*
 * Builds the Gatling tower's stat rows, which describe a ramping fire rate. The attack speed
 * group's aps is shown as the maximum rate. The ramp time, the time held at maximum and the
 * cooldown come from the RampingAttackHandler that GetReferences finds, and the remaining rows are
 * the shared ones from TowerStatGetter.
 */
using System.Collections.Generic;

public class GatlingStatGetter : TowerStatGetter
{
    private RampingAttackHandler myAtkHandler;

    private List<StatItemData> dataList = new List<StatItemData>();

    //Stuff in order that you'd like to see
    public override List<StatItemData> GetStats()
    {
        dataList.Clear();

        dataList.Add(GetDamage());
        dataList.Add(GetDamageMultiplier());
        dataList.Add(GetMaxAttackSpeed());
        dataList.Add(GetMaxAttackSpeedDuration());
        dataList.Add(GetTimeToMaxAttackSpeed());
        dataList.Add(GetCooldownDuration());
        dataList.Add(GetRange());
        dataList.Add(GetFlierTargeting());
        dataList.Add(GetTargetCount());
        dataList.Add(GetArmorPen());
        dataList.Add(GetExplosionRadius());
        dataList.Add(GetChain());

        return dataList;
    }

    private StatItemData GetMaxAttackSpeedDuration()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Maximum Attack Speed Duration";
        statData.statValue = myAtkHandler.maxSpeedDuration.ToString() + "s";
        statData.hasDescription = false;
        return statData;
    }
    private StatItemData GetTimeToMaxAttackSpeed()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Time To Max Attack Speed";
        statData.statValue = myAtkHandler.rampTime.ToString() + "s";
        statData.hasDescription = false;
        return statData;
    }
    private StatItemData GetCooldownDuration()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Cooldown Duration";
        statData.statValue = myAtkHandler.cooldownDuration.ToString() + "s";
        statData.hasDescription = false;
        return statData;
    }
    private StatItemData GetMaxAttackSpeed()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Maximum Attacks Per Second";
        // This is the same value as the base GetAttackSpeed row, named here as the top of the
        // ramp.
        statData.statValue = myUpgradeHandler.attackSpeedGroup.aps.ToString();
        statData.hasDescription = false;
        return statData;
    }

    protected override void GetReferences()
    {
        base.GetReferences();
        // Needs myUpgradeHandler, so base.GetReferences runs first.
        myAtkHandler = myUpgradeHandler.GetComponent<RampingAttackHandler>();
    }
}
