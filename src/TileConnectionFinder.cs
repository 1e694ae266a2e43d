/*
 * Finds the region of blessed tiles joined to a starting tile through neighbour links and derives
 * counts from it. These are the region's size, the distinct building tiles on it, and how many of
 * those have a given tower type. Every query rebuilds the region from scratch.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public static class TileConnectionFinder
{
    /// <summary>
    /// The origin is always included, even when it is not blessed itself.
    /// </summary>
    public static List<HexTile> GetConnectedBlessings(HexTile origin)
    {
        List<HexTile> blessedCon = new List<HexTile>();

        blessedCon.Add(origin);

        // Holds tiles whose neighbours have been examined; the loop ends once every collected tile
        // is in here, which means no new tiles were added.
        HashSet<HexTile> greyTiles = new HashSet<HexTile>();
        List<HexTile> neighbours = new List<HexTile>();

        while (greyTiles.Count != blessedCon.Count)
        {
            // Count is re-read on each step, so tiles appended during a pass are expanded in the
            // same pass. For origin A with blessed neighbour B, and B with blessed neighbour C,
            // one pass adds B, expands it to add C, then expands C; both sets reach 3 and the loop
            // ends.
            for (int i = 0; i < blessedCon.Count; i++)
            {
                if (!greyTiles.Contains(blessedCon[i]))
                {
                    neighbours.Clear(); 
                    HexGrid.inst.Neighbours(blessedCon[i], neighbours);

                    for (int n = 0; n < neighbours.Count; n++)
                    {
                        // List.Contains scans the whole list, so the cost grows roughly with the
                        // square of the region size.
                        if (neighbours[n].isBlessed && !blessedCon.Contains(neighbours[n]))
                        {
                            blessedCon.Add(neighbours[n]);
                        }
                    }

                    greyTiles.Add(blessedCon[i]);
                }
            }
        }

        return blessedCon;
    }

    public static List<BuildingTile> GetConnectedSpirits(HexTile origin)
    {
        List<BuildingTile> spirits = new List<BuildingTile>();
        List<HexTile> blessings = GetConnectedBlessings(origin);

        for (int i = 0; i < blessings.Count; i++)
        {
            BuildingTile spirit = blessings[i].buildingTile;
            // Several tiles can reference the same building tile, so duplicates are filtered out.
            if(spirit != null && !spirits.Contains(spirit))
            {
                spirits.Add(spirit);
            }
        }

        return spirits;
    }

    public static int GetConnectedBlessingCount(HexTile origin)
    {
        return GetConnectedBlessings(origin).Count;
    }

    public static int GetConnectedSpiritCount(HexTile origin, TowerType type)
    {
        int count = 0;

        List<BuildingTile> spirits = GetConnectedSpirits(origin);

        for (int i = 0; i < spirits.Count; i++)
        {
            if(type == spirits[i].myTowerType)
            {
                count++;    
            }
        }

        return count;
    }

    public static int GetConnectedSpiritCount(HexTile origin)
    {
        return GetConnectedSpirits(origin).Count;
    }
}
