using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Singleton component that builds the tile map, stores it keyed by cube index, and answers lookups
/// on it. If a second instance wakes, it destroys its own GameObject.
/// </summary>
public class HexGrid : MonoBehaviour
{
    // Singleton instance
    public static HexGrid inst;

    //Controls
    public HexOrientation hexOrientation = HexOrientation.Flat;
    public MapShape mapShape;
    public int mapWidth;
    public int mapHeight;

    // Set the hex radius in the scene via the inspector
    public float hexRadius = 1;

    // Private variables
    [HideInInspector, SerializeField] private CubeIndexTileDictionary _grid= null;
    /// <summary>
    /// This grid instance stores the current grid being looked at, check this
    /// for results and iterations on the grid
    /// </summary>
    public IDictionary<CubeIndex, HexTile> grid { get { return _grid; } set { _grid.CopyFrom(value); } }

    public HexTile homeBaseTile;
    public TerrainBuilder terrainBuilder;

    //<DONT DELETE>
    /** This directions array stores the cube direction offsets so you can
     *  iterate on this and compute neighbour indices
     */
    private CubeIndex[] directions = {
        new CubeIndex(+1, -1, 0), new CubeIndex(+1, 0, -1), new CubeIndex(0, +1, -1),
        new CubeIndex(-1, +1, 0), new CubeIndex(-1, 0, +1), new CubeIndex(0, -1, +1)
    };

    /// <summary>
    /// Rebuilds the whole grid from mapShape, mapWidth, mapHeight and hexOrientation. The type
    /// setter is fetched first because tileSetter is not serialized and can be null here. Old tiles
    /// are cleared before generating because grid.Add throws on an index that is already present.
    /// </summary>
    public void GenerateGrid()
    {
        //Editor Functionality
        GetTypeSetter();

        // Clear the grid. Destroy old grid objects
        ClearGrid();

        // Grab or create the hex mesh
        GetMesh();

        switch (mapShape)
        {
            case MapShape.Hexagon:
                GenHexShape();
                break;
            case MapShape.Rectangle:
                GenRectShape();
                break;
            case MapShape.Parrallelogram:
                GenParrallShape();
                break;
            case MapShape.Triangle:
                GenTriShape();
                break;
        }
    }

    public void ClearGrid()
    {
        // DestroyImmediate also works outside play mode, where this runs from the editor context
        // menu. The dictionary is emptied afterwards so it holds no destroyed tiles.
        foreach (var element in grid)
        {
            DestroyImmediate(element.Value.gameObject);
        }
        grid.Clear();
    }

    private void Awake()
    {
        if (inst != null && inst != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            inst = this;
        }
    }

    private Mesh hexMesh;
    /// <summary>
    /// Creates a new hexagon mesh on the spot
    /// </summary>
    private void GetMesh()
    {
        hexMesh = null;
        HexTile.GetHexMesh(hexRadius, hexOrientation, ref hexMesh);
    }

    /// <summary>
    /// Fills every cube index whose three coordinates all lie within mapSize of the origin. That
    /// gives 3n(n+1)+1 tiles; mapSize 2 gives 19.
    /// </summary>
    private void GenHexShape()
    {
        Debug.Log("Generating hexagonal shaped grid...");
        HexTile tile;
        Vector3 pos = Vector3.zero;
        // The larger of width and height is used as the radius, and the other is ignored.
        int mapSize = Mathf.Max(mapWidth, mapHeight);
        for (int x = -mapSize; x <= mapSize; x++)
        {
            // Clamping y this way keeps z = -x - y inside [-mapSize, mapSize] as well.
            int minY = Mathf.Max(-mapSize, -x - mapSize);
            int maxY = Mathf.Min(mapSize, -x + mapSize);
            for (int y = minY; y <= maxY; y++)
            {
                switch (hexOrientation)
                {
                    case HexOrientation.Pointy:
                        // Converts axial coordinates to world space. Pointy rows are 1.5 radii
                        // apart, and each row shifts half a hex width. With radius 1, [1,2,-3]
                        // sits at x = 1.732 * 2 = 3.46, z = 3.
                        pos.x = (hexRadius * Mathf.Sqrt(3)) * (x + y / 2f);
                        pos.z = (hexRadius * 3f / 2) * y;
                        break;
                    case HexOrientation.Flat:
                        // Flat hexes swap the roles: columns are 1.5 radii apart, and each column
                        // shifts half a hex height in z.
                        pos.x = (hexRadius * 3f / 2) * x;
                        pos.z = (hexRadius * Mathf.Sqrt(3)) * (y + x / 2f);
                        break;
                }
                tile = CreateHexGO(pos, "Hex" + "[" + x + "," + y + "," + (-x - y) + "]");
                tile.index = new CubeIndex(x, y, -x - y);
                grid.Add(tile.index, tile);
            }
        }
    }

