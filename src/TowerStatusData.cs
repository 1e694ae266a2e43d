/*
 * Pairs a tower's saved status with the cube index of its tile.
 */
using UnityEngine;

[System.Serializable]
public class TowerStatusData
{
    public CubeIndex index;
    public TowerStatus status;

    public TowerStatusData(CubeIndex _index, TowerStatus _status)
    {
        index = _index;
        status = _status;
    }
}
