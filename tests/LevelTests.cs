/*
 * Drives a full Game Scene through a Session's scripted steps (waits, clicks, key presses and
 * screen dumps), then checks both the screen text and the live singletons. Every test builds its
 * game through NewGame, which always walks the menu in the same order, so a renamed menu button
 * breaks all of them at once. Static collections such as EnemyCollection are read directly, so
 * each assert depends on the state its own session has just left there. Each test ends by
 * requiring the session's Errors list to be empty.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using Xunit;

/// <summary>
/// A level from the main menu: waves start, enemies spawn and walk to the base, lives drop,
/// damaged enemies die for souls, breaches open, and the run ends in victory or defeat; fast
/// forward and the escape menu.
/// </summary>
public class LevelTests
{
    /// <summary>Main menu → Play → Map1 → the difficulty → Confirm: a new game of the Game Scene.</summary>
    static Session NewGame(string difficulty = "Imp")
    {
        var s = new Session();
        // The waits give each menu panel time to appear before the next click looks for it, and
        // the last 3 seconds cover loading the Game Scene. The difficulty name is joined into the
        // button name, so "Imp" clicks "Imp Button".
        s.Run("wait 2", "click Play Button", "wait 2", "click Map1", "wait 2", "click " + difficulty + " Button", "wait 1", "click Confirm Button", "wait 3");
        return s;
    }

    /// <summary>
    /// Souls come from the ResourceManager singleton rather than the screen text, so the count is
    /// exact at the moment of the call.
    /// </summary>
    static int Souls(Session s) => ResourceManager.I.souls.Count;

    [Fact]
    public void AWaveOfEnemiesWalksToTheBaseCostsLivesThenEndsWithItsSouls()
    {
        using var s = NewGame();
        Assert.Contains("Lives Text: 30", s.Run("screen"));
        s.Run("key StartWave", "wait 1");
        Assert.True(WaveManager.I.waveHasStarted);
        Assert.NotEmpty(EnemyCollection.enemyCollection);
        // The first enemy's path ends at the home base tile's position, which is what leads it to
        // the base.
        Assert.Equal(HexGrid.inst.homeBaseTile.transform.position, EnemyCollection.enemyCollection[0].movement.path.Last());
        string screen = s.Run("wait 8", "screen");
        // Two lives are lost over this wave, one for each enemy that reaches the base; the next
        // test kills one enemy and loses only one life.
        Assert.Contains("Lives Text: 28", screen);
        Assert.Contains("Souls Text: 210", screen);
        // The end of the wave sets waveHasStarted back to false, which is what lets StartWave
        // begin the next wave.
        Assert.False(WaveManager.I.waveHasStarted);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void ADamagedEnemyDiesAndDropsSouls()
    {
        using var s = NewGame();
        s.Run("key StartWave", "wait 1.5");
        Enemy enemy = EnemyCollection.enemyCollection[0];
        int souls = Souls(s);
        // DamageBy returns the damage actually dealt: 5 taken from a fresh enemy's 20 leaves 15.
        Assert.Equal(5, enemy.health.DamageBy(5, 0));
        Assert.Equal(15, enemy.health.currentHealth);
        enemy.health.DamageBy(100, 0);
        Assert.True(enemy.health.isDead);
        // Dying pays 2 souls at once and removes the enemy from EnemyCollection, so it is no
        // longer counted or found there.
        Assert.Equal(souls + 2, Souls(s));
        Assert.DoesNotContain(enemy, EnemyCollection.enemyCollection);
        s.Run("wait 8");
        // Of the wave's two enemies only the survivor reaches the base, so 30 lives become 29.
        Assert.Contains("Lives Text: 29", s.Run("screen"));
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void EnemiesTakeNoDamageBeforeSpawningAndArmourReducesDamage()
    {
        using var s = NewGame();
        s.Run("key StartWave", "wait 0.1");
        Enemy enemy = EnemyCollection.enemyCollection[0];
        Assert.False(enemy.movement.spawned);
        // At 0.1 s the enemy already exists but has not spawned, and DamageBy deals 0 to it.
        Assert.Equal(0, enemy.health.DamageBy(10, 0));
        s.Run("wait 1");
        enemy.armorHandler.armor = 3;
        // With armour 3, a 10 damage hit deals 7. A second argument of 3 offsets the armour, so
        // all 10 land. A 2 damage hit still deals 1, not 0 or less.
        Assert.Equal(7, enemy.health.DamageBy(10, 0));
        Assert.Equal(10, enemy.health.DamageBy(10, 3));
        Assert.Equal(1, enemy.health.DamageBy(2, 0));
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void StartWaveIsIgnoredWhileAWaveRuns()
    {
        using var s = NewGame();
        s.Run("key StartWave", "wait 0.1");
        // The enemies still to spawn plus those alive give a count that a second wave start would
        // raise.
        int left = EnemyCollection.leftToSpawn + EnemyCollection.enemiesLeft;
        // Both ways of starting a wave, the button and the key, are tried while the first wave is
        // still running.
        s.Run("click Start Wave Button", "key StartWave", "wait 0.1");
        Assert.Equal(left, EnemyCollection.leftToSpawn + EnemyCollection.enemiesLeft);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void LosingTheLastLifeEndsTheRunInDefeat()
    {
        // Diablo starts with a single life, so the first enemy to reach the base ends the run.
        using var s = NewGame("Diablo");
        string screen = s.Run("key StartWave", "wait 6", "screen");
        Assert.Contains("Lives Text: 0", screen);
        Assert.Contains("Defeat Text: DEFEAT", screen);
        Assert.False(GameEndHandler.I.playerIsAlive);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void FastForwardRunsOnlyDuringAWave()
    {
        using var s = NewGame();
        // Before any wave the toggle is refused, and time stays at normal speed.
        s.Run("key ToggleFastForward");
        Assert.Equal(1f, Time.timeScale);
        s.Run("key StartWave", "wait 0.5", "key ToggleFastForward");
        Assert.Equal(2f, Time.timeScale);
        // The wave ends within these 8 s, and its end puts the scale back to 1 even though fast
        // forward was on.
        s.Run("wait 8");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(WaveManager.I.waveHasStarted);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void TheEscapeMenuPausesResumesRestartsAndQuitsToTheMainMenu()
    {
        using var s = NewGame();
        s.Run("key StartWave", "wait 0.5", "key EnterEscMenu", "click Esc Settings Button", "wait 1");
        // Settings opened from the escape menu must close along with it.
        Assert.True(GameObject.Find("Settings Panel"));
        s.Run("key EnterEscMenu", "wait 1");
        Assert.False(GameObject.Find("Settings Panel"));   // closing the menu hides the settings opened from it
        s.Run("key EnterEscMenu", "wait 1");
        // While the escape menu is open, game time stops completely.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(GameObject.Find("Game Panel"));   // its exit ends in real time while the game stands still
        Assert.Contains("Resume Button Text: RESUME", s.Run("screen"));
        s.Run("click Resume Button", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        // The depth of field override is read from the Global Volume's profile. TryGet leaves blur
        // null if the profile has no such override, and the next line then throws.
        GameObject.Find("Global Volume").GetComponent<Volume>().profile.TryGet(out DepthOfField blur);
        Assert.Equal(DepthOfFieldMode.Off, blur.mode.value);   // no blur is left once the menu closes
        Assert.DoesNotContain("Resume Button Text", s.Run("screen"));
        s.Run("wait 5", "key EnterEscMenu", "click Esc Restart Button", "wait 1");
        Assert.Contains("Lives Text: 30", s.Run("screen"));
        // Restart puts the selected level back to stage 0, wave 0. It also clears the enemies and
        // the wave state and keeps normal time.
        Assert.Equal((0, 0), (WaveManager.I.selectedLevel.stageNumber, WaveManager.I.selectedLevel.waveNumber));
        Assert.False(WaveManager.I.waveHasStarted);
        Assert.Empty(EnemyCollection.enemyCollection);
        Assert.Equal(1f, Time.timeScale);
        // Quitting from the paused menu still leaves time at 1 once the main menu is reached.
        s.Run("key EnterEscMenu", "click Quit To Menu Button", "wait 3");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("Title: MAIN MENU", s.Run("screen"));
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void AShortLevelRunsFromStartWaveThroughItsBreachesToVictory()
    {
        using var s = NewGame();
        // 8 s covers stage 1's first wave.
        s.Run("key StartWave", "wait 8");
        // Stage 1's last wave is its breach: the wave waits for a card.
        Assert.True(EventWaveManager.I.waveIsEvent);
        Assert.Null(GameObject.Find("Start Wave Button"));
        // During a breach StartWave is ignored, and no wave begins until a card is chosen.
        s.Run("key StartWave", "wait 0.5");
        Assert.False(WaveManager.I.waveHasStarted);
        int souls = Souls(s);
        PlayerEventMod second = null;
        // The handler on the second card, at index 1, records the mod it hands over, so the soul
        // gain can be checked against that mod's own bonus. The cast below throws if the mod is
        // not a GetSoulsEventMod, and reading bonusSouls fails if nothing was recorded.
        EventModHandler.I.modItems[1].onModSelected += (p, e) => second = p[0];
        s.Run("wait 1", "click Event Mod Card(Clone) @2", "wait 0.5");
        Assert.Equal(souls + ((GetSoulsEventMod)second).bonusSouls, Souls(s));   // the second card's mod
        Assert.NotNull(GameObject.Find("Start Wave Button"));
        // Clicking the restored button starts stage 2, and its wave ends within the 9 s.
        Assert.Contains("Stage Text: 2/2", s.Run("click Start Wave Button", "wait 9", "screen"));
        // Stage 2 has one wave, so its breach opens as stage 1 ends.
        Assert.Equal((1, 0), (WaveManager.I.selectedLevel.stageNumber, WaveManager.I.selectedLevel.waveNumber));
        Assert.True(EventWaveManager.I.waveIsEvent);
        s.Run("wait 1.5", "click Event Mod Card(Clone)", "key StartWave", "wait 9");
        string screen = s.Run("screen");
        Assert.Contains("Victory Text: VICTORY", screen);
        // Eight lives are lost across all of the level's waves, so 30 become 22.
        Assert.Contains("Lives Text: 22", screen);
        Assert.True(MapProgLoader.LoadData(Scenes.Levels[0].myMapProgData).isCompleted);
        Assert.Equal(2, ES3.Load<PlayerProgData>("myPlayerProgress").currentLevel);   // the victory's exp levels the player up
        s.Run("wait 1");
        // A second after the victory the game is in endless mode. Continue To Menu then leads back
        // to the map page.
        Assert.True(EndlessModeManager.I.isInEndlessMode);
        Assert.Contains("Map1 Name: MAPNAMES.Map1", s.Run("click Continue To Menu Button", "wait 3", "screen"));
        Assert.Empty(s.Errors);
    }
}
