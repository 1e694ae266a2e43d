/*
 * Grants a tower flat damage that scales with the uncorrupted blessed tiles near it, and records
 * that count. HandleTowerMod scores the tiles, applies a fresh copy of damageMod, and hands the
 * count and upgradeTier to the parent LaserStatusSaver. HandleReloadedApplication rebuilds the
 * same modifier directly from a given count, without rescanning.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Damage/Damage Per Nearby Blessing")]
public class DamagePerNearbyBlessing : TowerModifier
{
    public int blessingRange;
    public int damagePerNearbyBlessing;
    public DamageModifier damageMod;
    public int upgradeTier;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        DamageModifier dMod = Object.Instantiate(damageMod);
        HexTile parentTile = mono.GetComponentInParent<HexTile>();
        int blessingCt = GetBlessingCt(parentTile);
        dMod.damage = blessingCt * damagePerNearbyBlessing;
        mono.GetComponent<UpgradeHandler>().ApplyModifier(dMod);
        mono.GetComponentInParent<LaserStatusSaver>().SaveAbsorbedBlessings(blessingCt, upgradeTier);
    }

    private int GetBlessingCt(HexTile parentTile)
    {
        int blessingCt = 0;
        List<HexTile> tiles = HexGrid.inst.TilesInRange(parentTile, blessingRange);
        for (int i = 0; i < tiles.Count; i++)
        {
            // Corrupted tiles are skipped. Elemental tiles add 3 and others add 1, so one
            // elemental and two plain tiles give 5, and with damagePerNearbyBlessing 2 that is 10
            // damage.
            if(tiles[i].isBlessed && tiles[i].buildingTile == null && !tiles[i].terrainData.isCorrupted)
            {
                if (tiles[i].terrainData.isElemental)
                {
                    blessingCt += 3;
                }
                else
                {
                    blessingCt += 1;
                }
            }
        }
        return blessingCt;
    }

    public void HandleReloadedApplication(int absorbedCt, UpgradeHandler upgradeHandler)
    {
        DamageModifier dMod = Object.Instantiate(damageMod);
        // Uses the passed count directly, so the result matches HandleTowerMod only when
        // absorbedCt equals the count scored there.
        dMod.damage = absorbedCt * damagePerNearbyBlessing;
        upgradeHandler.GetComponent<UpgradeHandler>().ApplyModifier(dMod);
    }
}
