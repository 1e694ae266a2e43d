/*
 * Builds the Cyclone tower's stat rows by adding two timing values and the empowered-strike
 * multiplier to the shared rows from TowerStatGetter. The time between attacks comes from the
 * upgrade handler's attack speed group. The time between strikes comes from CycloneAttackHandler
 * and the multiplier from CycloneSpinHandler, and GetReferences looks up both beside the upgrade
 * handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class CycloneStatGetter : TowerStatGetter
{
    private CycloneSpinHandler spinHandler;
    private CycloneAttackHandler cycloneAtkHandler;

    private List<StatItemData> dataList = new List<StatItemData>();

    //Stuff in order that you'd like to see
    public override List<StatItemData> GetStats()
    {
        dataList.Clear();
        dataList.Add(GetDamage());
        dataList.Add(GetDamageMultiplier());
        dataList.Add(GetAttackRate());
        dataList.Add(GetSpinRate());
        dataList.Add(GetEmpoweredMultiplier());
        dataList.Add(GetRange());
        dataList.Add(GetFlierTargeting());
        dataList.Add(GetArmorPen());
        return dataList;
    }

    protected StatItemData GetAttackRate()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Time Between Attacks";
        // The N2 format gives two decimals, so 1.5 seconds shows as "1.50s".
        statData.statValue = myUpgradeHandler.attackSpeedGroup.secondsPerAttack.ToString("N2") + "s";
        statData.hasDescription = true;
        statData.descValue = "One attack consists of multiple strikes. This value determines how long it takes to start another attack after the previous attack's final strike";
        return statData;
    }
    protected StatItemData GetSpinRate()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Time Between Strikes";
        // This value is read from cycloneAtkHandler rather than from the upgrade handler's speed
        // group, so it is independent of the time between attacks.
        statData.statValue = cycloneAtkHandler.spinRate.ToString("N2") + "s";
        statData.hasDescription = false;
        return statData;
    }
    protected StatItemData GetEmpoweredMultiplier()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Empowered Strike Damage Multiplier";
        // Rounds to a whole percent, so 1.5 becomes "150%".
        statData.statValue = (Mathf.RoundToInt(spinHandler.empoweredMultiplier * 100f)).ToString() + "%";
        statData.hasDescription = true;
        statData.descValue = "The last strike of an attack is empowered, granting it a damage multiplier. \n\nThis multiplier is multiplicative with the Damage Multiplier stat";
        return statData;
    }

    protected override void GetReferences()
    {
        // base.GetReferences must run first so that myUpgradeHandler is set before the two
        // component lookups.
        base.GetReferences();
        spinHandler = myUpgradeHandler.GetComponent<CycloneSpinHandler>();
        cycloneAtkHandler = myUpgradeHandler.GetComponent<CycloneAttackHandler>();
    }
}
