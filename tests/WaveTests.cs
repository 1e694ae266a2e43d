/*
 * Plays whole runs through the menus and checks the wave systems: difficulty modifiers, elites,
 * breach cards, endless mode, checkpoints, daily challenge shrines, the enemy preview and the
 * score. Each test opens its own Session, reaches a level by typed input (mostly through NewGame,
 * which edits saved progress first), and then checks both the managers' singletons and the text
 * that "screen" prints. WinAndContinueEndless is a shared input script that wins a map's three
 * waves and goes on into endless mode. Waves plays waves until a count is reached or the run ends.
 * Every test finishes by checking that the game logged no error or exception.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Difficulty modifiers, elites, breach mods, endless mode, checkpoints and restarts, daily
/// challenge shrines, the enemy preview and the score, each from the menus of a fresh run.
/// </summary>
public class WaveTests
{
    /// <summary>Main menu → Play → a map → the difficulty (and Diablo modifiers) → Confirm, at the given player level.</summary>
    static Session NewGame(string map = "Map1", string difficulty = "Imp", int playerLevel = 1, params string[] mods)
    {
        // The player level and any map unlock are saved after the first wait and before "click
        // Play Button", so the menus opened after that point read the edited save.
        var s = new Session();
        s.Run("wait 2");
        var prog = ES3.Load<PlayerProgData>("myPlayerProgress");
        prog.currentLevel = playerLevel;
        ES3.Save("myPlayerProgress", prog);
        // Map1 is left as it is. Any other map's progress is loaded from its level asset, marked
        // unlocked and saved under the map name plus "ProgData". Single throws unless exactly one
        // level has that map name.
        if (map != "Map1")
        {
            var mapProg = MapProgLoader.LoadData(Scenes.Levels.Single(l => l.mapName == map).myMapProgData);
            mapProg.isUnlocked = true;
            ES3.Save(map + "ProgData", mapProg);
        }
        s.Run("click Play Button", "wait 2", "click " + map, "wait 2", "click " + difficulty + " Button", "wait 1");
        // The two Prepend calls put "click Mods Tab" and then "wait 1" before the modifiers.
        // Entries that already start with click or wait pass through unchanged, and any other
        // entry becomes a selector click, so "Fragile" turns into "click Fragile Selector".
        if (mods.Length > 0)
            s.Run(mods.Prepend("wait 1").Prepend("click Mods Tab").Select(m => m.StartsWith("click") || m.StartsWith("wait") ? m : "click " + m + " Selector").ToArray());
        s.Run("click Confirm Button", "wait 3");
        return s;
    }

    /// <summary>
    /// This is read afresh on each use, so after a restart or a new stage it shows the level data
    /// that is current at that moment.
    /// </summary>
    static StageData Level => WaveManager.I.selectedLevel;

    [Fact]
    public void DiabloModifiersChangeTheLevelTheyStart()
    {
        // Player level 8 with seven Diablo modifiers. Each assertion below checks the effect of
        // one or more of them on the level that starts.
        using var s = NewGame("Map1", "Diablo", 8, "Fragile", "Persistence", "Scarcity", "Titans", "Divine Presence", "Disarray", "Equilibrium");
        Assert.Contains("Lives Text: 1", s.Run("screen"));
        Assert.Equal(7, DifficultyManager.I.selectedDifficultyMods.Count);
        Assert.True(DifficultyManager.setUnsellable && DifficultyManager.setBlessingsDivine && DifficultyManager.I.IsInDisarray());
        Assert.Equal(0, TileBlesser.I.blessingsPerStage);
        Assert.True(EquilibriumManager.I.isInEquilibrium);
        // Only one elite modifier is expected here, and it adds 100% health.
        Assert.Equal(100f, Assert.IsType<EliteHealthModifier>(Assert.Single(EliteScaler.I.eliteMods)).healthIncreasePercentage);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void PersistenceRefusesSellingAndLockedModifiersStayOff()
    {
        // At player level 3 the Titans selector click is expected to select nothing, which leaves
        // only the first two modifiers.
        using var s = NewGame("Map1", "Diablo", 3, "Fragile", "Persistence", "Titans");
        Assert.Equal(new[] { "Fragile", "Persistence" }, DifficultyManager.I.selectedDifficultyMods.Select(m => m.modLabel));
        s.Run("key PlaceBlessings", "click Hex[0,0,0]", "key SelectSpirit1", "click Hex[0,0,0]", "wait 1", "click Hex[0,0,0]", "wait 1");
        BuildingTile spirit = HexGrid.inst.TileAt(0, 0, 0).buildingTile;
        // The spirit can be sold in the build phase. The same tile then refuses selling once a
        // wave has started.
        Assert.True(spirit.sellable);   // until the wave starts
        Assert.NotNull(GameObject.Find("Sell Button"));
        s.Run("key StartWave", "wait 0.5", "click Hex[0,0,0]", "wait 0.5");
        Assert.False(spirit.sellable);
        Assert.Null(GameObject.Find("Sell Button"));
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void AnEliteCostsFiveLivesAndStagesAddEliteModifiersShownOnHover()
    {
        // Map2 is unlocked by NewGame and starts with one elite on the preview.
        using var s = NewGame("Map2");
        Assert.Contains("Elite Count: 1", s.Run("screen"));
        s.Run("key StartWave", "wait 1");
        Enemy elite = EnemyCollection.enemyCollection.Single(e => e.stats.isElite);
        Assert.Equal(6f, elite.movement.speed);
        // The lives are read nine seconds later, after the elite has reached the end of the path.
        Assert.Contains("Lives Text: 24", s.Run("wait 9", "screen"));
        s.Run("wait 1", "click Event Mod Card(Clone)", "key StartWave", "wait 8");
        Assert.Equal(1, Level.stageNumber);
        Assert.Equal(50f, Assert.IsType<EliteHealthModifier>(Assert.Single(EliteScaler.I.eliteMods)).healthIncreasePercentage);
        // The stage's 50% elite modifier scales health by 1.5, and the int cast truncates the
        // result; a health of 30 gives 45.
        Assert.Equal((int)(Scenes.Grunt.health * 1.5f), EliteScaler.I.ScaleEliteStats(Scenes.Grunt).health);
        string tooltip = s.Run("hover Elite Count", "screen");
        // The tooltip's first stat is the health increase and its second is the elite speed.
        Assert.Contains("Elite Stat 1 Value: 50%", tooltip);
        Assert.Contains("Elite Stat 2 Value: 6", tooltip);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void AnEndlessBreachOffersEveryModKindAndClearsItsModsAfterTheWave()
    {
        using var s = NewGame();
        // After this the run is in endless mode. The next StartWave and wait reach the first
        // endless breach, where the cards are on screen.
        s.Run(WinAndContinueEndless);
        s.Run("key StartWave", "wait 12");
        string cards = s.Run("screen");
        foreach (string title in new[] { "ARMOR", "HEALTH", "SPAWN" })
            Assert.Contains("Enemy Mod Title: BREACHMODS.TITLE." + title, cards);
        var items = EventModHandler.I.modItems;
        // The spawn card is picked by its text key, because the order of the cards is not fixed by
        // this test.
        EventModItem spawn = items.Single(i => i.GetComponentsInChildren<TMPro.TMP_Text>().Any(t => t.text.Contains("SPAWNONBREACH")));
        spawn.SelectMod();
        // Choosing the card sets the count modifier and queues event enemies before the wave
        // starts.
        Assert.Equal(1f, WaveManager.I.countModifier);
        Assert.NotEmpty(SpawnManager.I.eventEnemies);
        s.Run("wait 1", "key StartWave", "wait 0.1");
        // Nine in all: three grunts doubled by the count mod to six, the elite, and the two event
        // enemies. Those still to spawn are counted together with those already alive.
        Assert.Equal(3 * 2 + 1 + 2, EnemyCollection.leftToSpawn + EnemyCollection.enemyCollection.Count);   // three grunts doubled by the count mod, the elite, two spawned
        s.Run("wait 1");
        Enemy elite = EnemyCollection.enemyCollection.Single(e => e.stats.isElite);
        Assert.Equal(68, elite.health.maxHealth);   // 45, +50 % from stage 2's elite mod
        // Twenty more seconds end the wave. The modifiers checked below must then be back at their
        // neutral values.
        Assert.Contains("Elite Stat 2 Value: 7", s.Run("wait 20", "hover Elite Count", "screen"));   // the base speed of 6, +1 from the next endless stage's elite mod
        Assert.Equal(0f, WaveManager.I.countModifier);
        Assert.Empty(SpawnManager.I.eventEnemies);
        Assert.Equal(0, EnemyStatSetter.I.regenModifier);
        Assert.Empty(s.Errors);
    }

    /// <summary>A map's three waves and their breaches, won, then on into endless mode.</summary>
    static readonly string[] WinAndContinueEndless = { "key StartWave", "key ToggleFastForward", "wait 6.5", "click Event Mod Card(Clone)", "key StartWave",
        "wait 10.5", "click Event Mod Card(Clone)", "key StartWave", "wait 9", "click Endless Mode Button", "wait 1", "click Continue Endless Button", "wait 2" };

    [Fact]
    public void AnEndlessBreachOffersAFireHellementThatTheSpiritPlacedOnItTakes()
    {
        using var s = NewGame("Map2");
        // The count is taken before the run moves on, so the first endless stage can be checked as
        // one past the map's own stages.
        int stages = Level.stages.Count;
        s.Run(WinAndContinueEndless);
        Assert.Contains("Stage Text: " + (stages + 1), s.Run("screen"));   // the first endless stage, as after Map1
        s.Run("key StartWave", "wait 12");
        // This selects the card whose text holds PLACEHELLEMENT. The next inputs place the
        // hellement on the centre tile and confirm it.
        EventModHandler.I.modItems.Single(i => i.GetComponentsInChildren<TMPro.TMP_Text>().Any(t => t.text.Contains("PLACEHELLEMENT"))).SelectMod();
        s.Run("wait 0.5", "click Hex[0,0,0]", "wait 0.5", "click Hellement Confirm Button", "wait 1");
        Assert.IsType<BurningTileEffect>(SpiritLevel.Tile(0, 0).moveEffect);
        s.Run("key PlaceBlessings", "click Hex[0,0,0]", "key SelectSpirit1", "click Hex[0,0,0]", "wait 0.5");
        UpgradeHandler forest = SpiritLevel.Spirit(0, 0).upgradeHandler;
        Assert.True(forest.tree.isOnFire);
        // The base damage is 5, plus 1 from fire tier 1 because the Forest stands on the burning
        // tile.
        Assert.Equal(5 + 1, forest.damageGroup.baseFinalValue);   // fire tier 1
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void EndlessModeAfterVictoryBuildsHarderStagesWithEndlessSoulsAndKeepsTheRecord()
    {
        using var s = NewGame();
        s.Run(WinAndContinueEndless);
        Assert.True(EndlessModeManager.I.isInEndlessMode);
        // Stage numbers count from zero, so the map's three stages are 0 to 2 and endless begins
        // at 3.
        Assert.Equal(3, EndlessModeManager.I.stageNumber);
        // A Unity object converts to false when it is absent, so this checks that no Checkpoint
        // Button is shown in endless mode.
        Assert.False(GameObject.Find("Checkpoint Button"));
        Assert.Contains("Elite Stat 1 Value: 50%", s.Run("hover Elite Count", "screen"));   // each stage's mods, once
        int souls = ResourceManager.I.souls.Count;
        s.Run("key StartWave", "wait 1");
        Assert.Equal(45, EnemyCollection.enemyCollection[0].health.maxHealth);   // 30, +50 % for the first endless stage
        s.Run("wait 12");
        // Nothing is killed, so the 26 souls come only from the wave's end.
        Assert.Equal(souls + 26, ResourceManager.I.souls.Count);   // the wave's end share of 50 souls and the kills' remainder; none killed
        // The card titles are counted line by line in the screen text, one per endless card.
        Assert.Equal(3, s.Run("screen").Split('\n').Count(l => l.StartsWith("Player Mod Title: BREACHMODS.TITLE.")));   // each endless card's title
        s.Run("click Event Mod Card(Clone)", "key StartWave", "wait 20");
        Assert.Equal(4, EndlessModeManager.I.stageNumber);
        Assert.Contains("Stage Text: 4", s.Run("screen"));
        // Removing every remaining life ends the endless run, and the record is then read from the
        // saved map progress.
        LifeTracker.I.RemoveLife(LifeTracker.I.Count);
        string end = s.Run("wait 2", "screen");
        Assert.Contains("Endless Defeat Text: ENDLESS RUN ENDED", end);
        Assert.DoesNotContain("NEW HIGH SCORE", end);   // the victory's
        Assert.DoesNotContain("Continue Endless Button", end);   // the endless prompt's
        EndlessScore record = MapProgLoader.LoadData(Scenes.Levels[0].myMapProgData).endlessScoreDict.Values.Single();
        // The record is stored zero-based, so stage 3 wave 0 is displayed as 4-1.
        Assert.Equal((3, 0), (record.stage, record.wave));   // shown as 4-1
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void AnEndlessRunResumedAtItsBreachOffersTheEndlessCardsAndGivesNoBlessings()
    {
        // The first Session is disposed at the end of its block. The second reuses the same data
        // folder, so only what was saved to disk links the two runs.
        string data;
        using (var s = NewGame())
        {
            data = s.DataPath;
            s.Run(WinAndContinueEndless);
            s.Run("key StartWave", "wait 12", "key EnterEscMenu", "click Quit To Menu Button", "wait 3");   // saved before the endless stage's breach
        }
        // Passing the saved path stops Session from making a new temporary folder.
        using var again = new Session(data);
        again.Run("wait 1", "click Play Button", "wait 1", "click Chapter 1 Tab", "click Map1", "wait 1", "click Continue Button", "wait 3");
        PlayerModCollection endless = Object.FindObjectOfType<EventModSelector>().playerModsEndless;
        Assert.True(EndlessModeManager.I.isInEndlessMode && EventWaveManager.I.waveIsEvent);
        Assert.Equal(3, CheckpointLoader.I.savedModDict.Count);
        // Each saved mod set must be one of the three sets of some group among the endless player
        // mods. The comparison uses ==, not a comparison of contents.
        Assert.All(CheckpointLoader.I.savedModDict.Keys, mods => Assert.Contains(endless.groups, g => g.mods1 == mods || g.mods2 == mods || g.mods3 == mods));
        again.Run("click Event Mod Card(Clone)", "wait 1");
        // The blessing count is taken after the card is chosen. Playing the endless stage must
        // leave it unchanged.
        int blessings = TileBlesser.I.blessingsLeft;
        again.Run("key StartWave", "key ToggleFastForward", "wait 20");
        Assert.True(EndlessModeManager.I.stageNumber > 3);
        Assert.Equal(blessings, TileBlesser.I.blessingsLeft);
        Assert.Empty(again.Errors);
    }

    [Fact]
    public void RetryingTheCheckpointAndQuickRestartRestoreTheStagesStart()
    {
        using var s = NewGame("Map1", "Diablo");
        // On Diablo with no modifiers, six seconds into the first wave is enough for defeat.
        s.Run("key StartWave", "wait 6");
        Assert.Contains("Defeat Text: DEFEAT", s.Run("screen"));
        // Retrying the checkpoint restores the start of stage 0, wave 0, with the checked lives
        // and souls and no enemies.
        string screen = s.Run("click Retry Checkpoint Button", "wait 2", "screen");
        Assert.Contains("Lives Text: 1", screen);
        Assert.Contains("Souls Text: 100", screen);
        Assert.True(GameEndHandler.I.playerIsAlive);
        Assert.Equal((0, 0), (Level.stageNumber, Level.waveNumber));
        Assert.Empty(EnemyCollection.enemyCollection);
        s.Run("key StartWave", "wait 1");
        Assert.True(WaveManager.I.waveHasStarted);
        // The in-wave Checkpoint Button also stops the running wave and clears its enemies.
        screen = s.Run("click Checkpoint Button", "wait 1", "screen");
        Assert.Contains("Lives Text: 1", screen);
        Assert.False(WaveManager.I.waveHasStarted);
        Assert.Empty(EnemyCollection.enemyCollection);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void ADailyChallengeStartsWithItsSpiritsAndShrine()
    {
        using var s = new Session();
        s.Run("wait 2", "click Play Button", "wait 2");
        // The challenge menu is reached after winning Map1 with the input that MenuTests.Win
        // gives.
        s.Run(MenuTests.Win("Map1"));
        string screen = s.Run("click Shrines Tab", "wait 1", "click Challenge 1", "wait 1", "click Start Challenge Button", "wait 4", "screen");
        ChallengeShrine shrine = ChallengeManager.I.shrine;
        Assert.True(ChallengeManager.I.isChallenge);
        Assert.True(shrine.myTile.terrainData.isShrine && shrine.myTile.terrainData.isAirSpace);
        Assert.Contains("Forest Cost", screen);
        Assert.Equal(4, shrine.myChallenge.spirits.Count);
        Assert.Equal(DifficultyType.Marauder, DifficultyManager.I.selectedSettings.difficultyType);
        StageData stages = WaveManager.I.selectedLevel;

        // Continuing the saved challenge from the menu plays the challenge map's own stages.
        s.Run("key EnterEscMenu", "click Quit To Menu Button", "wait 3", "click Shrines Tab", "wait 1",
            "click Challenge 1", "wait 1", "click Continue Challenge Button", "wait 4");
        Assert.True(ChallengeManager.I.isChallenge);
        // Assert.Same checks that it is the same stage data object, not merely an equal one.
        Assert.Same(stages, WaveManager.I.selectedLevel);
        Assert.Empty(s.Errors);
    }

    /// <summary>Plays that many waves (fewer if the run ends), taking the first card of each breach.</summary>
    static void Waves(Session s, int count)
    {
        // The loop stops early once a Victory or Defeat object exists. GameObject.Find returns
        // null otherwise, which converts to false.
        for (int w = 0; w < count && !GameObject.Find("Victory") && !GameObject.Find("Defeat"); w++)
        {
            s.Run("wait 1.5");
            // A breach holds the next wave until a card is taken, so the first card is clicked
            // when one is shown.
            if (GameObject.Find("Event Mod Card(Clone)"))   // a breach waits for its card
                s.Run("click Event Mod Card(Clone)", "wait 0.5");
            s.Run("key StartWave", "wait 1");
            // This waits in half-second steps while the wave runs, for at most 120 steps, which is
            // 60 seconds per wave.
            for (int i = 0; i < 120 && WaveManager.I.waveHasStarted; i++)
                s.Run("wait 0.5");
        }
    }

    [Fact]
    public void TodaysChallengeIsWonByThreeForestsOnThePath()
    {
        using var s = new Session();
        s.Run("wait 2", "click Play Button", "wait 2");
        s.Run(MenuTests.Win("Map1"));
        s.Run("click Shrines Tab", "wait 1", "click Challenge 1", "wait 1", "click Start Challenge Button", "wait 4");
        // Each hex is blessed first and then gets spirit 1, the Forest.
        foreach (string hex in new[] { "Hex[0,0,0]", "Hex[-1,1,0]", "Hex[-1,0,1]" })
            s.Run("key PlaceBlessings", "click " + hex, "key SelectSpirit1", "click " + hex);
        Waves(s, 10);
        Assert.Contains("Victory Text: VICTORY", s.Run("wait 1", "screen"));
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void EachShrineComesUpOnSomeDateAndItsRuleActsInItsChallenge()
    {
        // Each of the five shrine types runs in its own fresh Session. Disposing the session at
        // the end of each pass resets the engine.
        for (int k = 0; k < 5; k++)
        {
            using var s = new Session();
            s.Run("wait 2", "click Play Button", "wait 2");
            s.Run(MenuTests.Win("Map1"));
            s.Run("click Shrines Tab", "wait 1", "click Challenge 1", "wait 1");
            var constructor = Object.FindObjectOfType<ChallengeConstructor>(true);
            // The menu item's challenge is given the shrine type before Start, so the challenge is
            // built around that shrine.
            GameObject.Find("Challenge 1").GetComponent<ChallengeMenuItem>().myChallenge.shrineType = Scenes.ShrineTypes[k];   // as on that shrine's day
            s.Run("click Start Challenge Button", "wait 4");
            ShrineScriptable shrine = ChallengeManager.I.shrine.myShrine;
            HexTile at = ChallengeManager.I.shrine.myTile;
            switch (shrine)
            {
                case GreedShrine greed:   // souls turn to gold at each save
                    int gold = greed.gold.Count;
                    s.Run("key StartWave");
                    // This is at most 60 half-second steps. Every spawned, living enemy is hit for
                    // 1000 at each step, so the wave ends without losses.
                    for (int i = 0; i < 60 && WaveManager.I.waveHasStarted; i++)   // each enemy falls as it spawns
                    {
                        s.Run("wait 0.5");
                        SpiritLevel.Enemies().ForEach(e => e.health.DamageBy(1000, 0));
                    }
                    int souls = ResourceManager.I.souls.Count;
                    s.Run("wait 5");   // the wave's end saved the run
                    // Integer division gives a quarter of the souls as gold; 130 souls add 32
                    // gold.
                    Assert.Equal(gold + souls / 4, greed.gold.Count);
                    Assert.Contains("Gold Text: " + greed.gold.Count, s.Run("screen"));
                    // its support reaches the spirit beside it, and leaves it once the neighbours are excluded from its range
                    s.Run("key PlaceBlessings", "click Hex[0,0,0]", "key SelectSpirit1", "click Hex[0,0,0]", "wait 1");
                    // The list is kept by reference, so the same list can be checked again after
                    // the neighbours are excluded.
                    var multis = SpiritLevel.Spirit(0, 0).upgradeHandler.damageGroup.multiModifiers;
                    Assert.Single(multis);
                    ChallengeManager.I.shrine.GetComponentInChildren<SupportGroup>().AddExcludedTiles(1);
                    s.Run("wait 0.1");
                    Assert.Empty(multis);
                    break;
                case GluttonyShrine gluttony:   // the spirit beside it is priced for sacrifice
                    Assert.Contains("Gluttony Cost: 0", s.Run("screen"));
                    s.Run("key PlaceBlessings", "click Hex[0,0,0]", "key SelectSpirit1", "click Hex[0,0,0]", "wait 1");
                    // Half of the neighbouring spirit's resale value gives 25.
                    Assert.Equal(25, gluttony.SacrificeCost);   // half the resale of the spirit beside it
                    Assert.Contains("Gluttony Cost: 25", s.Run("screen"));
                    break;
                case DragonShrine _:   // an egg on a blessed, empty tile beside it gains a soul each wave; a full egg raises the dragon, which costs nothing
                    s.Run("key PlaceBlessings", "click Hex[0,0,0]", "click Hex[-1,1,0]", "key SelectSpirit1", "click Hex[-1,1,0]", "wait 0.5",
                        "click Hex[-1,1,0]", "click Upgrade 3 Buy Button");   // souls spent down to 30
                    // The modifier is set on the blessed centre tile, which is where the egg
                    // stands.
                    Assert.Equal(1, SpiritLevel.Tile(0, 0).blessingCostModifier);
                    Waves(s, 1);
                    Assert.InRange(ResourceManager.I.souls.Count, 0, 49);   // fewer than a Forest costs
                    // The null-conditional reads give nulls, not an exception, if no spirit is
                    // there, and the tuple comparison then fails.
                    Assert.Equal(("Dragon", 0), (SpiritLevel.Spirit(0, 0)?.spiritName, SpiritLevel.Spirit(0, 0)?.SoulCost));
                    s.Run("key EnterEscMenu", "click Esc Restart Button", "wait 1");
                    // The status is cast to PrideStatus because the code gets it from the shrine.
                    Assert.False(((PrideStatus)shrine.GetShrineStatus()).dragonHasSpawned);   // a restart saves no dragon, so it can rise again
                    break;
                case LuringShrine _:   // it stands off the fliers' straight line, and a flier's route passes over it
                    HexTile spawn = LureManager.I.flierPaths.Single().spawnPoint, home = HexGrid.inst.homeBaseTile;
                    // By the strict triangle inequality, the detour through the shrine is longer
                    // than the straight route, so the shrine is off the fliers' direct line.
                    Assert.True(HexGrid.inst.Distance(spawn, at) + HexGrid.inst.Distance(at, home) > HexGrid.inst.Distance(spawn, home));
                    s.Run("key StartWave");
                    Enemy flier = null;
                    // This polls for the first flier every 0.1 seconds, for at most 10 seconds.
                    for (int i = 0; i < 100 && flier == null; i++)
                    {
                        s.Run("wait 0.1");
                        flier = Object.FindObjectsOfType<Enemy>().FirstOrDefault(e => e.movement.isFlier);
                    }
                    Assert.NotNull(flier);
                    // The flier's path must include the shrine tile's position.
                    Assert.Contains(at.transform.position, flier.movement.path);
                    break;
                case PetrificationShrine _:   // the spirits beside it turn to stone as a breach ends
                    s.Run("key PlaceBlessings", "click Hex[0,0,0]", "key SelectSpirit1", "click Hex[0,0,0]", "wait 1");
                    // The first of these two waves ends at a breach; the spirit should be gone
                    // once it closes.
                    Waves(s, 2);
                    s.Run("wait 1");
                    Assert.Null(SpiritLevel.Tile(0, 0).buildingTile);
                    Assert.True(SpiritLevel.Tile(0, 0).terrainData.isAirSpace);
                    break;
            }
            Assert.Empty(s.Errors);
            // This runs only in the first pass. ConstructChallenge with offsets 0 to -4 must give
            // five distinct shrine types. The constructor was found with includeInactive set to
            // true, since its object may be hidden.
            if (k == 0)   // five days in a row offer the five shrines
                Assert.Equal(5, Enumerable.Range(0, 5).Select(d => constructor.ConstructChallenge(-d).shrineType).Distinct().Count());
        }
    }

    [Fact]
    public void ThePreviewShowsTheNextWaveAndAHoveredWaveAndTheScoreGrowsWithSouls()
    {
        using var s = NewGame();
        string screen = s.Run("screen");
        // The first enemy card shows the next wave's count. Hovering a wave marker shows that
        // wave's count instead.
        Assert.Contains("Enemy Card 1 Count: 2", screen);
        Assert.Contains("Wave Enemy 1 Count: 3", s.Run("hover Wave Marker 2", "screen"));
        // The hover is moved onto Stage Text so no wave marker stays hovered during the wave.
        s.Run("hover Stage Text", "key StartWave", "wait 9");
        Assert.Contains("Enemy Card 1 Count: 3", s.Run("screen"));
        // The score equals the soul count, one point per soul.
        Assert.Equal(ResourceManager.I.souls.Count, ScoreManager.I.score);   // a point a soul
        Assert.Contains("Score Text: " + ScoreManager.I.score, s.Run("screen"));
        Assert.Empty(s.Errors);
    }
}
