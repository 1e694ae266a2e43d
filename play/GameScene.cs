using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>The "Game Scene": a level's map, waves, enemies and HUD, and the assets a level is built from.</summary>
public static partial class Scenes
{
    /// <summary>The prefabs and assets a level is built from: tiles, spawn, base, souls and the enemy type.</summary>
    static void CreateLevelAssets()
    {
        Souls = Asset<Resource>("Souls", ("label", "Souls"));
        Grunt = Asset<EnemyStats>("Grunt Stats", ("ID", "Grunt"), ("enemyLabel", "Grunt"), ("health", 20), ("speed", 1f), ("soulValue", 2));
        BaseHex = Prefab("Hex", go =>
        {
            Add<BoxCollider>(go).size = new Vector3(1.7f, 0.2f, 1.5f);
            Add<EnemyContainer>(go);
            Add<TileMovementHandler>(go);
        });
        TileData = Prefab("Terrain Data", go => Add<TerrainTile>(go, ("outlineObj", Obj("Outline", go.transform, false))));
        BaseTile = Prefab("Base", null);
        SpawnAll = Prefab("Spawn ALL", go =>
        {
            GameObject features = Obj("Tile Features <1>", go.transform);
            EnemyPath runner = Path("Runner Path", features.transform, false), flier = Path("Flier Path", features.transform, true);
            var spawner = Add<EnemySpawner>(Obj("Enemy Spawner", go.transform), ("runnerPath", runner), ("flierPath", flier));
            Add<SpawnTile>(go, ("spawner", spawner), ("enemyPath", runner),
                ("pathDrawer", runner.GetComponent<PathDrawer>()));
        });
    }

    static EnemyPath Path(string name, Transform parent, bool flier)
    {
        GameObject go = Obj(name, parent);
        Add<LineRenderer>(go);
        var path = Add<EnemyPath>(go, ("isFlierPath", flier));
        Add<PathDrawer>(go, ("parentPath", path));
        return path;
    }

    static GameObject TileFeature(string name) => Prefab(name, null);

    /// <summary>A hexagon of radius MapSize: a spawn at one corner, the base at the opposite one, standard tiles between.</summary>
    static MapScriptable Map(string name)
    {
        var indices = new List<CubeIndex>();
        for (int x = -MapSize; x <= MapSize; x++)
            for (int y = Math.Max(-MapSize, -x - MapSize); y <= Math.Min(MapSize, -x + MapSize); y++)
                indices.Add(new CubeIndex(x, y, -x - y));
        CubeIndex spawn = new CubeIndex(-MapSize, MapSize, 0), home = new CubeIndex(MapSize, -MapSize, 0);
        List<T> Each<T>(Func<CubeIndex, T> f) => indices.Select(f).ToList();
        var data = new MapData
        {
            indeces = indices, buildings = Each(i => ""), blessings = Each(i => false), divineBlessings = Each(i => false),
            walkables = Each(i => true), buildables = Each(i => false), corrupteds = Each(i => false), towerStatuses = Each(i => (TowerStatus)null),
            isInactives = Each(i => false), isBase = Each(i => i.Equals(home)), isAirSpace = Each(i => false), isElementals = Each(i => false),
            elementTypes = Each(i => ElementType.Fire), spawnPoints = Each(i => i.Equals(spawn)), spawnTypes = Each(i => SpawnType.All),
        };
        return Asset<MapScriptable>(name, ("mapData", data), ("mapShape", MapShape.Hexagon), ("mapWidth", MapSize), ("mapHeight", MapSize),
            ("blessings", data.blessings.ToList()), ("divineBlessings", data.divineBlessings.ToList()));
    }

    /// <summary>Two stages of two waves of grunts.</summary>
    static StageData Stages(string name)
    {
        var stages = Enumerable.Range(1, 2).Select(st => Asset<Stage>(name + " Stage " + st, ("waves", Enumerable.Range(1, 2).Select(w => new Wave
        {
            packs = new List<Pack> { new Pack { enemyType = Grunt, amountToSpawn = 2 + w + st, timeBetweenSpawns = 1f } },
            elites = new List<Pack>(), waveSouls = 10,
        })))).ToList();
        var data = Asset<StageData>(name + " Stage Data", ("stages", stages), ("startingSouls", 100));
        data.CalculateSoulGain();
        return data;
    }

    /// <summary>
    /// The level: the hex grid and its terrain builder, the object tagged "Save and Load" that the
    /// scene loaders look for, and the managers the level load calls. The loaded LevelData fills it.
    /// </summary>
    static void BuildGameScene()
    {
        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 20f, 0f);
        camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        Add<Camera>(camera);
        Add<EventSystem>(Obj("EventSystem"));

        GameObject canvasGo = Ui("Game Canvas", null);
        canvasGo.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        Add<Canvas>(canvasGo);
        Transform hud = canvasGo.transform;

