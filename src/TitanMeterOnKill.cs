/*
 * Tower modifier tied to the elemental affinity meter of the tile the tower stands on.
 * HandleTowerMod picks the meter from the parent HexTile's terrain once. It subscribes FillMeter
 * to kills reported by the OnHitHandler. FillMeter works out a fill amount from the killed enemy's
 * loot values.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/TITAN Meter on Kill")]
public class TitanMeterOnKill : TowerModifier
{
    AffinityMeter titanMeter;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        DetermineTitanMeter(mono.GetComponentInParent<HexTile>().terrainData);
        mono.GetComponent<OnHitHandler>().onKill += FillMeter;
    }

    void FillMeter(Enemy e)
    {
        // Towers on non-elemental terrain have no meter, so kills are ignored.
        if(titanMeter == null)
        {
            return;
        }

        // Elite kills are excluded.
        if (e.stats.isElite)
        {
            return;
        }

        // Example: soulValue 7 with meterMulti 1.5 floors to 10.
        int fillAmount = Mathf.FloorToInt(e.lootHandler.soulValue * e.lootHandler.meterMulti);
    }

    void DetermineTitanMeter(TerrainTile terrain)
    {
        if (!terrain.isElemental)
        {
            titanMeter = null;
            return;
        }

        // Only Fire, Lightning and Wind map to a meter; any other element type leaves titanMeter
        // unchanged.
        switch (terrain.elementType)
        {
            case ElementType.Fire:
                titanMeter = AffinityManager.I.fireMeter;
                break;
            case ElementType.Lightning:
                titanMeter = AffinityManager.I.lightningMeter;
                break;
            case ElementType.Wind:
                titanMeter = AffinityManager.I.windMeter;
                break;
        }
    }
}
