/*
 * Rebuilds a hex grid from a saved map asset. The grid is regenerated with the saved shape and
 * size, and each saved entry is applied to the tile at its stored index, restoring terrain,
 * building, blessing and corruption. Custom flier paths are attached afterward, and the finished
 * event fires while isLoading is still true.
 */
using System;
using UnityEngine;

public class MapLoader : MonoBehaviour
{
    public MapScriptable map;
    public HexGrid hexGrid;
    public TerrainBuilder terrainBuilder;
    public bool isLoading;

    public bool loadForTesting;

    private void Start()
    {
        if (loadForTesting)
        {
            LoadMap();
        }
    }

    #region Events
    public event Action onLoadFinished;

    [ContextMenu("Load Map")]
    public void LoadMap()
    {
        isLoading = true;

        GenerateGrid();

        // Entry i of every saved list describes the same tile, so all lists are read by position
        // up to the regenerated grid's tile count, which matches the saved count when the same
        // shape and size rebuild the same grid.
        for (int i = 0; i < hexGrid.grid.Count; i++)
        {
            var tileToSet = hexGrid.TileAt(map.mapData.indeces[i]);
            // The terrain type comes from the first true flag in this chain: spawn point,
            // elemental, base, air space, then standard unless marked inactive. Inactive entries
            // keep the inactive state set when the tile was created.
            if (map.mapData.spawnPoints[i])
            {
                switch (map.mapData.spawnTypes[i])
                {
                    case SpawnType.All:
                        terrainBuilder.SetTile(tileToSet, TerrainBuilder.BuildAction.SetSpawnPointAll);
                        break;
                    case SpawnType.Ground:
                        terrainBuilder.SetTile(tileToSet, TerrainBuilder.BuildAction.SetSpawnPointGround);
                        break;
                    case SpawnType.Flier:
                        terrainBuilder.SetTile(tileToSet, TerrainBuilder.BuildAction.SetSpawnPointAir);
                        break;
                }
            }
            else if (map.mapData.isElementals[i])
            {
                switch (map.mapData.elementTypes[i])
                {
                    case ElementType.Fire:
                        terrainBuilder.SetTile(tileToSet, TerrainBuilder.BuildAction.SetElementFire);
                        break;
                    case ElementType.Lightning:
                        terrainBuilder.SetTile(tileToSet, TerrainBuilder.BuildAction.SetElementLightning);
                        break;
                    case ElementType.Wind:
                        terrainBuilder.SetTile(tileToSet, TerrainBuilder.BuildAction.SetElementWind);
                        break;
                }
            }
            else if (map.mapData.isBase[i])
            {
                terrainBuilder.SetTile(tileToSet, TerrainBuilder.BuildAction.SetBase);
            }
            else if (map.mapData.isAirSpace[i])
            {
                terrainBuilder.SetTile(tileToSet, TerrainBuilder.BuildAction.SetAirSpace);
            }
            else if (map.mapData.isBase[i])
            {
                terrainBuilder.SetTile(tileToSet, TerrainBuilder.BuildAction.SetBase);
            }
            else if(!map.mapData.isInactives[i])
            {
                terrainBuilder.SetTile(tileToSet, TerrainBuilder.BuildAction.SetStandardTile);
            }

            // An empty name means no building; otherwise the name is loaded as a prefab from
            // Resources and spawned as a child of the tile.
            if (map.mapData.buildings[i] != "")
            {

                var tower = Instantiate(Resources.Load(map.mapData.buildings[i], typeof(GameObject)) as GameObject, tileToSet.transform);
                tileToSet.buildingTile = tower.GetComponent<BuildingTile>();
                if (map.mapData.towerStatuses[i] != null)
                {
                    tileToSet.buildingTile.statusSaver.SetStatus(map.mapData.towerStatuses[i]);
                }
            } else
            {
                tileToSet.buildingTile = null;
            }

            // The blessed flag is read from the asset's own blessings list, not from mapData. The
            // blessing effect runs only in play mode, but both flags are stored either way.
            tileToSet.isBlessed = map.blessings[i];
            if (tileToSet.isBlessed)
            {
                if (Application.isPlaying)
                {
                    TileBlesser.I.BlessTile(tileToSet, map.mapData.divineBlessings[i], true);
                }
                tileToSet.blessingIsDivine = map.mapData.divineBlessings[i];
            }

            if (map.mapData.corrupteds[i])
            {
                terrainBuilder.SetTile(tileToSet, TerrainBuilder.BuildAction.SetCorrupted);
            }
        }

        for (int i = 0; i < map.customFlierPaths.Count; i++)
        {
            HexTile spawnTile = hexGrid.TileAt(map.customFlierPaths[i].spawnIndex);
            // The spawn tile must hold a spawn object named for the all-types or air spawn, and
            // the path object is found two levels below it by child name.
            Transform spawnTransform = spawnTile.transform.Find("Spawn ALL(Clone)");
            if (spawnTransform == null)
            {
                spawnTransform = spawnTile.transform.Find("Spawn AIR(Clone)");
            }
            var flierPath = spawnTransform.Find("Tile Features <1>").Find("Flier Path").gameObject;
            flierPath.GetComponent<EnemyPath>().customFlierPath = map.customFlierPaths[i];
        }

        onLoadFinished?.Invoke();
        isLoading = false;
    }
    #endregion

    /// <summary>
    /// Shape and size must be set before HexGrid.GenerateGrid, which clears the old tiles and
    /// builds new ones from these fields.
    /// </summary>
    private void GenerateGrid()
    {
        hexGrid.mapShape = map.mapShape;
        hexGrid.mapWidth = map.mapWidth;
        hexGrid.mapHeight = map.mapHeight;

        hexGrid.GenerateGrid();
    }
}
