/*
 * Lists the Laser tower's stats from the inherited builders only, with no target count or chain
 * rows. Armor penetration and explosion radius appear only when non-null.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaserStatGetter : TowerStatGetter
{
    private List<StatItemData> dataList = new List<StatItemData>();

    //Stuff in order that you'd like to see
    public override List<StatItemData> GetStats()
    {
        dataList.Clear();

        dataList.Add(GetDamage());
        dataList.Add(GetDamageMultiplier());
        dataList.Add(GetAttackSpeed());
        dataList.Add(GetRange());
        dataList.Add(GetFlierTargeting());
        dataList.Add(GetArmorPen());
        dataList.Add(GetExplosionRadius());

        return dataList;
    }
}
