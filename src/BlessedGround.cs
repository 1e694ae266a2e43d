using UnityEngine;
/// <summary>
/// This class would normally be empty because the terrain tile stores the useful info for blessing
/// 
/// However, one place has to actually have the script and I wanted it to actually store some info
/// Thus all "useful" info is with the ITileType script
/// 
/// The ITileType script is attached to the TillPaintSelectors Game Objects and passed onto the painter
/// which has to convert the potential blessedGround script to a TerrainTile
/// </summary>
public class BlessedGround : MonoBehaviour, ITileType, IBuyableTile
{
    /// <summary>
    /// Shown to the UI through SpiritName, so blessed ground can sit in the same selector lists as
    /// towers.
    /// </summary>
    public string label;
    public bool walkable;
    public bool buildable;
    public int soulCost;

    public string SpiritName
    {
        get { return label; }
    }

    public bool Walkable
    {
        get { return walkable; }
        set { walkable = value; }
    }

    public bool Buildable
    {
        get { return buildable; }
        set { buildable = value; }
    }
    /// <summary>
    /// Unlike BuildingTile, this cost is returned as set, with no difficulty scaling or rounding.
    /// </summary>
    public int SoulCost
    {
        get { return soulCost; }
        set { soulCost = value; }
    }
}
