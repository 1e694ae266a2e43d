/*
 * Lists the Forest tower's stats with only the inherited builders, in the same order as the
 * Explosive tower. The conditional rows come back null when their stat is absent and are skipped
 * at display time.
 */
using System.Collections.Generic;

public class ForestStatGetter : TowerStatGetter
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
