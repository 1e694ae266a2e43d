/*
 * Shrine status that saves a damage multiplier for each spirit, keyed by the spirit's tile index.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GluttonyStatus : ShrineStatus
{
    public List<GluttonySpiritData> spiritData = new List<GluttonySpiritData>();
}
public class GluttonySpiritData
{
    public CubeIndex spiritIndex;
    public float damageMultiplier;
}
