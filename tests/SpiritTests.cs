/*
 * Drives a loaded level through scripted keys, clicks, hovers and waits on a Session, then checks
 * both live game objects (tiles, spirits, upgrade handlers, the soul count, the blesser) and the
 * text that the "screen" command returns. Every test opens its own Level, which starts with 200
 * souls and three blessings. The Place helper is the shared first step: it blesses the centre and
 * puts the first spirit, a Forest, there. Screen lines are matched as "Label: value", often with
 * localization keys as the values.
 */
using static SpiritLevel;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Blessing tiles, placing, selecting (its stats and upgrade tree), upgrading and selling spirits, and a spirit attacking enemies, in a loaded level.</summary>
public class SpiritTests
{
    /// <summary>
    /// Hex name used by click commands. The same tile is read back as Tile(0, 0), which takes the
    /// first two cube coordinates, so Hex[1,-1,0] is Tile(1, -1).
    /// </summary>
    const string Centre = "Hex[0,0,0]";


    /// <summary>
    /// Live soul count read straight from the resource manager, so asserts do not depend on the
    /// screen text.
    /// </summary>
    static int Souls => ResourceManager.I.souls.Count;

    /// <summary>Blesses the centre tile and places the first spirit on it.</summary>
    static void Place(Session s) => s.Run("key PlaceBlessings", "click " + Centre, "key SelectSpirit1", "click " + Centre, "wait 1");

