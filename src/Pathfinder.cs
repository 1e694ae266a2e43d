/*
 * Finds a route between two hex tiles with an A* search that keeps costs and parent links on the
 * tiles themselves, so each search overwrites values left by the last. FindPathFrom expands the
 * open tile with the lowest total cost until it reaches the target. RetracePath then follows the
 * parent links back into a start-to-target list. ToVector and ToVectorArr turn such a list into
 * world positions.
 */
using System.Collections.Generic;

using UnityEngine;

public class Pathfinder : MonoBehaviour
{
    public static List<HexTile> FindPathFrom(HexTile startTile, HexTile targetTile, bool ignoreWalkable = false)
    {
        List<HexTile> openSet = new List<HexTile>();
        HashSet<HexTile> closedSet = new HashSet<HexTile>();
        openSet.Add(startTile);

        // Path Finding Loop
        while (openSet.Count > 0)
        {
            // Linear scan for the best open tile: lower FCost wins, and on equal FCost the lower
            // HCost wins; e.g. F 6 with H 2 beats F 6 with H 4.
            HexTile currentHex = openSet[0];
            for (int i = 1; i < openSet.Count; i++)
            {
                if (openSet[i].FCost < currentHex.FCost || openSet[i].FCost == currentHex.FCost)
                {
                    if (openSet[i].FCost < currentHex.FCost || openSet[i].HCost < currentHex.HCost)
                    {
                        currentHex = openSet[i];
                    }
                }
            }

            openSet.Remove(currentHex);
            closedSet.Add(currentHex);

            if (currentHex == targetTile)
            {
                return RetracePath(startTile, targetTile);
            }

            // Unwalkable neighbours are skipped unless ignoreWalkable is set, while inactive and
            // already closed tiles are always skipped.
            foreach (HexTile neighbourTile in HexGrid.inst.Neighbours(currentHex))
            {
                if (!ignoreWalkable)
                {
                    if (!neighbourTile.Walkable)
                    {
                        continue;
                    }
                }

                if (closedSet.Contains(neighbourTile))
                {
                    continue;
                }

                if (neighbourTile.isInactive)
                {
                    continue;
                }

                int newCostToNeighbour = currentHex.GCost + HexGrid.inst.Distance(currentHex, neighbourTile);
                // The not-in-open-set test makes a newly reached tile take fresh costs even when
                // an older search left a lower GCost on it.
                if (newCostToNeighbour < neighbourTile.GCost || !openSet.Contains(neighbourTile))
                {
                    neighbourTile.GCost = newCostToNeighbour;
                    neighbourTile.HCost = HexGrid.inst.Distance(neighbourTile, targetTile);
                    neighbourTile.Parent = currentHex;

                    if (!openSet.Contains(neighbourTile))
                    {
                        openSet.Add(neighbourTile);
                    }
                }
            }
        }

        // Null means the open set ran out without reaching the target.
        return null;
    }

    static List<HexTile> RetracePath(HexTile startTile, HexTile endTile)
    {
        List<HexTile> path = new List<HexTile>();
        HexTile currentTile = endTile;

        // Walks parent links from the end back to the start, then reverses, so the list runs from
        // start to target and includes both.
        while (currentTile != startTile)
        {
            path.Add(currentTile);
            currentTile = currentTile.Parent;
        }

        path.Add(currentTile);
        path.Reverse();

        return path;
    }

    public static List<Vector3> ToVector(List<HexTile> hexes)
    {
        // In building mode both converters return null instead of positions.
        if (TerrainBuilder.I.inBuildingMode) { return null; }
        List<Vector3> vectors = new List<Vector3>();
        for (int i = 0; i < hexes.Count; i++)
        {
            vectors.Add(hexes[i].transform.position);
        }
        return vectors;
    }

    public static Vector3[] ToVectorArr(List<HexTile> hexes)
    {
        if (TerrainBuilder.I.inBuildingMode) { return null; }
        Vector3[] vectorArr = new Vector3[hexes.Count];
        for (int i = 0; i < hexes.Count; i++)
        {
            vectorArr[i] = hexes[i].transform.position;
        }
        return vectorArr;
    }
}
