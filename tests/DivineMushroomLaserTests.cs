using static SpiritLevel;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The Divine (its spirit and beam only on divine-beam tiles, the beam's damage, Divine Ground), the Mushroom (trap placement,
/// spores, trap releases), the Laser (beam and damage ramp) and the damage statistics the upgrade panel shows.
/// </summary>
public class DivineMushroomLaserTests
{


    static string Place(Session s, string hex) => s.Run("key PlaceBlessings", "click " + hex, "key SelectSpirit4", "click " + hex, "wait 0.5", "screen");

    /// <summary>Starts the wave and holds its two grunts on the given tile.</summary>
    static List<Enemy> HoldGruntsOn(Session s, HexTile tile)
    {
        s.Run("key StartWave", "wait 1.2");
        List<Enemy> grunts = Enemies();
        foreach (Enemy e in grunts)
        {
            e.movement.crowdControl.AddStun(30f);
            e.transform.position = tile.transform.position;
        }
        return grunts;
    }

    [Fact]
    public void TheDivineIsPlacedThenItsBeamOnAPickedTileHitsEnemiesAroundIt()
    {
        using var s = Level(5);
        Place(s, "Hex[2,0,-2]");
        var handler = Spirit(2, 0).GetComponentInChildren<DivineBeamHandler>();
        Assert.Empty(handler.beams);
        Assert.Same(InputStateManager.divineBeamState, InputStateManager.currentState);   // the beam is picked at once
        s.Run("click Hex[-1,0,1]", "wait 0.5");
        Assert.Same(Tile(-1, 0), handler.beams.Single().tile);
        Assert.Same(InputStateManager.selectingState, InputStateManager.currentState);

        List<Enemy> grunts = HoldGruntsOn(s, Tile(-1, 1));   // next to the beam's tile
        s.Run("wait 2");
        Assert.All(grunts, e => Assert.InRange(e.health.currentHealth, 20 - 2 * 5, 20 - 2 * 3));   // 2 damage, 2 a second
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void TheDivineAndItsBeamFitOnlyDivineBeamTiles()
    {
        using var s = Level(5);
        // Next to the spawn: refused; in the middle of this small map: no beam tile would be left.
        Assert.Contains("UI.TOOLTIPS.DIVINEPLACEMENT", Place(s, "Hex[-1,1,0]"));
        Assert.Null(Spirit(-1, 1));
        Assert.Contains("UI.TOOLTIPS.DIVINEOUTOFTILES", Place(s, "Hex[0,0,0]"));
        Assert.Null(Spirit(0, 0));

        Place(s, "Hex[2,0,-2]");
        var handler = Spirit(2, 0).GetComponentInChildren<DivineBeamHandler>();
        // The beam needs three steps from its spirit and two from a spawn; the picker stays open until a beam tile is clicked.
        Assert.Equal(new[] { "Hex[-2,0,2]", "Hex[-1,-1,2]", "Hex[-1,0,1]", "Hex[0,-2,2]", "Hex[0,-1,1]", "Hex[1,-2,1]" }.OrderBy(n => n),
            BeamTileManager.validTiles.Select(t => t.name).OrderBy(n => n));
        s.Run("click Hex[0,0,0]", "click Hex[-1,1,0]", "key ResetMode", "wait 0.5");
        Assert.Empty(handler.beams);
        Assert.Same(InputStateManager.divineBeamState, InputStateManager.currentState);
        s.Run("click Hex[0,-2,2]", "wait 0.5");
        Assert.Same(Tile(0, -2), handler.beams.Single().tile);
        // That beam leaves no beam tile on this small map, so the beam mover refuses to move it.
        Assert.Empty(BeamTileManager.validTiles);
        Assert.Contains("UI.TOOLTIPS.NOTENOUGHBEAMTILES", s.Run("click Hex[2,0,-2]", "key MoveSpiritAccessory", "click Hex[-2,0,2]", "wait 0.5", "screen"));
        Assert.Same(Tile(0, -2), handler.beams.Single().tile);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void DivineGroundGivesTheSpiritsUnderTheBeamItsDamage()
    {
        using var s = Level(5);
        Place(s, "Hex[2,0,-2]");
        s.Run("click Hex[0,-1,1]", "wait 0.5");
        s.Run("key PlaceBlessings", "click Hex[0,-2,2]", "click Hex[1,1,-2]", "key SelectSpirit1", "click Hex[0,-2,2]", "key SelectSpirit1", "click Hex[1,1,-2]", "wait 0.5");
        s.Run("click Hex[2,0,-2]", "click Upgrade 1 Buy Button", "wait 0.5");
        Assert.Equal(5 + 2, Spirit(0, -2).upgradeHandler.damageGroup.baseFinalValue);   // next to the beam
        Assert.Equal(5, Spirit(1, 1).upgradeHandler.damageGroup.baseFinalValue);        // next to the divine spirit only
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void TheMushroomPlantsATrapThatSpendsSporesOnEnemiesStandingOnIt()
    {
        using var s = Level(6);
        Place(s, "Hex[0,0,0]");
        var traps = Spirit(0, 0).GetComponentInChildren<MushroomTrapHandler>();
        Assert.Same(InputStateManager.mushroomTrapState, InputStateManager.currentState);
        s.Run("click Hex[-1,1,0]", "wait 0.5");
        MushroomTrap trap = traps.traps.Single();
        Assert.Same(Tile(-1, 1), trap.myTile);
        s.Run("click Hex[0,0,0]", "key MoveSpiritAccessory", "click Hex[1,-1,0]", "wait 0.5");
        Assert.Same(Tile(1, -1), trap.myTile);
        Assert.True(GameObject.Find("Upgrade Panel Body"));   // moving the last trap hands back to the spirit's upgrades
        s.Run("key MoveSpiritAccessory", "click Hex[-1,1,0]", "wait 0.5");

        s.Run("key StartWave");
        for (int i = 0; i < 300 && trap.sporeGenerator.sporeCount > 0; i++)
            s.Run("wait 0.02");   // the first grunt steps on the trap, which spends its one spore
        Assert.True(Spirit(0, 0).upgradeHandler.damageTracker.totalDamage >= 3);
        int grown = trap.sporeGenerator.sporesGeneratedThisWave;
        s.Run("wait 1");
        Assert.Equal(grown + 1, trap.sporeGenerator.sporesGeneratedThisWave);   // a spore a second
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void ATrapReleasesOnlyOnAGroundEnemyAndAtMostThreeSporesAtOnce()
    {
        using var s = Level(6);
        Place(s, "Hex[2,0,-2]");
        s.Run("click Hex[1,0,-1]", "wait 0.5");
        // The picker refuses the spirit's own tile and tiles beyond two steps.
        var traps = Spirit(2, 0).GetComponentInChildren<MushroomTrapHandler>();
        s.Run("click Hex[2,0,-2]", "click Hex[-1,1,0]", "wait 0.5");
        MushroomTrap trap = traps.traps.Single();
        Assert.Same(Tile(1, 0), trap.myTile);

        List<Enemy> grunts = HoldGruntsOn(s, Tile(-2, 1));   // far from the trap and out of the archer's range
        trap.sporeGenerator.ChangeCountBy(4);
        s.Run("wait 0.5");
        Assert.True(trap.sporeGenerator.sporeCount >= 5);   // nobody on the trap: nothing spent
        int[] before = null, spent = null;
        trap.sporeGenerator.onCountChange += () => before ??= grunts.Select(e => e.health.currentHealth).ToArray();
        traps.onTrapTrigger += () => spent ??= grunts.Select((e, i) => before[i] - e.health.currentHealth).ToArray();
        int spores = trap.sporeGenerator.sporeCount;
        foreach (Enemy e in grunts)
            e.transform.position = Tile(1, 0).transform.position;
        for (int i = 0; i < 100 && spent == null; i++)
            s.Run("wait 0.02");
        Assert.Equal(spores - 3, trap.sporeGenerator.sporeCount);
        Assert.Equal(new[] { 3 * 3, 3 * 3 }, spent);   // one release hits both grunts: 3 damage times 3 spores
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void TheLaserBeamsItsTargetAndItsDamageRampsOnlyWhileItKeepsAttacking()
    {
        using var s = Level(8);
        Place(s, "Hex[2,0,-2]");
        s.Run("click Hex[2,0,-2]", "click Upgrade 1 Buy Button", "wait 0.5");
        var laser = Spirit(2, 0).GetComponentInChildren<LaserVfxController>();
        var hits = new List<int>();
        Spirit(2, 0).upgradeHandler.GetComponent<OnHitHandler>().onDamageDealt += d => hits.Add(d);
        List<Enemy> grunts = HoldGruntsOn(s, Tile(1, 0));
        foreach (Enemy e in grunts)
            e.health.currentHealth = 1000;
        s.Run("wait 4");
        Assert.True(laser.mainLaserObj.activeSelf);
        Assert.Equal(4, hits.Last());   // +1 each second of attacking, up to +3
        Assert.Equal(hits.OrderBy(d => d), hits);
        Assert.All(laser.rampVfxChildren, c => Assert.True(c.activeSelf));

        foreach (Enemy e in grunts)
            e.transform.position = Tile(-2, 2).transform.position;   // out of range: it stops and the ramp drops
        s.Run("wait 1");
        Assert.False(laser.mainLaserObj.activeSelf);
        hits.Clear();
        foreach (Enemy e in grunts)
            e.transform.position = Tile(1, 0).transform.position;
        s.Run("wait 0.8");
        Assert.Equal(new[] { 1 }, hits.Distinct());
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void TheUpgradePanelShowsASpiritsTotalAndLastWaveDamage()
    {
        using var s = new Session();
        s.Run("wait 1");
        s.Run(LoadLevel);
        s.Run("key PlaceBlessings", "click Hex[0,0,0]", "key SelectSpirit1", "click Hex[0,0,0]", "key StartWave", "wait 4", "click Hex[0,0,0]", "wait 0.5");
        TowerDamageTracker tracker = Spirit(0, 0).upgradeHandler.damageTracker;
        Assert.True(tracker.totalDamage > 0);
        string screen = s.Run("screen");
        Assert.Contains("Total Damage: " + tracker.totalDamage, screen);
        Assert.Contains("Last Wave Damage: 0", screen);
        for (int i = 0; i < 60 && WaveManager.I.waveHasStarted; i++)
            s.Run("wait 0.5");
        s.Run("click Hex[0,0,0]", "wait 0.5");
        Assert.Equal(tracker.totalDamage, tracker.damageLastWave);
        Assert.Contains("Last Wave Damage: " + tracker.totalDamage, s.Run("screen"));
        Assert.Contains(tracker, GameStatTracker.I.damageTrackers);
        Assert.Empty(s.Errors);
    }
}
