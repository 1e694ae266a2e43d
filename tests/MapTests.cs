/*
 * Builds a level with SpiritLevel's Level helper. Checks the hex grid and the ground path held by
 * SpawnManager's first spawn, both before and after tiles are blessed.
 */
using static SpiritLevel;
using Xunit;

/// <summary>A level's hex map as play/ builds it: the tiles, and the ground path from spawn to base round blessed tiles.</summary>
public class MapTests
{
    [Fact]
    public void ALevelsHexagonMapHasAPathThatGoesRoundABlessedTile()
    {
        using var s = Level();
        // A hexagon of radius 2 holds 1 + 6 + 12 = 19 tiles.
        Assert.Equal(19, HexGrid.inst.grid.Count);
        EnemyPath path = SpawnManager.I.groundSpawns[0].enemyPath;
        Assert.Equal(5, path.path.Count);
        Assert.Contains(Tile(0, 0), path.path);

        s.Run("key PlaceBlessings", "click Hex[0,0,0]", "wait 1");
        // Blessing the centre reroutes the same EnemyPath object in place, making it longer, and
        // its last tile is still the home base.
        Assert.DoesNotContain(Tile(0, 0), path.path);
        Assert.True(path.path.Count > 5);
        Assert.Same(HexGrid.inst.homeBaseTile, path.path[^1]);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void ABlessingThatWouldCutTheSpawnOffTheBaseIsRefused()
    {
        using var s = Level();
        // The third blessing would close the last route from the spawn to the base, so it is
        // refused with a tooltip.
        string screen = s.Run("key PlaceBlessings", "click Hex[-1,2,-1]", "click Hex[-1,1,0]", "click Hex[-2,1,1]", "wait 1", "screen");
        Assert.False(Tile(-2, 1).isBlessed);
        Assert.Contains("Bottom Tooltip Text: UI.TOOLTIPS.INVALIDPATH", screen);
        Assert.Contains("Blessings Text: 1", screen);
        Assert.NotNull(Pathfinder.FindPathFrom(Tile(-2, 2), HexGrid.inst.homeBaseTile));
        Assert.Empty(s.Errors);
    }
}
