/*
 * Serializable save data for a map, holding separate lists of building names, cube indices, tower
 * statuses, element and spawn types, and per-tile flags.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct MapData
{
    public List<string> buildings;
    public List<CubeIndex> indeces;
    public List<bool> blessings;
    public List<bool> divineBlessings;
    public List<bool> walkables;
    public List<bool> buildables;
    public List<bool> corrupteds;

    /// <summary>
    /// SerializeReference makes Unity store each TowerStatus by reference, so subclass instances
    /// keep their real type when the list is saved.
    /// </summary>
    [SerializeReference]
    public List<TowerStatus> towerStatuses;
    public List<bool> isInactives;
    public List<bool> isBase;
    public List<bool> isAirSpace;
    public List<bool> isElementals;
    public List<ElementType> elementTypes;
    public List<bool> spawnPoints;
    public List<SpawnType> spawnTypes;
}
