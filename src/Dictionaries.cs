/*
 * Defines the cube coordinate that keys the serializable tile dictionary, plus a row/column pair.
 * CubeIndex gives value equality and a hash, so two separately built indices find the same tile.
 */
using System;
using UnityEngine;

[Serializable]
public class CubeIndexTileDictionary : SerializableDictionary<CubeIndex, HexTile> { }
[Serializable]
public struct OffsetIndex
{
    public int row, col;
    public OffsetIndex(int row, int col)
    {
        this.row = row;
        this.col = col;
    }
}
[Serializable]
public struct CubeIndex : IEquatable<CubeIndex>
{
    //Controls
    public int x, y, z;

    public CubeIndex(int x, int y, int z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
    /// <summary>
    /// Derives y so that x + y + z is zero; for example x = 2, z = -3 gives y = 1.
    /// </summary>
    public CubeIndex(int x, int z)
    {
        this.x = x;
        this.z = z;
        y = -x - z;
    }

    public static CubeIndex operator +(CubeIndex one, CubeIndex two)
    {
        return new CubeIndex()
        {
            x = one.x + two.x,
            y = one.y + two.y,
            z = one.z + two.z
        };
    }

    public bool Equals(CubeIndex other)
    {
        return (x == other.x) && (y == other.y) && (z == other.z);
    }

    /// <summary>
    /// Mixes only x and y, which stays consistent with Equals because equal indices share both.
    /// </summary>
    public override int GetHashCode()
    {
        return (x.GetHashCode() ^ y.GetHashCode() + (int)((Mathf.Pow(2, 32)) / (1 + Mathf.Sqrt(5)) / 2) + (x.GetHashCode() << 6) + (x.GetHashCode() >> 2));
    }

    public override string ToString()
    {
        return $"[{x},{y},{z}]";
    }
}
