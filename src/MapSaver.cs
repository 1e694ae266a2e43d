/*
 * Captures the hex grid into a map asset. Each tile is read in the grid's enumeration order, and
 * one entry is appended to every parallel list, so position i in all lists describes the same
 * tile. The lists are then stored on the asset with the grid's shape and size, which the loader
 * uses to regenerate the grid before reading them back.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapSaver : MonoBehaviour
{
    public HexGrid hexGrid;

    /// <summary>
    /// Stores all data from the map in the passed MapScriptable
    /// </summary>
    /// <param name="map"></param>
    public void SaveMap(MapScriptable map)
    {
        MapData mapData = GetTiles();
        SaveMapData(map, mapData);
    }

    /// <summary>
    /// Saves necessary data of the hex grid
    /// </summary>
    /// <returns></returns>
    private MapData GetTiles()
    {
        // MapData is filled field by field without new, so every field must be assigned here
        // before it is returned; a field added to MapData needs a matching line.
        MapData mapData;

        mapData.buildings = new List<string>();
        mapData.indeces = new List<CubeIndex>();
        mapData.blessings = new List<bool>();
        mapData.divineBlessings = new List<bool>();
        mapData.walkables = new List<bool>();
        mapData.buildables = new List<bool>();
        mapData.isInactives = new List<bool>();
        mapData.isBase = new List<bool>();
        mapData.isAirSpace = new List<bool>();
        mapData.isElementals = new List<bool>();
        mapData.elementTypes = new List<ElementType>();
        mapData.spawnPoints = new List<bool>();
        mapData.corrupteds = new List<bool>();
        mapData.towerStatuses = new List<TowerStatus>();
        mapData.spawnTypes = new List<SpawnType>();

        foreach (var element in hexGrid.grid)
        {
            if (element.Value.buildingTile != null)
            {
                // A building's name is recorded only on the tile it names as its own tile. Any
                // other tile referencing it records an empty name, so the loader spawns it once.
                if (element.Value.buildingTile.myTile == element.Value)
                {
                    mapData.buildings.Add(element.Value.buildingTile.SpiritName);
                }
                else
                {
                    mapData.buildings.Add("");
                }
            } else
            {
                mapData.buildings.Add("");
            }
            mapData.indeces.Add(element.Value.index);
            mapData.blessings.Add(element.Value.isBlessed);
            mapData.divineBlessings.Add(element.Value.blessingIsDivine);
            mapData.spawnPoints.Add(element.Value.terrainData.isSpawnPoint);
            mapData.spawnTypes.Add(element.Value.terrainData.spawnType);
            mapData.isInactives.Add(element.Value.isInactive);
            mapData.isBase.Add(element.Value.terrainData.isBase);
            mapData.isAirSpace.Add(element.Value.terrainData.isAirSpace);
            mapData.isElementals.Add(element.Value.terrainData.isElemental);
            mapData.elementTypes.Add(element.Value.terrainData.elementType);
            mapData.walkables.Add(element.Value.terrainData.walkable);
            mapData.buildables.Add(element.Value.terrainData.buildable);
            mapData.corrupteds.Add(element.Value.terrainData.isCorrupted);
            // A status is stored for every tile holding a building reference, but the loader reads
            // it only where a building name was saved.
            if (element.Value.buildingTile != null)
            {
                mapData.towerStatuses.Add(element.Value.buildingTile.statusSaver.GetStatus());
            }
            else
            {
                mapData.towerStatuses.Add(null);
            }

        }

        return mapData;
    }

    /// <summary>
    /// Saves required data to the scriptable
    /// </summary>
    /// <param name="map"></param>
    /// <param name="mapData"></param>
    private void SaveMapData(MapScriptable map, MapData mapData)
    {
        map.mapData = mapData;
        // This is the same list object as mapData.blessings, and the loader reads blessings from
        // this field rather than from mapData.
        map.blessings = mapData.blessings;

        map.mapShape = hexGrid.mapShape;
        map.mapWidth = hexGrid.mapWidth;
        map.mapHeight = hexGrid.mapHeight;
    }
}
