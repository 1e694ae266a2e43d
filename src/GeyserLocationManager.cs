/*
 * Works out where geysers may stand. The tiles of towers with the geyser upgrade are sources, and
 * their neighbours are candidates. Candidates that are blessed, free of buildings and next to a
 * path become valid. Each evaluation waits some frames, then hands the valid list to
 * GeyserManager. It reruns when sources change and on every bless or unbless, and a checkpoint
 * load clears the sources.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class GeyserLocationManager : MonoBehaviour
{
    private List<HexTile> sources = new List<HexTile>();
    private List<HexTile> validTiles = new List<HexTile>();
    /// <summary>
    /// A set, so a tile bordering several sources is checked only once.
    /// </summary>
    private HashSet<HexTile> potentialTiles = new HashSet<HexTile>();

    private void Start()
    {
        // The first evaluation waits five frames; later ones wait one.
        StartCoroutine(DelayedFind(5));
        CheckpointLoader.I.onBeginLoadCheckpoint += ResetSources;
        TileBlesser.I.onBless += FindValidTiles;
        TileBlesser.I.onUnbless += FindValidTiles;
    }

    private void FindValidTiles()
    {
        StartCoroutine(DelayedFind(1));
    }

    private IEnumerator DelayedFind(int waitTime = 1)
    {
        for (int i = 0; i < waitTime; i++)
        {
            yield return null;
        }

        validTiles.Clear();

        foreach (HexTile t in potentialTiles)
        {
            if (t.isBlessed && t.buildingTile == null && PathAdjacencyChecker.I.IsAdjacentToAPath(t))
                validTiles.Add(t);
        }

        // The same list object is cleared and refilled on every evaluation.
        GeyserManager.I.SetTiles(validTiles);
    }

    private void SetPotentialTiles()
    {
        potentialTiles.Clear();

        for (int i = 0; i < sources.Count; i++)
        {
            var n = HexGrid.inst.Neighbours(sources[i]);

            for (int j = 0; j < n.Count; j++)
            {
                potentialTiles.Add(n[j]);
            }
        }

        FindValidTiles();
    }

    public void AddSource(HexTile tile)
    {
        sources.Add(tile);
        SetPotentialTiles();
    }

    public void RemoveSource(HexTile tile)
    {
        // List.Remove drops one occurrence, so a tile added by two towers stays a source until
        // both are removed.
        sources.Remove(tile);
        SetPotentialTiles();
    }

    public void ResetSources()
    {
        sources.Clear();
        potentialTiles.Clear();
        GeyserManager.I.HandleReset();
    }

    private void OnDestroy()
    {
        TileBlesser.I.onBless -= FindValidTiles;
        TileBlesser.I.onUnbless -= FindValidTiles;
        CheckpointLoader.I.onBeginLoadCheckpoint -= ResetSources;
    }
}