        GameObject gridGo = Obj("Hex Grid");
        var terrain = Add<TerrainBuilder>(Obj("Terrain Builder"), ("selectedActionText", Text("Build Action Text", hud, "")),
            ("terrainDataObj", TileData), ("spawnAllGameObject", SpawnAll), ("spawnGroundGameObject", SpawnAll), ("spawnFlierGameObject", SpawnAll),
            ("baseGameObject", BaseTile), ("fireTileObj", TileFeature("Fire Tile")), ("lightningTileObj", TileFeature("Lightning Tile")),
            ("windTileObj", TileFeature("Wind Tile")), ("corruptedGameObject", TileFeature("Corrupted Tile")), ("airSpaceObj", TileFeature("Air Space")));
        Add<TileTypeSetter>(gridGo, ("baseHex", BaseHex));
        var grid = Add<HexGrid>(gridGo, ("terrainBuilder", terrain), ("mapShape", MapShape.Hexagon), ("mapWidth", MapSize), ("mapHeight", MapSize));
        Set(terrain, "hexGrid", grid);

        GameObject saveGo = Obj("Save and Load");
        saveGo.tag = "Save and Load";
        var mapLoader = Add<MapLoader>(saveGo, ("hexGrid", grid), ("terrainBuilder", terrain), ("map", Levels[0].map));
        var progressSaver = Add<ProgressSaver>(saveGo, ("mapSaver", Add<MapSaver>(saveGo, ("hexGrid", grid))));
        var levelLoader = Add<LevelLoader>(saveGo, ("mapLoader", mapLoader), ("progressSaver", progressSaver), ("playlistSelector", Add<PlaylistSelector>(saveGo)));
        MoveablePanel blessingPanel = Panel("Blessing Panel", hud, true);
        Add<CheckpointLoader>(saveGo, ("levelLoader", levelLoader), ("blessingPanel", blessingPanel));

        GameObject waves = Obj("Wave Manager");
        Add<GameEndHandler>(Obj("Game End Handler"));
        Add<LureManager>(Obj("Lure Manager"));
        Add<PathChecker>(Obj("Path Checker"));
        var elites = Add<EliteScaler>(waves);
        Add<EliteSpawner>(waves);
        Add<EventModSelector>(waves);
        Add<EventCanvasHandler>(waves, ("speedLinesMat", new Material((Shader)null) { name = "Speed Lines" }));
        Add<EventModHandler>(waves, ("modTransform", waves.transform), ("eModTmp", Text("Event Mod Text", hud, "")));
        Add<EventWaveManager>(waves, ("eventPanel", Panel("Event Panel", hud, false)));
        GameObject preview = Ui("Enemy Preview", hud);
        var cards = Enumerable.Range(1, 3).Select(i => EnemyCardUi("Enemy Card " + i, preview.transform)).ToList();
        var enemyPreview = Add<EnemyPreview>(preview, ("cards", cards), ("warningAnimator", Add<Animator>(Ui("Flier Warning", preview.transform, false))),
            ("eliteCountTmp", Text("Elite Count", preview.transform, "")), ("moreEnemiesNotif", Ui("More Enemies", preview.transform, false)),
            ("enemyVidPlayerObj", Ui("Enemy Video", preview.transform, false)));
        GameObject trackerGo = Ui("Wave Tracker", hud);
        var waveTracker = Add<WaveTracker>(trackerGo, ("stageTmp", Text("Stage Text", trackerGo.transform, "")), ("waveTmp", Text("Wave Text", trackerGo.transform, "")));
        Add<WaveManager>(waves, ("enemyPreview", enemyPreview), ("waveTracker", waveTracker));
        Add<SpawnManager>(Obj("Spawn Manager"), ("mapLoader", mapLoader), ("eliteScaler", elites));

