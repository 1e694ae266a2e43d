/*
 * Chooses tileCount spaced-out tiles for hellements placed at random. It first gathers enemy path
 * tiles, blessed tiles, and a forbidden set of elemental, base, spawn-point and clone tiles. It
 * then picks tiles one at a time, biasing the first two toward blessed or path tiles. Each picked
 * tile joins the forbidden set, so later picks keep their distance from it too. The result can
 * hold fewer than tileCount tiles when the attempt cap is reached.
 */
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RandomHellementTilePicker
{
    public static List<HexTile> PickRandomTiles(int tileCount)
    {
        List<HexTile> pickedTiles = new List<HexTile>();
        List<HexTile> forbidden = new List<HexTile>();
        List<HexTile> blessedTiles = new List<HexTile>();
        List<HexTile> pathTiles = new List<HexTile>();
        List<SpawnTile> spawns = SpawnManager.I.groundSpawns;

        //get all roads and blessed tiles
        for(int i = 0; i < spawns.Count; i++)
        {
            for(int j = 0; j < spawns[i].enemyPath.path.Count; j++)
            {
                HexTile pathTile = spawns[i].enemyPath.path[j];
                if(!pathTiles.Contains(pathTile))
                    pathTiles.Add(pathTile);
            }
        }

        foreach (KeyValuePair<CubeIndex, HexTile> pair in HexGrid.inst.grid)
        {
            HexTile tile = pair.Value;

            if (tile.isBlessed)
            {
                blessedTiles.Add(pair.Value);
            }

            if(tile.terrainData.isElemental || tile.terrainData.isBase || tile.terrainData.isSpawnPoint)
            {
                forbidden.Add(pair.Value);
            }

            // A tile counts as a clone tile only when one of its own building's clones reports
            // that same tile.
            if(tile.buildingTile != null && tile.buildingTile.upgradeHandler.cloneHandler != null && tile.buildingTile.upgradeHandler.cloneHandler.clones.Count > 0)
            {
                List<SpiritClone> clones = tile.buildingTile.upgradeHandler.cloneHandler.clones;
                for (int i = 0; i < clones.Count; i++)
                {
                    if (clones[i].myTile == pair.Value)
                    {
                        forbidden.Add(clones[i].myTile);
                    }
                }
            }
        }

        // Counts outer attempts, including ones that pick nothing; the loop stops once this passes
        // 500.
        int count = 0;
        while (pickedTiles.Count < tileCount)
        {
            int minDistance = 2;
            HexTile pickedTile = null;
            PickMode mode = PickMode.Random;

            // Random.Range(0, 100) yields 0 to 99. The first tile is 50% blessed and 50% path. The
            // second is 15% blessed, 35% path and 50% any tile. Later tiles are fully random.
            if (pickedTiles.Count == 0)
            {
                int chance = Random.Range(0, 100);
                if (chance < 50)
                    mode = PickMode.Blessed;
                else
                    mode = PickMode.Path;
            }
            else if (pickedTiles.Count == 1)
            {
                int chance = Random.Range(0, 100);
                if (chance < 15)
                    mode = PickMode.Blessed;
                else if (chance < 50)
                    mode = PickMode.Path;
                else
                    mode = PickMode.Random;
            }
            else
            {
                mode = PickMode.Random;
            }

            // Strict spacing comes first: with minDistance 2, a tile must be at least 3 away from
            // every forbidden tile. If 101 draws fail, minDistance drops to 0, which only rejects
            // forbidden tiles themselves. After 101 more failures it reaches -2, and the loop ends
            // with no pick for this attempt.
            while(minDistance >= 0)
            {
                for (int j = 100; j >= 0; j--)
                {
                    switch (mode)
                    {
                        case PickMode.Blessed:
                            pickedTile = PickTileFrom(blessedTiles);
                            break;
                        case PickMode.Path:
                            pickedTile = PickTileFrom(pathTiles);
                            break;
                        case PickMode.Random:
                            pickedTile = PickRandomTile();
                            break;
                        default:
                            pickedTile = PickRandomTile();
                            break;
                    }

                    // With an empty forbidden list, no draw is rejected.
                    for (int i = 0; i < forbidden.Count; i++)
                    {
                        int distance = HexGrid.inst.Distance(forbidden[i], pickedTile);
                        if (forbidden.Contains(pickedTile))
                        {
                            pickedTile = null;
                            break;
                        }
                        else if (distance <= minDistance)
                        {
                            pickedTile = null;
                            break;
                        }
                    }

                    if (pickedTile != null)
                        break;
                }

                if (pickedTile != null)
                {
                    // Adding the pick to forbidden also keeps the same tile from being picked
                    // twice.
                    forbidden.Add(pickedTile);
                    break;
                }

                minDistance -= 2;
            }

            if (pickedTile != null)
                pickedTiles.Add(pickedTile);

            count++;
            if (count > 500)
            {
                break;
            }
        }

        return pickedTiles;
    }

    private enum PickMode
    {
        Blessed,
        Path,
        Random
    }

    private static HexTile PickTileFrom(List<HexTile> tiles)
    {
        if (tiles.Count == 0)
            return PickRandomTile();

        HexTile tile;
        int count = 0;
        do
        {
            // An empty list, for example when there are no blessed tiles, falls back to any tile.
            // After 101 invalid draws the last one is returned anyway, valid or not.
            tile = tiles[Random.Range(0, tiles.Count)];
            count++;
        } while (count <= 100 && !IsTileValid(tile));
        return tile;
    }

    /// <summary>
    /// Draws a uniform index into the whole grid, enumerating it with ElementAt. After 101 invalid
    /// draws, the last tile is returned anyway.
    /// </summary>
    private static HexTile PickRandomTile()
    {
        HexTile tile;
        int count = 0;
        do
        {
            tile = HexGrid.inst.grid.ElementAt(Random.Range(0, HexGrid.inst.grid.Count)).Value;
            count++;
        } while (count <= 100 && !IsTileValid(tile));

        return tile;
    }

    /// <summary>
    /// Filters individual draws; unlike the forbidden set, it also rejects inactive and air-space
    /// tiles.
    /// </summary>
    private static bool IsTileValid(HexTile tile)
    {
        if (tile.isInactive || tile.terrainData.isAirSpace || tile.terrainData.isElemental || tile.terrainData.isSpawnPoint || tile.terrainData.isBase)
        {
            return false;
        }
        return true;
    }
}
