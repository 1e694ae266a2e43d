using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The hex map: HexGrid generates the tiles, TerrainBuilder opens them, Pathfinder walks them.</summary>
public class MapTests
{
    static (HexGrid grid, TerrainBuilder builder) MakeGrid(MapShape shape, int width, int height)
    {
        HexGrid grid = null;
        TerrainBuilder builder = null;
        Engine.Build(() =>
        {
            var terrain = new GameObject("TerrainData");
            terrain.AddComponent<TerrainTile>().outlineObj = new GameObject("Outline");
            terrain.GetComponent<TerrainTile>().outlineObj.transform.SetParent(terrain.transform);
            Engine.MakeAsset(terrain);
            var hex = new GameObject("BaseHex");
            hex.AddComponent<EnemyContainer>();
            Engine.MakeAsset(hex);

            builder = new GameObject("TerrainBuilder").AddComponent<TerrainBuilder>();
            builder.terrainDataObj = terrain;
            var go = new GameObject("HexGrid");
            go.AddComponent<TileTypeSetter>().baseHex = hex;
            grid = go.AddComponent<HexGrid>();
            builder.hexGrid = grid;
            grid.terrainBuilder = builder;
            grid.mapShape = shape;
            grid.mapWidth = width;
            grid.mapHeight = height;
        });
        grid.GenerateGrid();
        foreach (HexTile tile in grid.grid.Values)
            builder.SetTile(tile, TerrainBuilder.BuildAction.SetStandardTile);
        return (grid, builder);
    }

    [Fact]
    public void GeneratesHexagonAndRectangleMapsAndFindsPathsAroundBlockedTiles()
    {
        using var session = new Session(boot: false);
        var (grid, _) = MakeGrid(MapShape.Hexagon, 2, 2);
        Assert.Equal(19, grid.grid.Count);
        HexTile start = grid.TileAt(-2, 0, 2), end = grid.TileAt(2, 0, -2);
        Assert.Same(start, start.enemyContainer.hexTile);

        var straight = Pathfinder.FindPathFrom(start, end);
        Assert.Equal(5, straight.Count);
        Assert.Same(end, straight.Last());

        grid.TileAt(0, 0, 0).terrainData.walkable = false;
        var detour = Pathfinder.FindPathFrom(start, end);
        Assert.DoesNotContain(grid.TileAt(0, 0, 0), detour);
        Assert.True(detour.Count > straight.Count);

        foreach (HexTile t in grid.Neighbours(end))
            t.terrainData.walkable = false;
        Assert.Null(Pathfinder.FindPathFrom(start, end));
        Assert.Empty(session.Errors);
    }

    [Fact]
    public void GeneratesRectangleMap()
    {
        using var session = new Session(boot: false);
        var (grid, _) = MakeGrid(MapShape.Rectangle, 4, 3);
        Assert.Equal(12, grid.grid.Count);
        Assert.Equal(4, Pathfinder.FindPathFrom(grid.TileAt(0, 0, 0), grid.TileAt(3, -1, -2)).Count);
    }
}