        GameObject diff = Obj("Difficulty Manager");
        Add<DiffModIconManager>(diff);
        var diffManager = Add<DifficultyManager>(diff);
        Add<CheckpointResaleSetter>(diff, ("mapLoader", mapLoader), ("diffManager", diffManager));
        Add<ResourceManager>(Obj("Resource Manager"), ("souls", Souls));
        GameObject lives = Ui("Lives", hud);
        Add<LifeTracker>(lives);
        Add<TextUpdater>(lives, ("tmps", new[] { Text("Lives Text", lives.transform, "") }));
        GameObject soulsGo = Ui("Souls", hud);
        Add<TextUpdater>(soulsGo, ("tmps", new[] { Text("Souls Text", soulsGo.transform, "") }), ("resourceToTrack", Souls));
        Add<TileBlesser>(Obj("Tile Blesser"), ("mapLoader", mapLoader), ("counterTmp", Text("Blessings Text", blessingPanel.transform, "")),
            ("blessingPanel", blessingPanel));
        Add<TileTierHandler>(Obj("Tile Tier Handler"));
        GameObject score = Ui("Score", hud);
        Add<ScoreManager>(score, ("textUpdater", Add<TextUpdater>(score, ("tmps", new[] { Text("Score Text", score.transform, "") }))),
            ("pointsTmp", Text("Score Points Text", score.transform, "")), ("stageTmp", Text("Score Stage Text", score.transform, "")),
            ("diffTmp", Text("Score Difficulty Text", score.transform, "")), ("scoreGainTmp", Text("Score Gain Text", score.transform, "")),
            ("gainPanel", Panel("Score Gain Panel", score.transform, false)), ("multiPerDiff", 0.25f), ("stageMultipliers", new[] { 1f, 1.5f, 2f }));
        Add<EndGameManager>(Obj("End Game Manager"));
        Add<ChallengeManager>(Obj("Challenge Manager"), ("challengeDifficulty", Difficulties[2]));
        Add<EndlessModeManager>(Obj("Endless Mode Manager"), ("progSaver", progressSaver), ("waveTracker", waveTracker), ("enemyPrev", enemyPreview));
        Add<EndlessScaler>(Obj("Endless Scaler"));
        GameObject tutorial = Ui("Tutorial", hud);
        Transform tt = tutorial.transform;
        MoveablePanel ttPanel = Panel("Tutorial Tooltip Panel", tt, false);
        var tooltip = Add<TooltipPanel>(Ui("Tutorial Tooltip", tt, false), ("myPanel", ttPanel), ("resetOnStateReset", false),
            ("titleTmp", Text("Tutorial Title", ttPanel.transform, "")), ("descTmp", Text("Tutorial Text", ttPanel.transform, "")));
        var director = Add<TutorialDirector>(tutorial, ("mapLoader", mapLoader), ("tutorialTT", tooltip), ("arrowObj", Obj("Tutorial Arrow", null, false)),
            ("startBtn", Ui("Tutorial Start Button", tt, false)), ("blessingBtns", Ui("Tutorial Blessing Buttons", tt, false)),
            ("spiritPanel", Panel("Tutorial Spirit Panel", tt, false)), ("spiritBar", Ui("Tutorial Spirit Bar", tt).transform),
            ("closeBtn", Ui("Tutorial Close Button", ttPanel.transform, false)), ("restartButtons", new[] { Ui("Restart Button", hud) }));
        GameObject next = Btn("Tutorial Next Button", ttPanel.transform, "NEXT", director.EndCurrentSegment).gameObject;
        next.SetActive(false);
        Set(director, "nextSegBtn", next);

        Add<SuperHighlighter>(Obj("Super Highlighter"));
        GameObject speed = Ui("Fast Forward", hud);
        var timeScale = Add<TimeScaleHandler>(speed, ("fastScale", 2), ("enabledBtn", Ui("Fast Forward On", speed.transform, false)),
            ("disabledBtn", Ui("Fast Forward Off", speed.transform)));
        Add<KeyboardInput>(Obj("Keyboard Input"), ("timeScaleHandler", timeScale), ("towerButtonTransform", Ui("Spirit Bar", hud).transform));
        GameObject upgrade = Ui("Upgrade Panel", hud);
        Add<PanelDeselectionGroup>(upgrade);
        MoveablePanel upgradeBody = Panel("Upgrade Panel Body", upgrade.transform, false);
        var upgradePanel = Add<UpgradePanel>(upgrade, ("panel", upgradeBody), ("bottomPanel", Panel("Bottom Panel", hud, true)),
            ("titleTmp", Text("Upgrade Title", upgradeBody.transform, "")), ("resaleTmp", Text("Resale Text", upgradeBody.transform, "")));
        Set(upgradePanel, "seller", Add<TowerSeller>(upgrade, ("panel", upgradePanel)));

        MoveablePanel settings = Panel("Settings Panel", hud, false);
        Add<CanvasPanelManager>(Obj("Canvas Panel Manager"), ("settingsManager", SettingsUi(settings, settings.AnimateOut)));
        BuildSpirits(hud);
    }

    /// <summary>A stat bar of five pips, each with a fill child that shows when the stat reaches it.</summary>
    static Transform StatBar(string name, Transform parent)
    {
        Transform bar = Ui(name, parent).transform;
        for (int i = 1; i <= 5; i++)
            Ui(name + " Fill " + i, Ui(name + " Pip " + i, bar).transform, false);
        return bar;
    }

    static EnemyCard EnemyCardUi(string name, Transform parent)
    {
        GameObject go = Ui(name, parent, false);
        Transform t = go.transform;
        return Add<EnemyCard>(go, ("enemyNameTmp", Text(name + " Name", t, "")), ("enemyCountTmp", Text(name + " Count", t, "")),
            ("healthBar", StatBar(name + " Health Bar", t)), ("regenBar", StatBar(name + " Regen Bar", t)),
            ("armorBar", StatBar(name + " Armor Bar", t)), ("speedBar", StatBar(name + " Speed Bar", t)),
            ("flierIcon", Ui(name + " Flier Icon", t, false)), ("abilityRt", Ui(name + " Ability", t, false).transform),
            ("abilityImage", Add<Image>(Ui(name + " Ability Icon", t))), ("abilityTitle", Text(name + " Ability Title", t, "")),
            ("abilityDesc", Text(name + " Ability Description", t, "")), ("healthTmp", Text(name + " Health", t, "")),
            ("regenTmp", Text(name + " Regen", t, "")), ("armorTmp", Text(name + " Armor", t, "")), ("speedTmp", Text(name + " Speed", t, "")),
            ("frame", Add<Image>(go)), ("portraitImage", Add<RawImage>(Ui(name + " Portrait", t))));
    }
}
