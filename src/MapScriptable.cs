using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stores the map data.
/// </summary>
[CreateAssetMenu(fileName = "Map", menuName = "Map")]
public class MapScriptable : ScriptableObject
{
    /// <summary>
    /// mapData holds parallel per-tile lists. blessings is also kept as its own field, and
    /// MapLoader reads it from there, while divine flags come from mapData.
    /// </summary>
    public MapData mapData;
    public bool setAlphaSpawn;
    public CubeIndex alphaSpawnIndex;

    /// <summary>
    /// Shape and size are stored so that MapLoader can regenerate the same set of indices before
    /// applying tile data.
    /// </summary>
    [SerializeField]
    public MapShape mapShape;
    [SerializeField]
    public int mapWidth;
    [SerializeField]
    public int mapHeight;

    [SerializeField]
    public List<bool> blessings = new List<bool>();
    public List<bool> divineBlessings = new List<bool>();
    
    ///<summary> Adding custom paths for fliers </summary>
    public List<CustomPath> customFlierPaths = new List<CustomPath>();
}
