/*
 * Holds one enemy route from the parent spawn tile to the home base tile, both as tiles and as
 * vectors, and raises onSetPath whenever a route is found or assigned. Ground paths recompute on
 * TileBlesser's unbless and, after SetListener, on paint events. Flier paths register with
 * LureManager in Awake and can follow a CustomPath asset or a lure route given through
 * SetCustomPath. spawnPoint and destination are only filled in Start, so the path methods depend
 * on Start having run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyPath : MonoBehaviour
{
    public List<HexTile> path;
    public List<Vector3> pathVector;
    public HexTile spawnPoint;
    public HexTile destination;
    public bool isFlierPath;
    public CustomPath customFlierPath;

    /// <summary>
    /// Raised only after a non-null path is stored; PathDrawer subscribes and redraws from path.
    /// </summary>
    public event Action onSetPath;

    private void Awake()
    {
        if (isFlierPath)
        {
            LureManager.I.flierPaths.Add(this);
        }
    }

    private void Start()
    {
        spawnPoint = GetComponentInParent<HexTile>();
        destination = HexGrid.inst.homeBaseTile;

        if (!isFlierPath)
        {
            TileBlesser.I.onUnbless += SetPath;
        }
    }

    public void SetListener()
    {
        SetPath();
        TileBlesser.I.onPaintedOnPath += SetPath;
    }

    public void SetPath()
    {
        path = Pathfinder.FindPathFrom(spawnPoint, destination);

        if(path != null)
        {
            pathVector = Pathfinder.ToVector(path);
            onSetPath?.Invoke();
        }
        else
        {
            // With no route, both path and pathVector end up null and onSetPath is not raised, so
            // listeners keep showing the last route.
            pathVector = null;
        }
    }

    /// <summary>
    /// ignoreWalkable reaches the pathfinder only when no custom flier path is set; a custom path
    /// ignores the flag.
    /// </summary>
    public void SetPath(bool ignoreWalkable)
    {
        if(customFlierPath != null)
        {
            path = new List<HexTile>();
            pathVector = new List<Vector3>();

            for (int i = 0; i < customFlierPath.pathVector.Count; i++)
            {
                Vector3 index = customFlierPath.pathVector[i];
                // Stored vectors hold cube coordinates, truncated to ints to look up the live
                // tile.
                HexTile tile = HexGrid.inst.TileAt((int)index.x, (int)index.y, (int)index.z);
                path.Add(tile);
            }

            pathVector = Pathfinder.ToVector(path);
            onSetPath?.Invoke();
        }
        else
        {
            path = Pathfinder.FindPathFrom(spawnPoint, destination, ignoreWalkable);

            if (path != null)
            {
                pathVector = Pathfinder.ToVector(path);
                onSetPath?.Invoke();
            }
            else
            {
                pathVector = null;
            }
        }
    }

    public void SetCustomPath(List<HexTile> newPath)
    {
        path = newPath;
        pathVector = Pathfinder.ToVector(path);
        onSetPath?.Invoke();
    }

    private void OnDisable()
    {
        if (!isFlierPath)
        {
            TowerSeller.I.onSellTower -= SetPath;
            TileBlesser.I.onUnbless -= SetPath;
        }
    }

    private void OnDestroy()
    {
        if (isFlierPath)
        {
            // Removes this path from LureManager's list, matching the registration in Awake.
            LureManager.I.flierPaths.Remove(this);
        }
    }
}
