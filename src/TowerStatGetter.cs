/*
 * An abstract base for per-tower stat readers. Start calls GetReferences to find the child
 * UpgradeHandler and its OnHitHandler. Subclasses build their GetStats lists from the protected
 * row builders here and from their own. Each builder reads one value from the upgrade handler and
 * formats it into a StatItemData, and several return null when the stat does not apply, which
 * StatItemHandler removes before display. GetReferences and GetFlierTargeting are virtual so that
 * subclasses can add lookups or replace the flier row.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class TowerStatGetter : MonoBehaviour
{
    [TextArea]
    public string aboutDescription;
    /// <summary>
    /// Used as the description text of the explosion radius row.
    /// </summary>
    private string unitDesc = "1 Hex is equivalent to 8.66 units (edge to edge).";
    public UpgradeHandler myUpgradeHandler;
    private OnHitHandler myOnHitHandler;
    public abstract List<StatItemData> GetStats();

    void Start()
    {
        GetReferences();
    }
    protected StatItemData GetDamage()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Base Damage";
        statData.statValue = myUpgradeHandler.damageGroup.GetUnconditionalStat().ToString();
        statData.hasDescription = false;
        return statData;
    }
    protected StatItemData GetDamageMultiplier()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Damage Multiplier";
        // Rounds to a whole percent, so 1.25 becomes "125%".
        statData.statValue = (Mathf.RoundToInt(myUpgradeHandler.damageGroup.GetUnconditionalMultiplier() * 100f)).ToString() + "%";
        statData.hasDescription = false;
        return statData;
    }
    protected StatItemData GetAttackSpeed()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Attacks Per Second";
        statData.statValue = myUpgradeHandler.attackSpeedGroup.aps.ToString();
        statData.hasDescription = false;
        return statData;
    }
    protected StatItemData GetRange()
    {
        StatItemData statData = new StatItemData();
        statData.statName = string.Format("Range");
        int val = myUpgradeHandler.rangeGroup.finalValue;

        // Any range above 20 tiles reads "Infinite"; otherwise 1 gives "1 Tile" and 4 gives "4
        // Tiles".
        if(val >20)
        {
            statData.statValue = "Infinite";
        }
        else statData.statValue = string.Format("{0} Tile{1}", val, val > 1 ? "s" : "");

        statData.hasDescription = false;
        return statData;
    }
    protected StatItemData GetTargetCount()
    {
        StatItemData statData = new StatItemData();
        int count = myUpgradeHandler.targetingHandler.targetCount;
        // Counts below 2 return null, so the row appears only for multi-target towers.
        if (count < 2) return null;

        statData.statName = "Targets Per Attack";
        statData.statValue = count.ToString();

        statData.hasDescription = false;
        return statData;
    }
    protected StatItemData GetExplosionRadius()
    {
        float explosionRadius = myUpgradeHandler.aoeGroup.GetUnconditionalRadius();
        // The row is hidden for a radius of zero or less.
        if (explosionRadius <= 0) return null;

        StatItemData statData = new StatItemData();
        statData.statName = "Explosion radius";
        statData.statValue = explosionRadius.ToString() + " Units";
        statData.hasDescription = true;
        statData.descValue = unitDesc;
        return statData;
    }
    protected StatItemData GetChain()
    {
        // bounceCount includes the first hit, so there is one fewer chain: a bounceCount of 3
        // shows "2".
        int chainCount = myUpgradeHandler.projectileHandler.bounceCount - 1;
        if (chainCount < 1) return null;

        StatItemData statData = new StatItemData();
        statData.statName = "Chain Count";
        statData.statValue = chainCount.ToString();
        statData.hasDescription = false;
        return statData;
    }
    protected virtual StatItemData GetFlierTargeting()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Flier Targeting";
        statData.statValue = myUpgradeHandler.targetingHandler.canTargetFliers ? "Yes" : "No";
        statData.hasDescription = false;
        return statData;
    }

    protected StatItemData GetArmorPen()
    {
        int val = myUpgradeHandler.armorPenGroup.finalValue;
        bool ignore = myOnHitHandler.ignoresArmor;

        // Hidden only when there is no penetration and armor is not ignored; ignoring armor shows
        // "All" whatever val is.
        if (val < 1 && !ignore) return null;

        StatItemData statData = new StatItemData();
        statData.statName = "Armor Penetration";
        statData.statValue = ignore ? "All" : val.ToString();
        statData.hasDescription = false;

        return statData;
    }

    protected virtual void GetReferences()
    {
        // GetComponentInChildren also searches this object, so the UpgradeHandler may sit here or
        // on a child. OnHitHandler is then looked up on that same object.
        myUpgradeHandler = GetComponentInChildren<UpgradeHandler>();
        myOnHitHandler = myUpgradeHandler.GetComponent<OnHitHandler>();
    }
}
