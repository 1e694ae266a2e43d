/*
 * Grants a tower an attack-speed bonus that grows with the blessed tiles around it. HandleTowerMod
 * scores the blessed tiles within blessingRange that have no building and applies a fresh copy of
 * speedMod with the scaled multiplier. HandleReloadedApplication applies the same kind of copy
 * from a count it is given, without scanning any tiles.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Attack Speed Per Nearby Blessing")]
public class ASpdPerNearbyBlessing : TowerModifier
{
    public int blessingRange;
    public float apsMultiPerNearbyBlessing;
    public AttackSpeedModifier speedMod;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        // Instantiating gives each tower its own modifier copy, so setting multiplier leaves the
        // shared speedMod asset untouched.
        AttackSpeedModifier sMod = Object.Instantiate(speedMod);
        HexTile parentTile = mono.GetComponentInParent<HexTile>();
        int blessingCt = GetBlessingCt(parentTile);
        sMod.multiplier = blessingCt * apsMultiPerNearbyBlessing;
        mono.GetComponent<UpgradeHandler>().ApplyModifier(sMod);
    }

    private int GetBlessingCt(HexTile parentTile)
    {
        int blessingCt = 0;
        List<HexTile> tiles = HexGrid.inst.TilesInRange(parentTile, blessingRange);
        for (int i = 0; i < tiles.Count; i++)
        {
            // Elemental terrain scores 3 and other terrain 1, so two plain tiles and one elemental
            // tile give 5, and with apsMultiPerNearbyBlessing 0.1 the multiplier becomes 0.5.
            if (tiles[i].isBlessed && tiles[i].buildingTile == null)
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
        AttackSpeedModifier sMod = Object.Instantiate(speedMod);
        sMod.multiplier = absorbedCt * apsMultiPerNearbyBlessing;
        upgradeHandler.GetComponent<UpgradeHandler>().ApplyModifier(sMod);
    }
}
