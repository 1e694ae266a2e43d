/*
 * Drives a scripted game session into Map4 and checks how its enemies behave by reading the live
 * enemy objects after timed waits. NewGame edits the saved player level and Map4 progress, then
 * clicks through the menus, so every test starts from the same fresh level. Each test then starts
 * the wave, waits, looks enemies up by label with Find, and deals damage straight through their
 * health components instead of through towers. Each test ends by asserting that the session
 * recorded no errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Map4's enemy types in a wave: a flier on the flier path, a speed aura, a spawner that splits on
/// death, a heal below half health.
/// </summary>
public class EnemyTests
{
    /// <summary>A new game of Map4 (chapter 2, opened at player level 3).</summary>
    static Session NewGame()
    {
        var s = new Session();
        // The save edits sit between this first wait and the menu clicks, so they are stored
        // before Play is pressed.
        s.Run("wait 2");
        // Loaded, changed and saved back under the same key, so the menus open with player level
        // 3.
        var prog = ES3.Load<PlayerProgData>("myPlayerProgress");
        prog.currentLevel = 3;
        ES3.Save("myPlayerProgress", prog);
        // Index 3 is the fourth level entry. Its progress record is unlocked and saved as
        // Map4ProgData so that Map4 can be clicked in the chapter 2 tab.
        var mapProg = MapProgLoader.LoadData(Scenes.Levels[3].myMapProgData);
        mapProg.isUnlocked = true;
        ES3.Save("Map4ProgData", mapProg);
        s.Run("click Play Button", "wait 2", "click Chapter 2 Tab", "wait 1", "click Map4", "wait 2", "click Imp Button", "wait 1", "click Confirm Button", "wait 3");
        return s;
    }

    /// <summary>
    /// Gives null when no live enemy has the label, and the earliest one in the collection when
    /// several share it.
    /// </summary>
    static Enemy Find(string label) => EnemyCollection.enemyCollection.FirstOrDefault(e => e.stats.enemyLabel == label);

    [Fact]
    public void AFlierRisesFollowsTheFlierPathOverABlessedTileAndCostsALife()
    {
        using var s = NewGame();
        Assert.NotNull(GameObject.Find("Flier Warning"));
        Assert.NotNull(GameObject.Find("Enemy Card 1 Flier Icon"));
        // The centre is blessed before the wave starts, so the checks below can tell the flier
        // path, which passes over it, from the runner path, which avoids it.
        s.Run("key PlaceBlessings", "click Hex[0,0,0]", "key StartWave", "wait 4.5");
        Vector3 centre = HexGrid.inst.TileAt(0, 0, 0).transform.position;
        EnemySpawner spawner = SpawnManager.I.flierSpawns.Single().spawner;
        Assert.Contains(centre, spawner.flierPath.pathVector);
        Assert.DoesNotContain(centre, spawner.runnerPath.pathVector);
        Enemy bat = Find("Bat");
        Assert.Equal(spawner.flierPath.pathVector, bat.movement.path);
        // At 4.5 seconds the bat exists and already has the flier path, but it is not yet marked
        // spawned. Another 0.6 seconds later it is, with its collider model raised to 5 (compared
        // to two decimals).
        Assert.False(bat.movement.spawned);   // still rising
        s.Run("wait 0.6");
        Assert.True(bat.movement.spawned);
        Assert.Equal(5f, bat.colliderModel.transform.localPosition.y, 2);
        // The ground-walking troll's path also avoids the blessed centre.
        Assert.DoesNotContain(centre, Find("Troll").movement.path);
        s.Run("wait 6");
        Assert.True(bat.movement.hasReachedPath);
        Assert.Contains("Lives Text: 25", s.Run("screen"));   // five enemies, the flier among them
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void ASpeedAuraSpeedsUpTheEnemiesNearItUntilItsCarrierDies()
    {
        using var s = NewGame();
        s.Run("key StartWave", "wait 1");
        Enemy captain = Find("Captain"), grunt = Find("Grunt");
        // 1.25 while the captain lives. The kill below is checked with no wait in between, so the
        // multiplier must drop back to 1 within the same call that kills the carrier.
        Assert.Equal(1.25f, grunt.movement.speedMultiplier, 3);
        captain.health.DamageBy(100, 0);
        Assert.Equal(1f, grunt.movement.speedMultiplier, 3);
        s.Run("wait 1.5");
        Assert.Equal(1f, Find("Splitter").movement.speedMultiplier, 3);   // spawned after the aura left
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void ASplitterSpawnsItsChildrenWhereItDiesAndTheWaveWaitsForThem()
    {
        using var s = NewGame();
        s.Run("key StartWave", "wait 5.2");
        // By 5.2 seconds nothing is left to spawn, so the kills below cannot be followed by later
        // spawns of the wave.
        Assert.Equal(0, EnemyCollection.leftToSpawn);
        Find("Troll").health.DamageBy(500, 0);
        Find("Bat").health.DamageBy(500, 0);
        Enemy splitter = Find("Splitter");
        Vector3 at = splitter.transform.position;
        splitter.health.DamageBy(500, 0);
        Assert.DoesNotContain(EnemyCollection.enemyCollection, e => e.stats.enemyLabel != "Grunt");
        s.Run("wait 0.5");
        // Half a second after the splitter dies the wave still counts as running, because its two
        // Grunt children now stand within 8 units of where it died.
        Assert.True(WaveManager.I.waveHasStarted);
        Assert.Equal(2, EnemyCollection.enemyCollection.Count(e => e.stats.enemyLabel == "Grunt" && Vector3.Distance(e.transform.position, at) < 8f));
        // The remaining enemies get six seconds to reach the end. The flier test leaves 25 lives
        // after five leaks, so these four leaks leave 26.
        s.Run("wait 6");
        Assert.False(WaveManager.I.waveHasStarted);
        Assert.Contains("Lives Text: 26", s.Run("screen"));   // the captain, the grunt and the two children
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void ARapidHealFiresOnceWhenHealthFirstDropsToHalf()
    {
        using var s = NewGame();
        s.Run("key StartWave", "wait 4");
        Enemy troll = Find("Troll");
        // 49 damage leaves 51, one above the half-way 50 that triggers the heal.
        troll.health.DamageBy(49, 0);
        s.Run("wait 0.5");
        Assert.Equal(51, troll.health.currentHealth);   // above half: nothing
        // One more point reaches exactly half. Health still reads 50 a tenth of a second later,
        // and after another 1.2 seconds it is back at 100.
        troll.health.DamageBy(1, 0);
        s.Run("wait 0.1");
        Assert.Equal(50, troll.health.currentHealth);   // the first heal lands a tick later
        s.Run("wait 1.2");
        Assert.Equal(100, troll.health.currentHealth);
        // A second drop, to 30, stays at 30 a second later: the heal fired only on the first drop
        // to half.
        troll.health.DamageBy(70, 0);
        s.Run("wait 1");
        Assert.Equal(30, troll.health.currentHealth);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void ADyingHealerHealsTheGroundEnemiesNearItByAShareOfTheirMissingHealth()
    {
        using var s = NewGame();
        s.Run("key StartWave", "wait 5.2");
        Enemy splitter = Find("Splitter"), bat = Find("Bat");
        splitter.health.DamageBy(10, 0);
        bat.health.DamageBy(10, 0);
        Find("Troll").health.DamageBy(500, 0);
        // Compared as one tuple. The bat is a flier, so it stays where its 10 damage left it. The
        // splitter's 15 already includes the heal from the troll's death.
        Assert.Equal((15, 10), (splitter.health.currentHealth, bat.health.currentHealth));
        Assert.Empty(s.Errors);
    }
}