    /// <summary>
    /// Produces a block of mapWidth by mapHeight tiles.
    /// </summary>
    private void GenRectShape()
    {
        HexTile tile;
        Vector3 pos = Vector3.zero;
        
        switch (hexOrientation)
        {
            case HexOrientation.Pointy:
                for (int y = 0; y < mapHeight; y++)
                {
                    // Shifting each row's starting x by half the row number undoes the slant of
                    // axial coordinates, so the rows line up as a rectangle. For y = 3 the offset
                    // is 1, and x runs from -1 to mapWidth - 2.
                    int offSet = y >> 1;
                    for (int x = -offSet; x < mapWidth - offSet; x++)
                    {
                        pos.x = (hexRadius * Mathf.Sqrt(3)) * (x + y / 2f);
                        pos.z = (hexRadius * 3f / 2) * y;
                        tile = CreateHexGO(pos, "Hex" + "[" + x + "," + y + "," + (-x - y) + "]");
                        tile.index = new CubeIndex(x, y, -x - y);
                        grid.Add(tile.index, tile);
                    }
                }
                break;


            case HexOrientation.Flat:
                for (int x = 0; x < mapWidth; x++)
                {
                    // Same correction for flat hexes, applied per column to y.
                    int offSet = x >> 1;
                    for (int y = -offSet; y < mapHeight - offSet; y++)
                    {
                                pos.x = (hexRadius * 3f / 2) * x;
                                pos.z = (hexRadius * Mathf.Sqrt(3)) * (y + x / 2f);                             
                        tile = CreateHexGO(pos, "Hex" + "[" + x + "," + y + "," + (-x - y) + "]");
                        tile.index = new CubeIndex(x, y, -x - y);
                        grid.Add(tile.index, tile);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Both loops are inclusive, so this builds (mapWidth + 1) * (mapHeight + 1) tiles; width 2 and
    /// height 3 give 12.
    /// </summary>
    private void GenParrallShape()
    {
        Debug.Log("Generating parrellelogram shaped grid...");

        HexTile tile;
        Vector3 pos = Vector3.zero;

        for (int x = 0; x <= mapWidth; x++)
        {
            for (int y = 0; y <= mapHeight; y++)
            {
                switch (hexOrientation)
                {
                    case HexOrientation.Pointy:
                        pos.x = (hexRadius * Mathf.Sqrt(3)) * (x + y / 2f);
                        pos.z = (hexRadius * 3f / 2) * y;
                        break;
                    case HexOrientation.Flat:
                        pos.x = (hexRadius * 3f / 2) * x;
                        pos.z = (hexRadius * Mathf.Sqrt(3)) * (y + x / 2f);
                        break;
                }
                tile = CreateHexGO(pos, "Hex" + "[" + x + "," + y + "," + (-x - y) + "]");
                tile.index = new CubeIndex(x, y, -x - y);
                grid.Add(tile.index, tile);
            }
        }
    }

    /// <summary>
    /// Fills x, y &gt;= 0 with x + y &lt;= mapSize, giving (n + 1)(n + 2) / 2 tiles; mapSize 3
    /// gives 10.
    /// </summary>
    private void GenTriShape()
    {
        Debug.Log("Generating triangular shaped grid...");
        HexTile tile;
        Vector3 pos = Vector3.zero;

        int mapSize = Mathf.Max(mapWidth, mapHeight);
        for (int x = 0; x <= mapSize; x++)
        {
            for (int y = 0; y <= mapSize - x; y++)
            {
                switch (hexOrientation)
                {
                    case HexOrientation.Pointy:
                        pos.x = (hexRadius * Mathf.Sqrt(3)) * (x + y / 2f);
                        pos.z = (hexRadius * 3f / 2) * y;
                        break;
                    case HexOrientation.Flat:
                        pos.x = (hexRadius * 3f / 2) * x;
                        pos.z = (hexRadius * Mathf.Sqrt(3)) * (y + x / 2f);
                        break;
                }
                tile = CreateHexGO(pos, "Hex" + "[" + x + "," + y + "," + (-x - y) + "]");
                tile.index = new CubeIndex(x, y, -x - y);
                grid.Add(tile.index, tile);
            }
        }
    }

    /// <summary>
    /// Requires tileSetter and terrainBuilder to be set. The position is applied before parenting,
    /// and assigning transform.parent keeps the world position, so postion ends up as a world
    /// position. Every new tile starts inactive, and the map loader assigns real types afterwards.
    /// </summary>
    private HexTile CreateHexGO(Vector3 postion, string name)
    {
        GameObject hex = tileSetter.SetHexType();
        hex.name = name;
        hex.transform.localPosition = postion;
        hex.transform.parent = this.transform;
        HexTile tile = hex.AddComponent<HexTile>();
        hex.AddComponent<PaintableTile>();
        terrainBuilder.SetTile(tile, TerrainBuilder.BuildAction.SetInactiveTile);
        return tile;
    }

    // Helper functions for the grid to get tiles
    /// <summary>
    /// Returns the tile on the grid stored at that the index
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public HexTile TileAt(CubeIndex index)
    {
        if (grid.ContainsKey(index))
            return grid[index];
        return null;
    }
    /// <summary>
    /// Overload of TileAt. Makes a new CubeIndex from the params and
    /// calls TileAt. Returns null if no tile.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    /// <returns></returns>
    public HexTile TileAt(int x, int y, int z)
    {
        return TileAt(new CubeIndex(x, y, z));
    }
    /// <summary>
    /// Overload of TileAt. Makes a new CubeIndex from the params and
    /// calls TileAt. Returns null if no tile.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="z"></param>
    /// <returns></returns>
    public HexTile TileAt(int x, int z)
    {
        return TileAt(new CubeIndex(x, z));
    }

    //---------------------------------------------
    // Neighbours
    //---------------------------------------------
    /// <summary>
    /// Returns a list of neighbours around this tile. 
    /// If the tile is to the edge of the grid, it will return
    /// a list of length 1-5.
    /// </summary>
    /// <param name="tile"></param>
    /// <returns></returns>
    public List<HexTile> Neighbours(HexTile tile)
    {
        List<HexTile> listToBeReturned = new List<HexTile>();
        // A null tile, such as a TileAt miss in the overloads below, gives an empty list rather
        // than an exception.
        if (tile == null) return listToBeReturned;

        CubeIndex index;

        // Direction i and direction i + 3 are opposite each other.
        for (int i = 0; i < 6; i++)
        {
            index = tile.index + directions[i];
            // Inactive tiles are included here, unlike in TilesInRange.
            if (grid.ContainsKey(index))
                listToBeReturned.Add(grid[index]);
        }
        return listToBeReturned;
    }
    /// <summary>
    /// This one adds to the old list you give it, you can clear it too.
    /// If you pass a 0 capacity list it allocates memory
    /// as usual. hopefully this shouldnt be called too often.
    /// </summary>
    /// <param name="tile"></param>
    /// <param name="list"></param>
    public void Neighbours(HexTile tile, List<HexTile> list)
    {
        // The list is not cleared; results are appended after whatever it already holds. A null
        // tile leaves the list untouched.
        if (tile == null) return;

        CubeIndex index;

        for (int i = 0; i < 6; i++)
        {
            index = tile.index + directions[i];
            if (grid.ContainsKey(index))
                list.Add(grid[index]);
        }
    }
    /// <summary>
    /// Overload of Neighbours using a cube index to get the
    /// tile in question
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public List<HexTile> Neighbours(CubeIndex index)
    {
        return Neighbours(TileAt(index));
    }
    /// <summary>
    /// Overload of Neighbours using three ints to find the
    /// tile in question
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    /// <returns></returns>
    public List<HexTile> Neighbours(int x, int y, int z)
    {
        return Neighbours(TileAt(x, y, z));
    }
    /// <summary>
    /// Overload of Neighbours using two ints to find the tile
    /// in question
    /// </summary>
    /// <param name="x"></param>
    /// <param name="z"></param>
    /// <returns></returns>
    public List<HexTile> Neighbours(int x, int z)
    {
        return Neighbours(TileAt(x, z));
    }

    //---------------------------------------------
    // TilesInRange
    //---------------------------------------------
    /// <summary>
    /// Returns a list of active tiles within a certain range from the center 
    /// tile, including the center. range = 1 returns the center and its
    /// neighbours (7 tiles), 2 would return 19 tiles, 3 would return 37 tiles.
    /// </summary>
    /// <param name="center"></param>
    /// <param name="range"></param>
    /// <returns></returns>
    public List<HexTile> TilesInRange(HexTile center, int range)
    {
        List<HexTile> listToBeReturned = new List<HexTile>();
        if (center == null) return listToBeReturned;

        // Walks the cube offsets within range, using the same bounds as GenHexShape. Range 0
        // yields only the center, and a negative range yields nothing. Inactive tiles, the center
        // included, are left out.
        for (int x = -range; x <= range; x++)
        {
            int minY = Mathf.Max(-range, -x - range);
            int maxY = Mathf.Min(range, -x + range);
            for (int y = minY; y <= maxY; y++)
            {
                CubeIndex index = new CubeIndex(x, y, -x - y) + center.index;
                if (grid.ContainsKey(index))
                {
                    HexTile retTile = grid[index];
                    if (!retTile.isInactive)
                        listToBeReturned.Add(retTile);
                }

            }
        }

        return listToBeReturned;
    }
    /// <summary>
    /// Returns a list of active tiles within a certain range from the center 
    /// tile, including the center. range = 1 returns the center and its
    /// neighbours (7 tiles), 2 would return 19 tiles, 3 would return 37 tiles. This overload uses the
    /// given list to add the neighbours to, rather than allocating new memory per call.
    /// </summary>
    /// <param name="center"></param>
    /// <param name="range"></param>
    /// <param name="ret"></param>
    public void TilesInRange(HexTile center, int range, List<HexTile> ret)
    {
        if (center == null) return;

        // Same walk as above; results are appended to ret without clearing it.
        for (int x = -range; x <= range; x++)
        {
            int minY = Mathf.Max(-range, -x - range);
            int maxY = Mathf.Min(range, -x + range);
            for (int y = minY; y <= maxY; y++)
            {
                CubeIndex index = new CubeIndex(x, y, -x - y) + center.index;
                if (grid.ContainsKey(index))
                {
                    HexTile retTile = grid[index];
                    if (!retTile.isInactive)
                        ret.Add(retTile);
                }
            }
        }
    }
    /// <summary>
    /// Overload of TilesInRange using a cube index to get the
    /// tile in question
    /// </summary>
    /// <param name="index"></param>
    /// <param name="range"></param>
    /// <returns></returns>
    public List<HexTile> TilesInRange(CubeIndex index, int range)
    {
        return TilesInRange(TileAt(index), range);
    }
    /// <summary>
    /// Overload of TilesInRange using three ints to find the
    /// tile in question
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    /// <param name="range"></param>
    /// <returns></returns>
    public List<HexTile> TilesInRange(int x, int y, int z, int range)
    {
        return TilesInRange(TileAt(x, y, z), range);
    }
    /// <summary>
    /// Overload of TilesInRange using two ints to find the tile
    /// in question
    /// </summary>
    /// <param name="x"></param>
    /// <param name="z"></param>
    /// <param name="range"></param>
    /// <returns></returns>
    public List<HexTile> TilesInRange(int x, int z, int range)
    {
        return TilesInRange(TileAt(x, z), range);
    }

    //---------------------------------------------
    // Distance
    //---------------------------------------------
    /// <summary>
    /// Returns the distance between two indices in a grid
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public int Distance(CubeIndex a, CubeIndex b)
    {
        // Indices need not be in the grid; only their coordinates are used.
        return (Mathf.Abs(a.x - b.x) + Mathf.Abs(a.y - b.y) + Mathf.Abs(a.z - b.z));
    }
    /// <summary>
    /// Overload of Distance, using two tiles instead of two indices
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public int Distance(HexTile a, HexTile b)
    {
        // Both tiles must be non-null.
        return Distance(a.index, b.index);
    }
    //</DONT DELETE>

    [ContextMenu("Get Type Setter")]
    public void GetTypeSetter()
    {
        // Called at the start of GenerateGrid because tileSetter is private and not serialized, so
        // Unity does not keep it across reloads.
        tileSetter = GetComponent<TileTypeSetter>();
    }
    TileTypeSetter tileSetter;

}
