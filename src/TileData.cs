using System;
using UnityEngine;

/// <summary>
/// This class determines whether a hextile can have something painted onto it
/// You can paint a Terrain tile ontop of another terrain tile
/// </summary>

[System.Serializable]
public class TerrainTile : MonoBehaviour
{
    public bool walkable;
    public bool blessable;
    public bool buildable;
    public bool isElemental;
    public ElementType elementType;
    public VFX firePlacementVFX;
    public VFX lightningPlacementVFX;
    public VFX windPlacementVFX;
    public bool isBase;
    public bool isAirSpace;
    public bool isSpawnPoint;
    public bool isCorrupted;
    public bool isShrine;
    public SpawnType spawnType;
    public GameObject outlineObj;

    /// <summary>
    /// Spawn points are forced walkable and unbuildable whatever the inspector says.
    /// </summary>
    private void Awake()
    {
        if(isSpawnPoint)
        {
            walkable = true;
            buildable = false;
        }
    }
}

