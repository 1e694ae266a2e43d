/*
 * Shrine status with egg and soul counts per tile, plus whether the dragon has spawned.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PrideStatus : ShrineStatus
{
    public List<PrideTileData> tileData = new List<PrideTileData>();

    public bool dragonHasSpawned;

    /// <summary>
    /// Linear search by Equals; returns the first matching entry, or null when the tile has none.
    /// </summary>
    public PrideTileData TileAt(CubeIndex index)
    {
        for (int i = 0; i < tileData.Count; i++)
        {
            if (tileData[i].tileIndex.Equals(index))
            {
                return tileData[i];
            }
        }
        return null;
    }
}

public class PrideTileData
{
    public CubeIndex tileIndex;
    public bool eggIsConsumed;
    public int soulsConsumed;
    public int soulsStored;
}
