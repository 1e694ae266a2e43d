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
        var s = new Session();
        s.Run("wait 2");
        var prog = ES3.Load<PlayerProgData>("myPlayerProgress");
        prog.currentLevel = playerLevel;
        ES3.Save("myPlayerProgress", prog);
        if (map != "Map1")
        {
            var mapProg = MapProgLoader.LoadData(Scenes.Levels.Single(l => l.mapName == map).myMapProgData);
            mapProg.isUnlocked = true;
            ES3.Save(map + "ProgData", mapProg);
        }
        s.Run("click Play Button", "wait 2", "click " + map, "wait 2", "click " + difficulty + " Button", "wait 1");
        if (mods.Length > 0)
            s.Run(mods.Prepend("wait 1").Prepend("click Mods Tab").Select(m => m.StartsWith("click") || m.StartsWith("wait") ? m : "click " + m + " Selector").ToArray());
        s.Run("click Confirm Button", "wait 3");
        return s;
    }

    static StageData Level => WaveManager.I.selectedLevel;

    [Fact]
    public void DiabloModifiersChangeTheLevelTheyStart()
    {
        using var s = NewGame("Map1", "Diablo", 8, "Fragile", "Persistence", "Scarcity", "Titans", "Divine Presence", "Disarray", "Equilibrium");
        Assert.Contains("Lives Text: 1", s.Run("screen"));
        Assert.Equal(7, DifficultyManager.I.selectedDifficultyMods.Count);
        Assert.True(DifficultyManager.setUnsellable && DifficultyManager.setBlessingsDivine && DifficultyManager.I.IsInDisarray());
        Assert.Equal(0, TileBlesser.I.blessingsPerStage);
        Assert.True(EquilibriumManager.I.isInEquilibrium);
        Assert.Equal(100f, Assert.IsType<EliteHealthModifier>(Assert.Single(EliteScaler.I.eliteMods)).healthIncreasePercentage);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void PersistenceRefusesSellingAndLockedModifiersStayOff()
    {
        using var s = NewGame("Map1", "Diablo", 3, "Fragile", "Persistence", "Titans");
        Assert.Equal(new[] { "Fragile", "Persistence" }, DifficultyManager.I.selectedDifficultyMods.Select(m => m.modLabel));
        s.Run("key PlaceBlessings", "click Hex[0,0,0]", "key SelectSpirit1", "click Hex[0,0,0]", "wait 1", "click Hex[0,0,0]", "wait 1");
        BuildingTile spirit = HexGrid.inst.TileAt(0, 0, 0).buildingTile;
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
        using var s = NewGame("Map2");
        Assert.Contains("Elite Count: 1", s.Run("screen"));
        s.Run("key StartWave", "wait 1");
        Enemy elite = EnemyCollection.enemyCollection.Single(e => e.stats.isElite);
        Assert.Equal(6f, elite.movement.speed);
        Assert.Contains("Lives Text: 24", s.Run("wait 9", "screen"));
        s.Run("wait 1", "click Event Mod Card(Clone)", "key StartWave", "wait 8");
        Assert.Equal(1, Level.stageNumber);
        Assert.Equal(50f, Assert.IsType<EliteHealthModifier>(Assert.Single(EliteScaler.I.eliteMods)).healthIncreasePercentage);
        Assert.Equal((int)(Scenes.Grunt.health * 1.5f), EliteScaler.I.ScaleEliteStats(Scenes.Grunt).health);
        string tooltip = s.Run("hover Elite Count", "screen");
        Assert.Contains("Elite Stat 1 Value: 50%", tooltip);
        Assert.Contains("Elite Stat 2 Value: 6", tooltip);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void AThirdStageBreachOffersEveryModKindAndClearsItsModsAfterTheWave()
    {
        using var s = NewGame("Map2");
        s.Run("key StartWave", "key ToggleFastForward", "wait 6", "click Event Mod Card(Clone)", "key StartWave", "key ToggleFastForward", "wait 6",
            "click Event Mod Card(Clone)", "key StartWave", "key ToggleFastForward", "wait 6");
        Assert.Equal((2, 0), (Level.stageNumber, Level.waveNumber));
        string cards = s.Run("screen");
        foreach (string title in new[] { "ARMOR", "HEALTH", "SPAWN" })
            Assert.Contains("Enemy Mod Title: BREACHMODS.TITLE." + title, cards);
        var items = EventModHandler.I.modItems;
        EventModItem spawn = items.Single(i => i.GetComponentsInChildren<TMPro.TMP_Text>().Any(t => t.text.Contains("SPAWNONBREACH")));
        spawn.SelectMod();
        Assert.Equal(1f, WaveManager.I.countModifier);
        Assert.NotEmpty(SpawnManager.I.eventEnemies);
        s.Run("wait 1", "key StartWave", "wait 0.1");
        Assert.Equal(2 + 2, EnemyCollection.leftToSpawn + EnemyCollection.enemyCollection.Count);
        s.Run("wait 14");
        Assert.Contains("Victory Text: VICTORY", s.Run("screen"));
        Assert.Equal(0f, WaveManager.I.countModifier);
        Assert.Empty(SpawnManager.I.eventEnemies);
        Assert.Equal(0, EnemyStatSetter.I.regenModifier);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void EndlessModeAfterVictoryBuildsHarderStagesWithEndlessSoulsAndKeepsTheRecord()
    {
        using var s = NewGame();
        s.Run("key StartWave", "key ToggleFastForward", "wait 6.5", "click Event Mod Card(Clone)", "key StartWave", "wait 10.5",
            "click Event Mod Card(Clone)", "key StartWave", "wait 9", "click Endless Mode Button", "wait 1", "click Continue Endless Button", "wait 2");
        Assert.True(EndlessModeManager.I.isInEndlessMode);
        Assert.Equal(3, EndlessModeManager.I.stageNumber);
        Assert.False(GameObject.Find("Checkpoint Button"));
        int souls = ResourceManager.I.souls.Count;
        s.Run("key StartWave", "wait 1");
        Assert.Equal(45, EnemyCollection.enemyCollection[0].health.maxHealth);   // 30, +50 % for the first endless stage
        s.Run("wait 12");
        Assert.Equal(souls + 26, ResourceManager.I.souls.Count);   // the wave's end share of 50 souls and the kills' remainder; none killed
        s.Run("click Event Mod Card(Clone)", "key StartWave", "wait 20");
        Assert.Equal(4, EndlessModeManager.I.stageNumber);
        Assert.Contains("Stage Text: 4", s.Run("screen"));
        LifeTracker.I.RemoveLife(LifeTracker.I.Count);
        Assert.Contains("Endless Defeat Text: ENDLESS RUN ENDED", s.Run("wait 2", "screen"));
        EndlessScore record = MapProgLoader.LoadData(Scenes.Levels[0].myMapProgData).endlessScoreDict.Values.Single();
        Assert.Equal((3, 0), (record.stage, record.wave));   // shown as 4-1
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void RetryingTheCheckpointAndQuickRestartRestoreTheStagesStart()
    {
        using var s = NewGame("Map1", "Diablo");
        s.Run("key StartWave", "wait 6");
        Assert.Contains("Defeat Text: DEFEAT", s.Run("screen"));
        string screen = s.Run("click Retry Checkpoint Button", "wait 2", "screen");
        Assert.Contains("Lives Text: 1", screen);
        Assert.Contains("Souls Text: 100", screen);
        Assert.True(GameEndHandler.I.playerIsAlive);
        Assert.Equal((0, 0), (Level.stageNumber, Level.waveNumber));
        Assert.Empty(EnemyCollection.enemyCollection);
        s.Run("key StartWave", "wait 1");
        Assert.True(WaveManager.I.waveHasStarted);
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
        s.Run(MenuTests.Win("Map1"));
        string screen = s.Run("click Shrines Tab", "wait 1", "click Challenge 1", "wait 1", "click Start Challenge Button", "wait 4", "screen");
        ChallengeShrine shrine = ChallengeManager.I.shrine;
        Assert.True(ChallengeManager.I.isChallenge);
        Assert.True(shrine.myTile.terrainData.isShrine && shrine.myTile.terrainData.isAirSpace);
        Assert.Contains("Forest Cost", screen);
        Assert.Equal(4, shrine.myChallenge.spirits.Count);
        Assert.Equal(DifficultyType.Baron, DifficultyManager.I.selectedSettings.difficultyType);
        StageData stages = WaveManager.I.selectedLevel;

        // Continuing the saved challenge from the menu plays the challenge map's own stages.
        s.Run("key EnterEscMenu", "click Quit To Menu Button", "wait 3", "click Shrines Tab", "wait 1",
            "click Challenge 1", "wait 1", "click Continue Challenge Button", "wait 4");
        Assert.True(ChallengeManager.I.isChallenge);
        Assert.Same(stages, WaveManager.I.selectedLevel);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void GreedTurnsSoulsIntoGoldAtEachSaveAndGluttonyPricesTheSpiritsBesideIt()
    {
        foreach (string challenge in new[] { "Challenge 1", "Challenge 2" })
        {
            using var s = new Session();
            s.Run("wait 2", "click Play Button", "wait 2");
            s.Run(MenuTests.Win("Map1"));
            s.Run("click Shrines Tab", "wait 1", "click " + challenge, "wait 1", "click Start Challenge Button", "wait 4");
            ShrineScriptable shrine = ChallengeManager.I.shrine.myShrine;
            if (shrine is GreedShrine greed)
            {
                int gold = greed.gold.Count;
                s.Run("key StartWave");
                for (int i = 0; i < 60 && WaveManager.I.waveHasStarted; i++)   // each enemy falls as it spawns (one life here)
                {
                    s.Run("wait 0.5");
                    SpiritLevel.Enemies().ForEach(e => e.health.DamageBy(1000, 0));
                }
                int souls = ResourceManager.I.souls.Count;
                s.Run("wait 5");   // the wave's end saved the run
                Assert.Equal(gold + souls / 4, greed.gold.Count);
                Assert.Contains("Gold Text: " + greed.gold.Count, s.Run("screen"));
            }
            else
            {
                Assert.Contains("Gluttony Cost: 0", s.Run("screen"));
                s.Run("key PlaceBlessings", "click Hex[0,0,0]", "key SelectSpirit1", "click Hex[0,0,0]", "wait 1");
                Assert.Equal(25, ((GluttonyShrine)shrine).SacrificeCost);   // half the resale of the spirit beside it
                Assert.Contains("Gluttony Cost: 25", s.Run("screen"));
            }
            Assert.Empty(s.Errors);
        }
    }

    [Fact]
    public void ThePreviewShowsTheNextWaveAndAHoveredWaveAndTheScoreGrowsWithSouls()
    {
        using var s = NewGame();
        string screen = s.Run("screen");
        Assert.Contains("Enemy Card 1 Count: 2", screen);
        Assert.Contains("Wave Enemy 1 Count: 3", s.Run("hover Wave Marker 2", "screen"));
        s.Run("hover Stage Text", "key StartWave", "wait 9");
        Assert.Contains("Enemy Card 1 Count: 3", s.Run("screen"));
        Assert.Equal((int)(ResourceManager.I.souls.Count * 1f), ScoreManager.I.score);
        Assert.Contains("Score Text: " + ScoreManager.I.score, s.Run("screen"));
        Assert.Empty(s.Errors);
    }
}
