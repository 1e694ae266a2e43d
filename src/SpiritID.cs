/// <summary>
/// Spirit ids as stored in BuildingTile.spiritID (counted from 1).
/// </summary>
public static class SpiritID
{
    public const int divine = 6;
}

/// <summary>
/// Spirits by BuildingTile.spiritID, for code that casts them to int.
/// </summary>
public enum Spirit
{
    STARC = 7
}

/// <summary>
/// Indexes of TileHighlighter's special highlight prefabs.
/// </summary>
public static class TileSpecialType
{
    public const int RANGETILE = 0;
}
