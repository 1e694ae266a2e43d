/*
 * Builds stat rows for the Mushroom tower, which has two parts. The archer's damage, rate, range,
 * targets and chain come from MushroomUpgradeHandler's regular groups, and the traps' damage,
 * trigger rate and spore generation come from its trap-specific groups. Archer rows come first,
 * then the flier row, then the trap rows. Most base builders are replaced by archer-labelled
 * versions that read mushUpgradeHandler instead of myUpgradeHandler, and GetFlierTargeting is
 * overridden with a fixed text.
 */
using System.Collections.Generic;
using UnityEngine;

public class MushroomStatGetter : TowerStatGetter
{
    /// <summary>
    /// Holds the MushroomUpgradeHandler found beside myUpgradeHandler. All rows except the fixed
    /// flier row read from it, so GetReferences must have run before GetStats.
    /// </summary>
    private MushroomUpgradeHandler mushUpgradeHandler;

    private List<StatItemData> dataList = new List<StatItemData>();

    //Stuff in order that you'd like to see
    public override List<StatItemData> GetStats()
    {
        dataList.Clear();

        dataList.Add(GetArcherDamage());
        dataList.Add(GetArcherDamageMultiplier());
        dataList.Add(GetArcherAttackRate());
        dataList.Add(GetArcherRange());
        dataList.Add(GetArcherTargetCount());
        dataList.Add(GetArcherChain());
        dataList.Add(GetFlierTargeting());

        dataList.Add(GetTrapDamage());
        dataList.Add(GetTrapDamageMultiplier());
        dataList.Add(GetTrapTriggerRate());
        dataList.Add(GetTrapSporeGenerationRate());

        return dataList;
    }

    private StatItemData GetTrapSporeGenerationRate()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Spore Generation Rate";
        // Spore generation and trap triggering each read their own speed group's aps, so they
        // change independently; 0.5 shows as "0.5/s".
        statData.statValue = mushUpgradeHandler.sporeGenSpeedGroup.aps.ToString() + "/s";

        statData.hasDescription = true;
        statData.descValue = "Traps must have at least one spore to trigger";
        return statData;
    }
    private StatItemData GetTrapTriggerRate()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Trap Trigger Rate";
        statData.statValue = mushUpgradeHandler.trapReleaseSpeedGroup.aps.ToString() + "/s";

        statData.hasDescription = false;
        return statData;
    }
    protected StatItemData GetTrapDamageMultiplier()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Trap Damage Multiplier";
        // Rounds to a whole percent, so 0.8 becomes "80%".
        statData.statValue = (Mathf.RoundToInt(mushUpgradeHandler.trapDamageGroup.GetUnconditionalMultiplier() * 100f)).ToString() + "%";
        statData.hasDescription = false;

        return statData;
    }
    private StatItemData GetTrapDamage()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Trap Damage";
        statData.statValue = mushUpgradeHandler.trapDamageGroup.GetUnconditionalStat().ToString();
        statData.hasDescription = false;

        return statData;
    }
    protected StatItemData GetArcherDamageMultiplier()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Archer Damage Multiplier";
        statData.statValue = (Mathf.RoundToInt(mushUpgradeHandler.damageGroup.GetUnconditionalMultiplier() * 100f)).ToString() + "%";
        statData.hasDescription = false;

        return statData;
    }
    protected StatItemData GetArcherChain()
    {
        // bounceCount includes the first hit, so the chain count is one less. With a bounceCount
        // of 1 the count is 0 and the row is hidden by returning null.
        int chainCount = mushUpgradeHandler.projectileHandler.bounceCount - 1;
        if (chainCount < 1) return null;

        StatItemData statData = new StatItemData();
        statData.statName = "Archer Chain Count";
        statData.statValue = chainCount.ToString();
        statData.hasDescription = false;
        return statData;
    }
    /// <summary>
    /// Replaces the base check of canTargetFliers with fixed text, so this row does not change with
    /// upgrades.
    /// </summary>
    protected override StatItemData GetFlierTargeting()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Flier Targeting";
        statData.statValue = "Archer Only";
        statData.hasDescription = false;
        return statData;
    }
    private StatItemData GetArcherRange()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Archer Range";
        // Adds an "s" only for values above 1, so 1 reads "1 Tile" and 3 reads "3 Tiles". There is
        // no Infinite case here.
        int val = mushUpgradeHandler.rangeGroup.finalValue;

        statData.statValue = string.Format("{0} Tile{1}", val, val > 1 ? "s" : "");
        statData.hasDescription = false;
        return statData;
    }
    private StatItemData GetArcherTargetCount()
    {
        StatItemData statData = new StatItemData();
        int count = mushUpgradeHandler.targetingHandler.targetCount;
        // Counts below 2 return null, so the row appears only when the archer hits more than one
        // target.
        if (count < 2) return null;
        statData.statName = "Archer Targets Per Attack";
        statData.statValue = count.ToString();
        statData.hasDescription = false;
        return statData;
    }
    private StatItemData GetArcherAttackRate()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Archer Attacks Per Second";
        // Shown without a unit, matching the base Attacks Per Second row.
        statData.statValue = mushUpgradeHandler.attackSpeedGroup.aps.ToString();
        statData.hasDescription = false;
        return statData;
    }
    private StatItemData GetArcherDamage()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Archer Damage";
        statData.statValue = mushUpgradeHandler.damageGroup.GetUnconditionalStat().ToString();
        statData.hasDescription = false;
        return statData;
    }

    protected override void GetReferences()
    {
        base.GetReferences();
        // Runs after base.GetReferences, which sets myUpgradeHandler.
        mushUpgradeHandler = myUpgradeHandler.GetComponent<MushroomUpgradeHandler>();
    }
}
