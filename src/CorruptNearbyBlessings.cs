/*
 * Corrupts the blessed tiles with no building that lie within range of the tower. The tiles are
 * chosen when the modifier is applied, but SetCorrupted runs from a coroutine on the tower one
 * frame later, and every tile chosen earlier is still passed to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Other/Corrupt Nearby Blessings")]
public class CorruptNearbyBlessings : TowerModifier
{
    public int range;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        HexTile parentTile = mono.GetComponentInParent<HexTile>();
        List<HexTile> tiles = HexGrid.inst.TilesInRange(parentTile, range);
        List<HexTile> blessings = new List<HexTile>();
        for (int i = 0; i < tiles.Count; i++)
        {
            if (tiles[i].isBlessed && tiles[i].buildingTile == null)
            {
                blessings.Add(tiles[i]);
            }
        }
        mono.StartCoroutine(DelayedCorruption(blessings));
    }

    IEnumerator DelayedCorruption(List<HexTile> tiles)
    {
        yield return null;
        for (int i = 0; i < tiles.Count; i++)
        {
            TerrainBuilder.I.SetCorrupted(tiles[i]);
        }
    }
}
