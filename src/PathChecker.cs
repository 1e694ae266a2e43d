/*
 * Singleton that tests whether blocking a tile would still leave every ground spawn a route to its
 * destination. PathsAreValid marks the tile unwalkable, saving its old flag in walkableCheck, and
 * draws each new ground route as a preview. If any spawn is cut off, it restores the tile and
 * redraws the stored paths. ResetTile and ResetPaths perform that undo and are public.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathChecker : MonoBehaviour
{
    public static PathChecker I;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(this.gameObject);
            return;
        }

        I = this;
    }

    public bool PathsAreValid(HexTile tempTile)
    {
        if(tempTile == null)
        {
            // Only logs; execution continues with the null tile.
            Debug.LogError("Error: temptile is null!"); 
        }

        // Tiles off every current ground path pass without changes, and so does any check made in
        // building mode.
        if (!TileIsOnPath(tempTile) || TerrainBuilder.I.inBuildingMode)
        {
            return true;
        }

        tempTile.walkableCheck = tempTile.terrainData.walkable;
        // On success the tile stays unwalkable; only the failure branch restores it here.
        tempTile.terrainData.walkable = false;

        for (int i = 0; i < SpawnManager.I.groundSpawns.Count; i++)
        {
            EnemyPath path = SpawnManager.I.groundSpawns[i].enemyPath;
            List<HexTile> pathTiles = Pathfinder.FindPathFrom(path.spawnPoint, path.destination);

            if (pathTiles != null)
            {
                // Draws the tentative route without changing the EnemyPath's stored path.
                SpawnManager.I.groundSpawns[i].pathDrawer.DrawPath(pathTiles);
            }
            else
            {
                ResetTile(tempTile);
                ResetPaths();
                // Returns at the first blocked spawn, so later spawns keep their previous drawing
                // until ResetPaths redraws all of them.
                return false;
            }
        }

        return true;
    }

    public bool TileIsOnPath(HexTile tile)
    {
        for (int i = 0; i < SpawnManager.I.groundSpawns.Count; i++)
        {
            if(SpawnManager.I.groundSpawns[i].enemyPath.path.Contains(tile))
            {
                return true;
            }
        }

        return false;
    }

    public void ResetTile(HexTile tile)
    {
        // Restoring is skipped when a building tile is selected and this tile already holds a
        // building, and for tiles not on any stored ground path.
        if(TilePaintSelector.I.selectedTileType is BuildingTile && tile.buildingTile != null)
        {
            return;
        }
        else if (!TileIsOnPath(tile))
        {
            return;
        }

        tile.terrainData.walkable = tile.walkableCheck;
    }

    public void ResetPaths()
    {
        for (int i = 0; i < SpawnManager.I.groundSpawns.Count; i++)
        {
            SpawnManager.I.groundSpawns[i].pathDrawer.ResetPath();
        }
    }
}