    [Fact]
    public void BlessingATileSpendsABlessingAndUnblessingRefundsIt()
    {
        using var s = Level();
        string screen = s.Run("key PlaceBlessings", "click " + Centre, "wait 1", "screen");
        Assert.True(Tile(0, 0).isBlessed);
        // Blessing also marks the tile unwalkable, and unblessing below must make it walkable
        // again.
        Assert.False(Tile(0, 0).terrainData.walkable);
        // Three blessings at the start, one spent here; unblessing brings the count back to 3.
        Assert.Contains("Blessings Text: 2", screen);

        screen = s.Run("key RemoveBlessings", "click " + Centre, "wait 1", "screen");
        Assert.False(Tile(0, 0).isBlessed);
        Assert.True(Tile(0, 0).terrainData.walkable);
        Assert.Contains("Blessings Text: 3", screen);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void ASelectedSpiritIsPlacedOnABlessedTileForItsSouls()
    {
        using var s = Level();
        Assert.Equal(200, Souls);
        string screen = s.Run("key PlaceBlessings", "click " + Centre, "click Forest Button", "wait 1", "screen");
        Assert.Contains("Spirit Preview Name: SPIRITS.FOREST.TITLE", screen);
        Assert.Contains("Forest Cost: 50", screen);
        // With the Forest still selected from the bar, a click on the blessed tile places it.
        s.Run("click " + Centre, "wait 1");
        BuildingTile spirit = Tile(0, 0).buildingTile;
        Assert.NotNull(spirit);
        Assert.Equal("Forest", spirit.spiritName);
        // Spirit and tile reference each other both ways.
        Assert.Same(Tile(0, 0), spirit.myTile);
        // The 50 shown in the preview is Scenes.ForestCost, so 200 - 50 leaves the 150 on screen.
        Assert.Equal(200 - Scenes.ForestCost, Souls);
        Assert.Contains("Souls Text: 150", s.Run("screen"));
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void SelectingAPlacedSpiritShowsItsUpgradesAndBuyingOnePaysAndAdvancesTheTree()
    {
        using var s = Level();
        Place(s);
        string screen = s.Run("click " + Centre, "wait 1", "screen");
        Assert.Contains("Upgrade Title: SPIRITS.FOREST.TITLE", screen);
        Assert.Contains("Upgrade 1 Title: Forest Tier 1 1", screen);
        // Before any upgrade the resale equals the 50-soul price.
        Assert.Contains("Resale Text: 50", screen);

        UpgradeHandler handler = Tile(0, 0).buildingTile.upgradeHandler;
        // Base damage is 5 before upgrading. The first upgrade costs 50 and raises it to 7, and
        // the resale grows by that price to 100.
        Assert.Equal(5, handler.damageGroup.baseFinalValue);
        screen = s.Run("click Upgrade 1 Buy Button", "wait 1", "screen");
        Assert.Equal(150 - 50, Souls);
        Assert.Equal(7, handler.damageGroup.baseFinalValue);
        // After a purchase the first button offers the next tier's first upgrade.
        Assert.Contains("Upgrade 1 Title: Forest Tier 2 1", screen);
        Assert.Contains("Resale Text: 100", screen);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void ASelectedSpiritShowsItsStatsAndItsUpgradeTreeWhoseStatsFollowAnUpgrade()
    {
        using var s = Level();
        Place(s);
        string screen = s.Run("click " + Centre, "key OpenUpgradeTree", "wait 1", "screen");
        Assert.Contains("Upgrade Tree Name: SPIRITS.FOREST.TITLE", screen);
        // The tree lists every tier, here down to tier 3's third upgrade, and one preview per
        // element.
        Assert.Contains("Tier 3 3 Label: Forest Tier 3 3", screen);
        Assert.Contains("Fire Preview Label: SPIRITS.FOREST.FIRE", screen);
        Assert.Contains("Tree Stat 1 Name: Base Damage", screen);
        Assert.Contains("Tree Stat 1 Value: 5", screen);
        // Hovering an element preview shows that element's bonus per tier.
        screen = s.Run("hover Wind Preview", "wait 1", "screen");
        Assert.Contains("Hellement Bonus Title: SPIRITS.FOREST.WIND", screen);
        Assert.Contains("Hellement Bonus Tier 3: Wind tier 3: +3 damage", screen);
        // Hovering an upgrade node shows its name, cost key and effect.
        screen = s.Run("hover Tier 1 2", "wait 1", "screen");
        Assert.Contains("Upgrade Hover Title: Forest Tier 1 2", screen);
        Assert.Contains("Upgrade Hover Cost: UI.UPGRADETREE.SOULCOST", screen);
        Assert.Contains("Upgrade Hover Description: Forest Tier 1 2 adds 4 damage", screen);

        // ResetMode leaves the tree so that the centre click selects the spirit again. After the
        // 50-soul upgrade, both the spirit panel and the tree report damage 7.
        screen = s.Run("key ResetMode", "wait 1", "click " + Centre, "click Upgrade 1 Buy Button", "wait 1", "screen");
        Assert.Contains("Spirit Stat 1 Label: SPIRITSTATS.DAMAGE.LABEL", screen);
        Assert.Contains("Spirit Stat 1 Value: 7", screen);
        Assert.Contains("Tree Stat 1 Value: 7", s.Run("key OpenUpgradeTree", "wait 1", "screen"));
        // The tree opened from the bar is the unplaced spirit's, with its base stats.
        screen = s.Run("key ResetMode", "wait 1", "click Forest Button", "key OpenUpgradeTree", "wait 1", "screen");
        Assert.Contains("Upgrade Tree Name: SPIRITS.FOREST.TITLE", screen);
        Assert.Contains("Tree Stat 1 Value: 5", screen);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void SellingASpiritRefundsItsPriceAndUpgradesAndKeepsTheBlessing()
    {
        using var s = Level();
        Place(s);
        s.Run("click " + Centre, "click Upgrade 2 Buy Button", "wait 1");
        // Upgrade 2 costs 60, leaving 200 - 50 - 60 = 90.
        Assert.Equal(200 - Scenes.ForestCost - 60, Souls);
        s.Run("click Sell Button", "wait 1");
        // Selling returns all 110 spent, back to the starting 200.
        Assert.Equal(200, Souls);
        Assert.Null(Tile(0, 0).buildingTile);
        Assert.True(Tile(0, 0).isBlessed);
        // No BuildingTile anywhere still points at a tile, so the sold spirit keeps no link to
        // one.
        Assert.DoesNotContain(Object.FindObjectsOfType<BuildingTile>(), b => b.myTile != null);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void PlacementIsRefusedOnUnblessedTilesOnTakenTilesAndWithoutEnoughSouls()
    {
        using var s = Level();
        // Without a blessing the click places nothing and costs nothing.
        s.Run("key SelectSpirit1", "click " + Centre, "wait 1");
        Assert.Null(Tile(0, 0).buildingTile);
        Assert.Equal(200, Souls);

        Place(s);
        BuildingTile first = Tile(0, 0).buildingTile;
        // A second placement on an occupied tile keeps the first spirit and charges nothing.
        s.Run("key SelectSpirit1", "click " + Centre, "wait 1");
        Assert.Same(first, Tile(0, 0).buildingTile);
        Assert.Equal(150, Souls);

        // Five souls short of a Forest: the blessing still goes through, but the placement is
        // refused and no souls are taken.
        ResourceManager.I.souls.SetTo(Scenes.ForestCost - 5);
        s.Run("key PlaceBlessings", "click Hex[1,-1,0]", "key SelectSpirit1", "click Hex[1,-1,0]", "wait 1");
        Assert.True(Tile(1, -1).isBlessed);
        Assert.Null(Tile(1, -1).buildingTile);
        Assert.Equal(Scenes.ForestCost - 5, Souls);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void BlessingsRunOutAndATileWithASpiritCannotBeUnblessed()
    {
        using var s = Level();
        Place(s);
        // Place already used one of the three blessings, so only the first two of these three
        // clicks succeed.
        s.Run("key PlaceBlessings", "click Hex[1,-1,0]", "click Hex[0,-1,1]", "click Hex[-1,0,1]", "wait 1");
        Assert.True(Tile(1, -1).isBlessed);
        Assert.True(Tile(0, -1).isBlessed);
        Assert.False(Tile(-1, 0).isBlessed);
        Assert.Equal(0, TileBlesser.I.blessingsLeft);

        // A tile holding a spirit keeps its blessing, and no blessing is refunded.
        s.Run("key RemoveBlessings", "click " + Centre, "wait 1");
        Assert.True(Tile(0, 0).isBlessed);
        Assert.Equal(0, TileBlesser.I.blessingsLeft);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void UpgradesCannotBeBoughtWithoutTheirCostOrOnceTheirTierIsTaken()
    {
        using var s = Level();
        Place(s);
        // Buying tier 1's first upgrade costs 50, taking souls from 150 to 100, and locks the
        // other two upgrades of that tier.
        s.Run("click " + Centre, "click Upgrade 1 Buy Button", "wait 1");
        Assert.Equal(100, Souls);
        UpgradeTier tier1 = Tile(0, 0).buildingTile.upgradeHandler.tree.upgradeTiers[0];
        Assert.True(tier1.upgrades[0].purchased);
        Assert.True(tier1.upgrades[1].locked && tier1.upgrades[2].locked);

        // With 95 souls the next upgrade under the first button stays unbought and no souls go, so
        // that upgrade costs more than 95.
        ResourceManager.I.souls.SetTo(95);
        s.Run("click Upgrade 1 Buy Button", "wait 1");
        Assert.Equal(95, Souls);
        Assert.False(Tile(0, 0).buildingTile.upgradeHandler.tree.upgradeTiers[1].upgrades[0].purchased);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void APlacedSpiritShootsEnemiesInItsRange()
    {
        using var s = Level();
        Place(s);
        TowerDamageTracker tracker = Tile(0, 0).buildingTile.upgradeHandler.damageTracker;
        // Hits at the Forest's base damage of 5 add up in steps of 5, so after two seconds of the
        // wave the total is a non-zero multiple of 5.
        s.Run("key StartWave", "wait 2");
        Assert.True(tracker.totalDamage >= 5, "damage dealt: " + tracker.totalDamage);
        Assert.Equal(0, tracker.totalDamage % 5);
        Assert.Empty(s.Errors);
    }
}
