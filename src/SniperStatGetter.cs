/*
 * Builds the Sniper tower's stat rows, including two flier bonuses derived from her projectile
 * values. GetReferences finds the SniperFlierDamage modifier among the upgrade handler's tower
 * modifiers and the PiercingProjectileHandler beside it. The flier rows multiply the modifier's
 * values by the pierce and projectile counts. The pierce and armor penetration rows return null
 * when they would be empty, and flier targeting is always shown as "Yes".
 */
using System.Collections.Generic;
using UnityEngine;

public class SniperStatGetter : TowerStatGetter
{
    private PiercingProjectileHandler projHandler;
    private SniperFlierDamage flierDamageMod;

    private List<StatItemData> dataList = new List<StatItemData>();

    //Stuff in order that you'd like to see
    public override List<StatItemData> GetStats()
    {
        dataList.Clear();

        dataList.Add(GetDamage());
        dataList.Add(GetDamageMultiplier());
        dataList.Add(GetFlierDamage());
        dataList.Add(GetFlierMultiplier());
        dataList.Add(GetAttackSpeed());
        dataList.Add(GetRange());

        dataList.Add(GetFlierTargeting());
        dataList.Add(GetProjectilesPerAttack());
        dataList.Add(GetPierce());
        dataList.Add(GetArmorPen());

        return dataList;
    }

    private StatItemData GetFlierDamage()
    {
        StatItemData statData = new StatItemData();

        // Scales with pierce, which is bounceCount minus the first hit: a damagePerPierce of 5
        // with a bounceCount of 3 gives 5 × 2 = 10.
        int damage = flierDamageMod.damagePerPierce*(projHandler.bounceCount-1);

        statData.statName = "Bonus Flier Damage";
        statData.statValue = damage.ToString();

        statData.hasDescription = true;
        statData.descValue = "Instead of piercing through fliers, Sniper projectiles deal bonus damage based on her Pierce value.";
        return statData;
    }
    private StatItemData GetFlierMultiplier()
    {
        StatItemData statData = new StatItemData();

        // A multiPerCount of 0.1 with 3 projectiles gives 0.3, which shows as "30%" after
        // rounding.
        int multi = Mathf.RoundToInt((flierDamageMod.multiPerCount * projHandler.projectileCount) * 100);

        statData.statName = "Bonus Flier Multiplier";
        statData.statValue = multi.ToString() + "%";

        statData.hasDescription = true;
        statData.descValue = "Sniper can only shoot at one flier at a time, but charges her attacks to gain bonus multiplier based on her Projectile Count value";
        return statData;
    }

    private StatItemData GetProjectilesPerAttack()
    {
        StatItemData statData = new StatItemData();

        statData.statName = "Projectiles Per Attack";
        statData.statValue = projHandler.projectileCount.ToString();

        statData.hasDescription = false;
        return statData;
    }
    private StatItemData GetPierce()
    {
        // Uses the same bounceCount-minus-one rule as the chain rows, and with no extra pierce the
        // row is hidden.
        int pierceCount = myUpgradeHandler.projectileHandler.bounceCount - 1;
        if (pierceCount < 1) return null;

        StatItemData statData = new StatItemData();
        statData.statName = "Pierce Count";
        statData.statValue = pierceCount.ToString();
        statData.hasDescription = false;
        return statData;
    }

    protected override StatItemData GetFlierTargeting()
    {
        StatItemData statData = new StatItemData();
        statData.statName = "Flier Targeting";
        // Fixed text, so the row ignores targetingHandler.canTargetFliers.
        statData.statValue = "Yes";
        statData.hasDescription = false;
        return statData;
    }

    protected override void GetReferences()
    {
        base.GetReferences();
        // Takes the first SniperFlierDamage in towerModifiers; if there is none, flierDamageMod
        // stays null.
        for (int i = 0; i < myUpgradeHandler.towerModifiers.Count; i++)
        {
            if (myUpgradeHandler.towerModifiers[i] is SniperFlierDamage mod)
            {
                flierDamageMod = mod;
                break;
            }
        }
        projHandler = myUpgradeHandler.GetComponent<PiercingProjectileHandler>();
    }
}
