/*
 * Singleton that caches the tiles on every ground and flier spawn's current path and answers
 * whether a tile lies at distance two from any of them. The cache is rebuilt at the end of the
 * frame after each bless or unbless. It is also rebuilt after the spawn lists are re-read, one
 * frame after Start and after each checkpoint load. The delay lets handlers on the same events
 * update their paths first. IsAdjacentToAPath reads whatever the last rebuild left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PathAdjacencyChecker : MonoBehaviour
{
    private HexGrid hexGrid;
    private List<SpawnTile> groundSpawns;
    private List<SpawnTile> flierSpawns;
    /// <summary>
    /// A HashSet, so a tile shared by several paths is stored and tested once.
    /// </summary>
    private HashSet<HexTile> tilesOnPath = new HashSet<HexTile>();

    /// <summary>
    /// Created once and reused by every rebuild instead of allocating a new yield instruction each
    /// time.
    /// </summary>
    private WaitForEndOfFrame wait = new WaitForEndOfFrame();

    public static PathAdjacencyChecker I;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    void Start()
    {
        GetSpawns();
        // hexGrid can be assigned after GetSpawns because that call only starts a coroutine whose
        // first step waits a frame.
        hexGrid = HexGrid.inst;

        CheckpointLoader.I.onLoadCheckpoint += GetSpawns;
        TileBlesser.I.onBless += GetTilesOnPath;
        TileBlesser.I.onUnbless += GetTilesOnPath;
    }

    private void GetTilesOnPath()
    {
        StartCoroutine(DelayedGetTiles());
    }

    private IEnumerator DelayedGetTiles()
    {
        yield return wait;

        tilesOnPath.Clear();

        if(groundSpawns != null)
        {
            for (int i = 0; i < groundSpawns.Count; i++)
            {
                GetTilesFromSpawn(groundSpawns[i].spawner.runnerPath);
            }
        }

        if (flierSpawns != null)
        {
            for (int i = 0; i < flierSpawns.Count; i++)
            {
                GetTilesFromSpawn(flierSpawns[i].spawner.flierPath);
            }
        }
    }
    
    private void GetTilesFromSpawn(EnemyPath enemyPath)
    {
        for (int i = 0; i < enemyPath.path.Count; i++)
        {
            tilesOnPath.Add(enemyPath.path[i]);
        }
    }

    public bool IsAdjacentToAPath(HexTile tile)
    {
        foreach (HexTile pathTile in tilesOnPath)
        {
            // Only an exact distance of 2 by HexGrid.Distance counts; a tile whose distance to
            // every path tile is smaller or larger gets false.
            if (hexGrid.Distance(pathTile, tile) == 2)
            {
                return true;
            }
        }

        return false;
    }

    private void GetSpawns()
    {
        StartCoroutine(DelayedGetSpawns());
    }

    private IEnumerator DelayedGetSpawns()
    {
        // Waits one frame before reading SpawnManager's lists, so they are read after the frame in
        // which this was started.
        yield return null;
        groundSpawns = SpawnManager.I.groundSpawns;
        flierSpawns = SpawnManager.I.flierSpawns;

        GetTilesOnPath();
    }

    private void OnDestroy()
    {
        TileBlesser.I.onBless -= GetTilesOnPath;
        TileBlesser.I.onUnbless -= GetTilesOnPath;

        CheckpointLoader.I.onLoadCheckpoint -= GetSpawns;
    }
}
