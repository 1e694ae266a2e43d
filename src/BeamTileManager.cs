/*
 * Static registry of beams and beam handlers that works out where a new beam may be placed.
 * SetOccupiedTiles gathers each beam's and each handler's tile plus their neighbours.
 * SetInvalidTiles widens that set by one more ring and adds spawns with their neighbours.
 * SetValidTiles keeps every active, non-spawn grid tile outside the invalid set. Callers rerun
 * SetOccupiedTiles after a beam or handler is added, moved or destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public static class BeamTileManager
{
    public static List<HexTile> tiles = new List<HexTile>();
    private static List<HexTile> mainTiles = new List<HexTile>();
    public static List<HexTile> invalidTiles = new List<HexTile>();
    public static List<HexTile> validTiles = new List<HexTile>();

    public static List<DivineBeam> beams = new List<DivineBeam>();
    public static List<DivineBeamHandler> beamHandlers = new List<DivineBeamHandler>();
    public static List<SpawnTile> spawns = new List<SpawnTile>();

    public static void SetOccupiedTiles(DivineBeam exclude = null)
    {
        tiles.Clear();
        mainTiles.Clear();

        for (int i = 0; i < beams.Count; i++)
        {
            // exclude leaves one beam's footprint out of the result.
            if (exclude != null && exclude == beams[i]) continue;
            tiles.Add(beams[i].tile);
            mainTiles.Add(beams[i].tile);
            var neighbors = HexGrid.inst.Neighbours(beams[i].tile);
            for (int j = 0; j < neighbors.Count; j++)
            {
                if (!tiles.Contains(neighbors[j])) tiles.Add(neighbors[j]);
            }
        }

        for (int i = 0; i < beamHandlers.Count; i++)
        {
            tiles.Add(beamHandlers[i].tile);
            mainTiles.Add(beamHandlers[i].tile);
            var neighbors = HexGrid.inst.Neighbours(beamHandlers[i].tile);
            for (int j = 0; j < neighbors.Count; j++)
            {
                if (!tiles.Contains(neighbors[j])) tiles.Add(neighbors[j]);
            }
        }
        
        SetInvalidTiles();
        SetValidTiles();
    }

    public static bool IsTileValid(HexTile tile)
    {
        return validTiles.Contains(tile);
    }

    private static void SetInvalidTiles()
    {
        invalidTiles.Clear();
        for (int i = 0; i < tiles.Count; i++)
        {
            // Occupied tiles already hold a centre and its ring, so adding one more ring makes
            // every tile within two steps of a beam or handler invalid.
            invalidTiles.Add(tiles[i]);
            var neighbors = HexGrid.inst.Neighbours(tiles[i]);
            for (int j = 0; j < neighbors.Count; j++)
            {
                if (!invalidTiles.Contains(neighbors[j])) invalidTiles.Add(neighbors[j]);
            }
        }

        for (int i = 0; i < spawns.Count; i++)
        {
            invalidTiles.Add(spawns[i].tile);
            var neighbors = HexGrid.inst.Neighbours(spawns[i].tile);
            for (int j = 0; j < neighbors.Count; j++)
            {
                if (!invalidTiles.Contains(neighbors[j])) invalidTiles.Add(neighbors[j]);
            }
        }
    }

    private static void SetValidTiles()
    {
        validTiles.Clear();
        HexTile tile;
        foreach (KeyValuePair<CubeIndex, HexTile> kvp in HexGrid.inst.grid)
        {
            tile = kvp.Value;
            if (!tile.isInactive && !tile.terrainData.isSpawnPoint && !invalidTiles.Contains(tile)) validTiles.Add(tile);
        }
    }

    public static bool CheckProspectiveTile(HexTile tile)
    {
        // Works on a copy, so validTiles itself is unchanged. It returns true when at least one
        // valid tile lies outside TilesInRange(tile, 2); removing tiles that are not present does
        // nothing.
        var prospectiveTiles = new List<HexTile>(validTiles);
        var tempTiles = HexGrid.inst.TilesInRange(tile, 2);

        for (int i = 0; i < tempTiles.Count; i++)
        {
            prospectiveTiles.Remove(tempTiles[i]);
        }

        return prospectiveTiles.Count > 0;
    }

}
