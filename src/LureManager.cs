/*
 * Singleton that reroutes every registered flier path through the current lure. AddLure replaces
 * the lure list with one tile. Each flier path is then rebuilt as its spawn, the walk to each lure
 * and the walk on to the home base, and handed to EnemyPath.SetCustomPath. Flier paths add and
 * remove themselves from flierPaths.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LureManager : MonoBehaviour
{
    public List<EnemyPath> flierPaths;
    public List<HexTile> lures;

    public static LureManager I;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    public void AddLure(HexTile tile)
    {
        // Only one lure is kept; a new one replaces the old rather than adding a stop.
        lures.Clear();
        lures.Add(tile);

        SetFlierPaths();
    }

    private void SetFlierPaths()
    {
        for (int i = 0; i < flierPaths.Count; i++)
        {
            SetPathFor(flierPaths[i]);
        }
    }

    private void SetPathFor(EnemyPath path)
    {
        List<HexTile> offsetPath = new List<HexTile>();

        HexTile spawn = path.spawnPoint;
        HexTile destination = HexGrid.inst.homeBaseTile;

        offsetPath.Add(spawn);

        for (int i = 0; i < lures.Count; i++)
        {
            // Each leg starts from the last tile collected so far and passes true, the same flag
            // EnemyPath forwards as ignoreWalkable.
            List<HexTile> lurePath = Pathfinder.FindPathFrom(offsetPath[offsetPath.Count - 1], lures[i], true);

            for (int j = 0; j < lurePath.Count; j++)
            {
                // Skipping tiles already present drops the shared joint between legs: legs A-B-C
                // and C-D-E merge to A-B-C-D-E. It also drops any tile that a later leg revisits.
                if (!offsetPath.Contains(lurePath[j]))
                {
                    offsetPath.Add(lurePath[j]);
                }
            }
        }

        List<HexTile> destinationPath = Pathfinder.FindPathFrom(offsetPath[offsetPath.Count - 1], destination, true);

        for (int i = 0; i < destinationPath.Count; i++)
        {
            if (!offsetPath.Contains(destinationPath[i]))
            {
                offsetPath.Add(destinationPath[i]);
            }
        }

        path.SetCustomPath(offsetPath);
    }

    public void TestLure(CubeIndex index)
    {
        AddLure(HexGrid.inst.TileAt(index));
    }
}
