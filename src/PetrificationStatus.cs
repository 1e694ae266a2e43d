/*
 * Shrine status listing petrified spirits with their tile, spirit index, blessing type and
 * rotation.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PetrificationStatus : ShrineStatus
{
    public List<PetrifiedSpiritData> spiritData = new List<PetrifiedSpiritData>();
}

public class PetrifiedSpiritData
{
    public CubeIndex tileIndex;
    public int spiritIndex;
    public int blessingType;
    public float rotation;
}
