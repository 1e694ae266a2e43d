/*
 * Lists the Explosive tower's stats using only the shared row builders from TowerStatGetter. The
 * target count, armor penetration, explosion radius and chain builders return null when their stat
 * does not apply, and StatItemHandler removes those rows.
 */
using System.Collections.Generic;

public class ExplosiveStatGetter : TowerStatGetter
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
        dataList.Add(GetTargetCount());
        dataList.Add(GetArmorPen());
        dataList.Add(GetExplosionRadius());
        dataList.Add(GetChain());

        return dataList;
    }
}
