using UnityEngine;

/// <summary>
/// One tile of the hex map: its cube index, its terrain and building, its blessing state, and the
/// path costs that Pathfinder writes on it during a search.
/// </summary>
public class HexTile : MonoBehaviour
{
    public CubeIndex index;
    public TerrainTile terrainData;
    public BuildingTile buildingTile;
    public bool isInactive;
    public bool isBlessed;
    public bool blessingIsDivine;
    // Walkability saved before a path check blocks the tile, restored by PathChecker.ResetTile.
    public bool walkableCheck;
    public int blessingCostModifier;
    public IMovementEffect moveEffect;
    public PlacementBonusUI placementUI;
    public EnemyContainer enemyContainer;

    // Path search values, rewritten by every Pathfinder search that reaches this tile.
    public int GCost { get; set; }
    public int HCost { get; set; }
    public int FCost => GCost + HCost;
    public HexTile Parent { get; set; }

    /// <summary>
    /// Enemies walk the tile when its terrain allows it and nothing standing on it blocks them.
    /// </summary>
    public bool Walkable => terrainData != null && terrainData.walkable && (buildingTile == null || buildingTile.walkable);

    /// <summary>
    /// The tile is added after the container on the same object has woken, so it hands itself over.
    /// </summary>
    private void Awake()
    {
        enemyContainer = GetComponent<EnemyContainer>();
        if (enemyContainer != null)
        {
            enemyContainer.hexTile = this;
        }
    }

    /// <summary>
    /// Builds a flat hexagon in the XZ plane: a centre vertex and six corners, the first corner on
    /// the x axis for flat tiles and 30 degrees round for pointy ones.
    /// </summary>
    public static void GetHexMesh(float radius, HexOrientation orientation, ref Mesh mesh)
    {
        mesh = new Mesh();
        Vector3[] verts = new Vector3[7];
        int[] tris = new int[18];
        float start = orientation == HexOrientation.Flat ? 0f : 30f;
        for (int i = 0; i < 6; i++)
        {
            float angle = (start + 60f * i) * Mathf.Deg2Rad;
            verts[i + 1] = new Vector3(radius * Mathf.Cos(angle), 0f, radius * Mathf.Sin(angle));
            // Clockwise seen from above, so the face points up.
            tris[i * 3] = 0;
            tris[i * 3 + 1] = (i + 1) % 6 + 1;
            tris[i * 3 + 2] = i + 1;
        }
        mesh.vertices = verts;
        mesh.triangles = tris;
    }

    /// <summary>
    /// Returns the grid tile whose centre is nearest the position on the ground plane, or null on an
    /// empty grid. skipInactive leaves out inactive tiles; skipUnwalkable leaves out tiles enemies
    /// cannot stand on (a gravity bomb pulls enemies there and paths them on from it).
    /// </summary>
    public static HexTile GetClosestTileFrom(Vector3 position, bool skipInactive = false, bool skipUnwalkable = false)
    {
        HexTile closest = null;
        float best = float.MaxValue;
        foreach (HexTile tile in HexGrid.inst.grid.Values)
        {
            if ((skipInactive && tile.isInactive) || (skipUnwalkable && !tile.Walkable)) { continue; }
            Vector3 offset = tile.transform.position - position;
            float distance = offset.x * offset.x + offset.z * offset.z;
            if (distance < best)
            {
                best = distance;
                closest = tile;
            }
        }
        return closest;
    }
}
