/*
 * Builds, in code, the assets and scene objects a playable level needs: enemy stats and prefabs,
 * breach modifier collections, elite modifiers, shrine parts, hexagonal maps, stage data, tutorial
 * steps and the game scene with its HUD. The static fields carry results between these methods, so
 * the order of calls matters. CreateLevelAssets must run before BuildGameScene, which reads
 * EnemyPf, breachMods, richBreachMods, the elite lists and EndlessStages. Grunt must exist before
 * CreateEnemyTypes, RichBreachMods and Stages, which all refer to it. Inside BuildGameScene each
 * component is added after the objects it takes, and Set later closes any links that point both
 * ways.
 */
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
    /// <summary>
    /// The pooled enemy prefab from EnemyPrefab. The spawn prefab's EnemySpawner and the scene's
    /// GlobalEnemySpawner both take its Enemy component, so it must be built before either.
    /// </summary>
    public static GameObject EnemyPf;
    /// <summary>Map4's enemy types: a flier, and enemies with a speed aura, a spawn on death, and a heal below half health and of its neighbours on death.</summary>
    public static EnemyStats Bat, Captain, Splitter, Troll;
    /// <summary>
    /// One endless stage whose wave list starts empty. It is handed to EndlessModeManager as its
    /// endlessStageData.
    /// </summary>
    public static StageData EndlessStages;
    /// <summary>
    /// The breach pair for regular stages. BuildGameScene passes each collection twice, once for
    /// each of the two stages.
    /// </summary>
    static (PlayerModCollection player, EnemyModCollection enemy) breachMods;
    /// <summary>
    /// Filled by position from RichBreachMods' (create, player, enemy) return. The slot named
    /// player therefore holds the collection with the fire-hellement card, and noCreate holds the
    /// one with the souls card.
    /// </summary>
    static (PlayerModCollection player, PlayerModCollection noCreate, EnemyModCollection enemy) richBreachMods;
    /// <summary>
    /// One modifier that adds 100 percent elite health. This field is public, unlike the other
    /// elite modifier fields.
    /// </summary>
    public static List<EliteModifier> TitanMods;
    /// <summary>
    /// These become EliteScaler's base speed modifier, its endless scaling list and its only
    /// per-stage list.
    /// </summary>
    static EliteSpeedModifier eliteBaseSpeed;
    static List<EliteModifier> eliteStage2, eliteEndless;

    /// <summary>The prefabs and assets a level is built from: tiles, spawn, base, souls, the enemy and its model, breach mods.</summary>
    static void CreateLevelAssets()
    {
        // The souls resource is the one that ResourceManager and the HUD's souls text both track.
        Souls = Asset<Resource>("Souls", ("label", "Souls"));
        // Each pair names a field of the asset and its value. The three scale arrays have one
        // entry per step, and health starts at healthScales' first value of 20.
        Grunt = Asset<EnemyStats>("Grunt Stats", ("ID", "Grunt"), ("enemyLabel", "Grunt"), ("health", 20), ("speed", 8f), ("soulValue", 2),
            ("scalesToStage", true), ("healthScales", new[] { 20, 40, 60 }), ("regenScales", new[] { 0, 2, 4 }), ("armorScales", new[] { 0, 2, 4 }),
            ("model", EnemyModel("Grunt")));
        // Built before SpawnAll because the spawn prefab reads EnemyPf's Enemy component when it
        // is made.
        EnemyPf = EnemyPrefab();
        // Runs after Grunt is assigned. The Splitter's spawn-on-death ability stores Grunt as the
        // stats to spawn, so reversing these calls would leave that reference null.
        CreateEnemyTypes();
        // The base hex cell: a box collider with an 8.5 by 7.5 footprint, plus the containers for
        // enemies and tile movement. TileTypeSetter receives it as baseHex.
        BaseHex = Prefab("Hex", go =>
        {
            Add<BoxCollider>(go).size = new Vector3(8.5f, 1f, 7.5f);
            Add<EnemyContainer>(go);
            Add<TileMovementHandler>(go);
        });
        // The terrain data tile gets an Outline child that starts inactive, and TerrainTile holds
        // a reference to it.
        TileData = Prefab("Terrain Data", go => Add<TerrainTile>(go, ("outlineObj", Obj("Outline", go.transform, false))));
        // The base holds the tagged crystal, which has an idle clip of 1 second and a damage clip
        // of 0.5 seconds, neither with an end event.
        BaseTile = Prefab("Base", go =>
        {
            GameObject crystal = Obj("Base Crystal", go.transform);
            crystal.tag = "Base Crystal";
            Animated(crystal, ("Crystal Idle", 1f, null), ("Crystal Damage", 0.5f, null));
        });
        // A single spawn prefab. BuildGameScene hands it to the terrain builder for all three
        // spawn kinds: all, ground and flier.
        SpawnAll = Prefab("Spawn ALL", go =>
        {
            GameObject features = Obj("Tile Features <1>", go.transform);
            // Both paths sit under the features child. Only the second is flagged as a flier path.
            EnemyPath runner = Path("Runner Path", features.transform, false), flier = Path("Flier Path", features.transform, true);
            // The spawner gets the enemy prefab and both paths. The SpawnTile keeps only the
            // runner path and that path's PathDrawer.
            var spawner = Add<EnemySpawner>(Obj("Enemy Spawner", go.transform), ("enemyPf", EnemyPf.GetComponent<Enemy>()),
                ("runnerPath", runner), ("flierPath", flier));
            Add<SpawnTile>(go, ("spawner", spawner), ("enemyPath", runner),
                ("pathDrawer", runner.GetComponent<PathDrawer>()));
        });

        // Breach mods: souls for the player, extra health for the enemies, one collection a stage.
        var souls = Enumerable.Range(1, 3).Select(i => (PlayerEventMod)Asset<GetSoulsEventMod>("Souls Mod " + i, ("range", new Vector2(10 * i, 20 * i)))).ToList();
        // A single health asset ranging from 0.1 to 0.3. It is shared by all three enemy mod lists
        // below.
        var health = Asset<HealthEventMod>("Health Mod", ("modRange", new Vector2(0.1f, 0.3f)));
        var pTitles = Asset<PmodTitleInitializer>("Player Mod Titles", ("onlySouls", new PmodTitleInitializer.TitleSet { title = "BREACHMODS.TITLE.SOULS" }));
        var eTitles = Asset<EmodTitleInitializer>("Enemy Mod Titles", ("healthSetsSingle", new[] { new EmodTitleInitializer.TitleSet { title = "BREACHMODS.TITLE.HEALTH" } }));
        // Take and Skip split the three souls mods one per list: mods1 gets (10, 20), mods2 gets
        // (20, 40) and mods3 gets (30, 60).
        var playerMods = Asset<PlayerModCollection>("Player Mods", ("pModTitleInit", pTitles),
            ("groups", new[] { new PlayerModGroup { mods1 = souls.Take(1).ToList(), mods2 = souls.Skip(1).Take(1).ToList(), mods3 = souls.Skip(2).ToList() } }));
        // Every list holds the same health asset, so each breach offers the same enemy mod
        // whichever list is read.
        var enemyMods = Asset<EnemyModCollection>("Enemy Mods", ("eModTitleInit", eTitles), ("groups", new[] { new EnemyModGroup
            { mods1 = new List<EnemyEventMod> { health }, mods2 = new List<EnemyEventMod> { health }, mods3 = new List<EnemyEventMod> { health } } }));
        breachMods = (playerMods, enemyMods);
        // Runs before RichBreachMods, but neither method reads the other's results; only
        // BuildGameScene reads the elite fields.
        CreateEliteAssets();
        richBreachMods = RichBreachMods();
        // The endless stage data wraps one Stage asset whose waves list is new and empty.
        EndlessStages = Asset<StageData>("Endless Stage Data", ("stages", new[] { Asset<Stage>("Endless Stage", ("waves", new List<Wave>())) }));
    }

    /// <summary>Map4's enemy types, each as its EnemyStats asset: the ability it carries and the card text that names it.</summary>
    static void CreateEnemyTypes()
    {
        // Builds an enemy's stats with 8 speed and 2 souls. Its ability card keys come from the
        // upper-cased label, so Troll gives "ENEMY.ABILITYNAMES.TROLL". The model is a flier
        // whenever any extra field is named isFlier, whatever its value. A null ability yields an
        // empty abilities array and hasAbility set to false.
        EnemyStats Type(string label, int health, EnemyAbility ability, params (string, object)[] fields)
        {
            var stats = Asset<EnemyStats>(label + " Stats", ("ID", label), ("enemyLabel", label), ("health", health), ("speed", 8f), ("soulValue", 2),
                ("model", EnemyModel(label, fields.Any(f => f.Item1 == "isFlier"))), ("abilities", ability == null ? new EnemyAbility[0] : new[] { ability }),
                ("hasAbility", ability != null), ("abilityName", "ENEMY.ABILITYNAMES." + label.ToUpper()), ("abilityDesc", "ENEMY.ABILITYDESC." + label.ToUpper()));
            // The extra fields are applied after the asset is made, so a field given here
            // overrides the same field set at creation. Bat's isFlier reaches its stats this way.
            foreach (var (field, value) in fields)
                Set(stats, field, value);
            return stats;
        }
        // The Bat has 20 health and no ability, so its card has no ability text to show. The
        // isFlier pair makes both its model and its stats flier ones.
        Bat = Type("Bat", 20, null, ("isFlier", true));
        // A Captain's aura has a radius of 6 and adds 0.25 speed to the enemies inside it, played
        // with its own aura effect.
        Captain = Type("Captain", 40, Asset<SpeedAura>("Captain Speed Aura", ("auraRadius", 6f), ("auraVfx", Vfx("Speed Aura Vfx")), ("bonusSpeed", 0.25f)));
        // A Splitter on death spawns two Grunts, 0.2 seconds apart.
        Splitter = Type("Splitter", 20, Asset<SpawnEnemyOnDeath>("Splitter Spawn On Death", ("enemyStats", Grunt), ("count", 2), ("spawnDelay", 0.2f)));
        // The Troll has 100 health and a rapid heal whose percentage is 0.1, with a tick rate of
        // 0.2 over a duration of 1.
        Troll = Type("Troll", 100, Asset<RapidHealAbility>("Troll Rapid Heal", ("healPercentage", 0.1f), ("tickRate", 0.2f), ("duration", 1f)));
        // Type carries at most one ability, so the Troll's second ability is appended here.
        // hasAbility is already true from the first.
        Troll.abilities.Add(Asset<HealNearbyOnDeath>("Troll Heal Nearby On Death", ("healPercentage", 50f), ("healRadius", 10f), ("explosionVfx", Vfx("Heal Burst Vfx"))));
    }

    /// <summary>The elites' base speed and the elite modifiers that stages, endless stages, Titans and breaches add.</summary>
    static void CreateEliteAssets()
    {
        // Every elite's base speed rises by 6.
        eliteBaseSpeed = Asset<EliteSpeedModifier>("Elite Base Speed", ("increaseSpeedBy", 6f));
        // The only per-stage elite list, with 50 percent more health. EliteScaler receives it as
        // the sole entry of stageEliteMods.
        eliteStage2 = new List<EliteModifier> { Asset<EliteHealthModifier>("Elite Health 50", ("healthIncreasePercentage", 50f)) };
        // In endless mode elites gain 1 more speed per scaling step.
        eliteEndless = new List<EliteModifier> { Asset<EliteSpeedModifier>("Elite Speed 1", ("increaseSpeedBy", 1f)) };
        // Doubles elite health, since the increase is 100 percent.
        TitanMods = new List<EliteModifier> { Asset<EliteHealthModifier>("Titans Elite Health", ("healthIncreasePercentage", 100f)) };
    }

    /// <summary>
    /// The breach of endless stages: blessings, a fire hellement
    /// (souls in endless stages where no tile is free for one) or an element tier for the player; armour and
    /// an elite modifier, health and speed, or extra grunts and a larger wave with regeneration for the enemies.
    /// </summary>
    static (PlayerModCollection, PlayerModCollection, EnemyModCollection) RichBreachMods()
    {
        // A title for each card the player may get: blessings, souls, an element's tier, a hellement the player places where they like.
        var pTitles = Asset<PmodTitleInitializer>("Rich Player Mod Titles");
        // Six title fields, each keyed by its kind. For example, ("fireUp1", "FIREUP") gives the
        // title "BREACHMODS.TITLE.FIREUP".
        foreach (var (field, kind) in new[] { ("onlyBlessings", "BLESSINGS"), ("onlySouls", "SOULS"), ("fireUp1", "FIREUP"), ("lightningUp1", "LIGHTNINGUP"),
            ("windUp1", "WINDUP"), ("placeAnyHelleAnyTile", "PLACEHELLEMENT") })
            Set(pTitles, field, new PmodTitleInitializer.TitleSet { title = "BREACHMODS.TITLE." + kind });
        // A single group. mods1 gives 2 to 4 blessings, mods2 gives 40 to 60 souls, and mods3
        // raises one element by one tier in flat mode.
        var player = Asset<PlayerModCollection>("Rich Player Mods", ("pModTitleInit", pTitles), ("groups", new[] { new PlayerModGroup
        {
            mods1 = new List<PlayerEventMod> { Asset<GetBlessingsEventMod>("Blessings Mod", ("bonusRange", new Vector2(2, 4))) },
            mods2 = new List<PlayerEventMod> { Asset<GetSoulsEventMod>("Rich Souls Mod", ("range", new Vector2(40, 60))) },
            mods3 = new List<PlayerEventMod> { Asset<UpgradeElementTier>("Element Tier Mod", ("upgradeMode", UpgradeElementTier.UpgradeMode.Flat), ("tierUpCount", 1), ("elementsToUpgrade", 1)) },
        } }));
        // Where a tile is free for one, the souls card gives way to a hellement: the player picks one tile to turn to fire.
        var create = Asset<PlayerModCollection>("Hellement Player Mods", ("pModTitleInit", player.pModTitleInit), ("groups", new[] { new PlayerModGroup
        {
            // Reuses the same list objects for mods1 and mods3, along with the same title
            // initializer. Only mods2 differs, swapping souls for one fire hellement on one tile
            // of the player's choice.
            mods1 = player.groups[0].mods1, mods3 = player.groups[0].mods3,
            mods2 = new List<PlayerEventMod> { Asset<CreateHellementsEventMod>("Create Fire Hellement Mod", ("hellementSelectionType", HellementSelectionType.Any),
                ("tileSelectionType", HellementSelectionType.Any), ("tileSelectionCount", 1), ("tileTotalCount", 1), ("dontRandomizeElement", true), ("selectedElementType", ElementType.Fire)) },
        } }));
        // Returns a new list on each call, so a kind's Single and Multi fields never share one
        // list.
        List<EmodTitleInitializer.TitleSet> Titles(string kind) => new List<EmodTitleInitializer.TitleSet> { new EmodTitleInitializer.TitleSet { title = "BREACHMODS.TITLE." + kind } };
        var titles = Asset<EmodTitleInitializer>("Rich Enemy Mod Titles");
        // Sets 14 fields, two for each of seven kinds. For example, "eliteMod" sets
        // eliteModSetsSingle and eliteModSetsMulti, each titled "BREACHMODS.TITLE.ELITEMOD".
        foreach (string kind in new[] { "health", "armor", "speed", "regen", "spawn", "ability", "eliteMod" })
        {
            Set(titles, kind + "SetsSingle", Titles(kind.ToUpper()));
            Set(titles, kind + "SetsMulti", Titles(kind.ToUpper()));
        }
        // mods1 offers 2 to 4 armour, or an elite modifier that adds regeneration of 1, 2 or 3 by
        // stage. mods2 offers exactly 20 percent permanent health, since the range's ends are
        // equal, or 1 to 2 speed. mods3 offers two extra Grunts 0.5 seconds apart, one more count,
        // or 1 to 3 regeneration.
        var enemy = Asset<EnemyModCollection>("Rich Enemy Mods", ("eModTitleInit", titles), ("groups", new[] { new EnemyModGroup
        {
            mods1 = new List<EnemyEventMod> { Asset<ArmorEventMod>("Armor Mod", ("range", new Vector2(2, 4))),
                Asset<ApplyEliteModifer>("Elite Mod", ("possibleEliteMods", new[] { Asset<EliteRegenModifier>("Elite Regen", ("valuesPerStage", new[] { 1, 2, 3 })) })) },
            mods2 = new List<EnemyEventMod> { Asset<HealthEventMod>("Permanent Health Mod", ("modRange", new Vector2(0.2f, 0.2f)), ("isPermanent", true)),
                Asset<SpeedEventMod>("Speed Mod", ("modRange", new Vector2(1f, 2f))) },
            mods3 = new List<EnemyEventMod> { Asset<SpawnEnemiesMod>("Spawn Grunts Mod", ("validEnemies", new[] { new SpawnEnemiesMod.EnemyCounts { enemy = Grunt, count = 2, spawnDelay = 0.5f } })),
                Asset<CountEventMod>("Count Mod", ("modRange", new Vector2(1f, 1f))), Asset<RegenEventMod>("Regen Mod", ("range", new Vector2(1, 3))) },
        } }));
        // The order matters: the hellement collection comes first, so the caller's tuple stores it
        // under player, with the plain souls collection under noCreate.
        return (create, player, enemy);
    }

    /// <summary>
    /// The shrines' parts: Greed's gold, coins and support module; Gluttony's damage multiplier, visualiser and effects;
    /// Pride's eggs (a soul a wave; the dragon, a free spirit of its own, rises from the first egg at 1 soul, so it fights the
    /// challenge's second wave); Luring's lure for the fliers; Sloth's petrified spirits and blessings.
    /// </summary>
    static void CreateShrineAssets()
    {
        // A bare particle prefab. Unlike Vfx, it has no pooled VFX component.
        GameObject Effect(string name) => Prefab(name, go => Add<ParticleSystem>(go));
        var gold = Asset<Resource>("Gold", ("label", "Gold"));
        // ShrineTypes[0] is Greed. Its gold starts at 0, converts at 0.25 and grows by 5 each
        // fixed frame, with its own coin particles.
        Set(ShrineTypes[0], "gold", gold);
        Set(ShrineTypes[0], "startingGold", 0);
        Set(ShrineTypes[0], "conversionPercentage", 0.25f);
        Set(ShrineTypes[0], "goldPerFixedFrame", 5);
        Set(ShrineTypes[0], "psObj", Effect("Greed Coin Ps"));
        // The gold counter is a UI prefab whose TextUpdater follows the gold resource created
        // above.
        Set(ShrineTypes[0], "goldTracker", Prefab("Gold Tracker", go =>
        {
            UiRoot(go);
            Add<TextUpdater>(go, ("tmps", new[] { Text("Gold Text", go.transform, "") }), ("resourceToTrack", gold));
        }));
        // One support prefab with a range modifier of 1 and a support group that leaves out the
        // shrine itself. Greed and every shrine from index 3 on are given this same prefab.
        var support = Prefab("Shrine Support Modules", go =>
        {
            Add<RangeGroup>(go, ("modifiers", new[] { Asset<RangeModifier>("Shrine Range", ("range", 1)) }));
            Add<SupportGroup>(go, ("includeSelf", false));
        });
        Set(ShrineTypes[0], "supportModules", support);
        // Greed is the only shrine whose support modifier is non-empty: a 0.25 damage multiplier.
        Set(ShrineTypes[0], "suppMods", new[] { Asset<SupportModifier>("Greed Damage Support", ("supportMod", Asset<DamageMultiplier>("Greed Damage", ("damageMultiplier", 0.25f)))) });
        // ShrineTypes[1] is Gluttony, with a consumption percentage of 0.5 and a multiplier of 0.1
        // per hundred.
        Set(ShrineTypes[1], "consumptionPercentage", 0.5f);
        Set(ShrineTypes[1], "multiPerHundred", 0.1f);
        Set(ShrineTypes[1], "blankMultiplier", Asset<DamageMultiplier>("Gluttony Damage"));
        // The visualiser's SpriteRenderer is added on the prefab root itself. Its buff and
        // sacrifice indicators are separate empty prefabs.
        Set(ShrineTypes[1], "visualizerPf", Prefab("Gluttony Visualizer", go => Add<GluttonyVisualizer>(go, ("buffObj", Prefab("Gluttony Buff Indicator")),
            ("sacObj", Prefab("Gluttony Sacrifice Indicator")), ("tmp", Text("Gluttony Cost", go.transform, "")), ("sr", Add<SpriteRenderer>(go)))).GetComponent<GluttonyVisualizer>());
        Set(ShrineTypes[1], "powerUpVfx", Vfx("Gluttony Power Up Vfx"));
        Set(ShrineTypes[1], "sacrificeVfx", Vfx("Gluttony Sacrifice Vfx"));
        Set(ShrineTypes[1], "modVfxObj", Effect("Gluttony Tile Ps"));
        // The egg visualiser has one settings entry, with unit scale and no materials.
        var eggs = Prefab("Dragon Egg", go => Add<DragonShrineVisualizer>(go, ("tmp", Text("Dragon Egg Souls", go.transform, "")), ("eggObj", Obj("Egg", go.transform)),
            ("myRen", Add<MeshRenderer>(go)), ("myAnim", Add<Animator>(go)), ("settings", new[] { new DragonShrineVisualizer.VisualizerSettings { scale = Vector3.one, mats = new Material[0] } })));
        // ShrineTypes[2] is Pride. It uses the Dragon prefab's BuildingTile, so Dragon must be
        // built before this method, and it spawns one dragon. It gains 0.05 per soul, uses four
        // consumption effects numbered 1 to 4, and starts with an empty modifier dictionary.
        foreach (var (field, value) in new (string, object)[] { ("dragonSpirit", Dragon.GetComponent<BuildingTile>()), ("dragonSpawnAmount", 1), ("multiPerSoul", 0.05f),
            ("visualizerPf", eggs.GetComponent<DragonShrineVisualizer>()), ("damageMultiplier", Asset<DamageMultiplier>("Pride Damage")), ("modDict", new DragonShrine.SoulModifierDict[0]),
            ("consumptionVfxList", Enumerable.Range(1, 4).Select(i => Vfx("Pride Consumption Vfx " + i))), ("dragonEntranceVfx", Vfx("Dragon Entrance Vfx")),
            ("soulIncVfx", Vfx("Pride Soul Vfx")), ("modVfxObj", Effect("Pride Tile Ps")) })
            Set(ShrineTypes[2], field, value);
        // Every shrine from index 3 on gets the shared support prefab but an empty support
        // modifier array.
        foreach (ShrineScriptable shrine in ShrineTypes.Skip(3))
        {
            Set(shrine, "supportModules", support);
            Set(shrine, "suppMods", new SupportModifier[0]);
        }
        // ShrineTypes[4] is Sloth. It gets one petrified prefab per entry of SpiritPrefabs, named
        // "Petrified " plus the spirit's name, in the same order as SpiritPrefabs.
        foreach (var (field, value) in new (string, object)[] { ("animationDelay", 0.5f), ("shrineImpactVfx", Vfx("Sloth Impact Vfx")), ("animationVfx", Vfx("Sloth Petrify Vfx")),
            ("impactVfx", Vfx("Sloth Tile Impact Vfx")), ("blessingObj", Prefab("Petrified Blessing")), ("divineBlessingObj", Prefab("Petrified Divine Blessing")),
            ("petrifiedSpirits", SpiritPrefabs.Select(p => Prefab("Petrified " + p.name))) })
            Set(ShrineTypes[4], field, value);
    }

    /// <summary>An animator whose controller holds the given clips, each with an optional event at its end.</summary>
    static Animator Animated(GameObject go, params (string clip, float length, string evt)[] clips)
    {
        // Adds the Animator first and then builds its controller from the clip tuples, so the
        // caller gets back the Animator it can configure further.
        var animator = Add<Animator>(go);
        animator.runtimeAnimatorController = new RuntimeAnimatorController
        {
            name = go.name + " Controller",
            animationClips = clips.Select(c =>
            {
                // Each clip's length comes from its tuple, for example 0.5 seconds for the enemy's
                // Spawn clip.
                var clip = new AnimationClip { name = c.clip, length = c.length };
                // The event's time equals the clip's length, so the named method fires as the clip
                // ends. "Spawned" fires at 0.5 seconds. Unity calls the function by name on the
                // animated object's components.
                if (c.evt != null)
                    clip.AddEvent(new AnimationEvent { functionName = c.evt, time = c.length });
                return clip;
            }).ToArray(),
        };
        return animator;
    }

    /// <summary>An enemy's model: its hit collider, the animator whose "Spawn" clip ends in the "Spawned" event, and its effect points.</summary>
    static EnemyCollider EnemyModel(string name, bool flier = false) => Prefab(name + " Model", go =>
    {
        // The hit capsule stands on the ground up to 2.5, the height at which shots fly.
        var capsule = Add<CapsuleCollider>(go);
        capsule.center = new Vector3(0f, 1f, 0f);
        capsule.height = 3f;
        // Only ground enemies get the Spawned event at the end of Spawn. Fliers get none; their
        // rise is instead flagged on EnemyAnimator below. Die lasts 1 second for both kinds.
        Animated(go, ("Spawn", 0.5f, flier ? null : "Spawned"), ("Die", 1f, null));
        // EnemyCollider and VFXHandler share this Center child as their reference point.
        Transform center = Obj("Center", go.transform).transform;
        // The model's collider pool starts at 5 instances.
        Add<EnemyCollider>(go, ("center", center), ("healthBarTransform", Obj("Health Bar Point", go.transform).transform), ("initialPoolSize", 5));
        // Both flier flags follow the same argument. A flier rises to an air position of 5 over 1
        // second, and falls when it dies.
        Add<EnemyAnimator>(go, ("animateFlierRise", flier), ("flierDropsOnDeath", flier), ("airPos", 5f), ("flierAnimTime", 1f));
        // Elites are drawn 1.5 times normal size, the same factor the health bar uses for elites.
        Add<EliteSizeScaler>(go, ("normalSize", 1f), ("eliteSize", 1.5f));
        Add<VFXHandler>(go, ("vfxTransform", center));
        // The hellement handler lives on its own child and points back to the model root as
        // meshObj. Its fire, lightning and wind effects start inactive.
        Add<HellementVfxHandler>(Obj("Hellement Vfx", go.transform), ("meshObj", go), ("fireVfx", Obj("Fire Vfx", go.transform, false)),
            ("lightningVfx", Obj("Lightning Vfx", go.transform, false)), ("windVfx", Obj("Wind Vfx", go.transform, false)));
    }).GetComponent<EnemyCollider>();

    /// <summary>The pooled enemy: health, movement, armour, regen, loot, abilities, buffs, effects and damage popups.</summary>
    static GameObject EnemyPrefab() => Prefab("Enemy", go =>
    {
        // A trigger sphere, so the enemy detects overlaps without physically blocking anything.
        var trigger = Add<SphereCollider>(go);
        trigger.isTrigger = true;
        // The enemy pool starts at 10.
        var enemy = Add<Enemy>(go, ("initialPoolSize", 10));
        var health = Add<EnemyHealth>(go);
        var movement = Add<EnemyMovement>(go);
        var armor = Add<ArmorHandler>(go);
        Add<RegenHandler>(go);
        Add<LootHandler>(go);
        // The aura prefab is a trigger sphere of radius 1 with a pool of 2. The ability handler
        // stores its EnemyAura component.
        Add<EnemyAbilityHandler>(go, ("auraPf", Prefab("Enemy Aura", aura =>
        {
            var range = Add<SphereCollider>(aura);
            range.isTrigger = true;
            range.radius = 1f;
            Add<EnemyAura>(aura, ("initialPoolSize", 2));
        }).GetComponent<EnemyAura>()));
        Add<EnemyBuffHandler>(go);
        Add<EffectTracker>(go);
        Add<EnemyRotator>(go);
        // Makes one popup child per kind, driven by a 1-second Reset clip whose end event is
        // "DisablePopup". listCt of 1 matches the single popup in the list.
        DmgPopupManager.PopupList Popups(string kind)
        {
            GameObject popup = Obj(kind + " Popup", go.transform);
            Animated(popup, ("Reset", 1f, "DisablePopup"));
            var p = Add<DmgPopup>(popup, ("dmgTmp", Add<TextMeshPro>(popup)));
            return new DmgPopupManager.PopupList { popups = new List<DmgPopup> { p }, listCt = 1 };
        }
        // There are four popup lists: standard, burn, shock and armour damage.
        Add<DmgPopupManager>(go, ("standardList", Popups("Standard")), ("burnList", Popups("Burn")), ("shockList", Popups("Shock")), ("armorList", Popups("Armor")));

        // The health bar: shown (if the settings allow) once the enemy moves, its fill and trailing damage fill scaled to the health left.
        GameObject bar = Obj("Health Bar", go.transform), shown = Obj("Health Bar Shown", bar.transform), body = Obj("Health Bar Body", shown.transform, false);
        // This one container holds the damage fill, health fill, regen flash and armour fill, so
        // they all scale together.
        Transform fills = Obj("Health Bar Fills", body.transform).transform;
        // Created before the value setter, which takes this damage animator.
        var damage = Add<HealthBarDamageAnimator>(bar, ("damageFillTransform", Obj("Damage Fill", fills).transform));
        // The body starts inactive, and the shown layer is what the settings toggle. An elite's
        // bar is scaled to 1.5, matching EliteSizeScaler.
        Add<HealthBarEntranceAnimator>(bar, ("enemy", enemy), ("healthScript", health), ("movementScript", movement), ("parentObj", body), ("settingsParentObj", shown),
            ("fillsTransform", fills), ("normalScale", Vector3.one), ("eliteScale", new Vector3(1.5f, 1.5f, 1.5f)));
        // Sets the health fill from the health script and passes the change to the damage
        // animator.
        Add<HealthBarValueSetter>(bar, ("healthScript", health), ("healthFillTransform", Obj("Health Fill", fills).transform), ("damageAnimator", damage));
        // The regen flash is a sprite whose alpha changes in steps of 0.05.
        Add<HealthBarRegenAnimator>(bar, ("ren", Add<SpriteRenderer>(Obj("Regen Flash", fills))), ("alphaAdjustmentValue", 0.05f), ("healthScript", health));
        // The armour fill and the elite icon start inactive. This setter holds the enemy and its
        // armour handler to choose between them.
        Add<HealthBarTypeSetter>(bar, ("enemy", enemy), ("armorHandler", armor), ("armorFillObj", Obj("Armor Fill", fills, false)), ("eliteIconObj", Obj("Elite Icon", body.transform, false)));
        // Only the enemy is passed in here; the setter has no transform given to place.
        Add<HealthBarPositionSetter>(bar, ("enemy", enemy));
    });

    /// <summary>
    /// The dialog that asks before an action (removing a divine blessing): title, question, confirm and
    /// cancel; a click outside it cancels.
    /// </summary>
    static ConfirmationWindow ConfirmWindow(Transform hud)
    {
        // The root holds the window logic, and the panel it moves starts inactive.
        GameObject root = Ui("Confirmation Window", hud);
        MoveablePanel panel = Panel("Confirmation Panel", root.transform, false);
        Transform p = panel.transform;
        // The tint panel is parented to the HUD rather than to the window. The deselection group
        // counts only the panel's RectTransform as inside.
        var window = Add<ConfirmationWindow>(root, ("myPanel", panel), ("tintPanl", Panel("Confirmation Tint", hud, false)),
            ("titleTmp", Text("Confirmation Title", p, "")), ("descTmp", Text("Confirmation Text", p, "")),
            ("deselectionGroup", Add<PanelDeselectionGroup>(root, ("rts", new[] { (RectTransform)p }))));
        // The buttons are made after the window exists because their clicks call its Confirm and
        // Cancel. Their labels are found on children, including inactive ones.
        Set(window, "confirmTmp", Btn("Confirmation Confirm Button", p, "", window.Confirm).GetComponentInChildren<TextMeshProUGUI>(true));
        Set(window, "cancelTmp", Btn("Confirmation Cancel Button", p, "", window.Cancel).GetComponentInChildren<TextMeshProUGUI>(true));
        return window;
    }

    /// <summary>A pooled particle effect.</summary>
    static VFX Vfx(string name) => Prefab(name, go =>
    {
        // The main module's duration is set through its handle, which writes through to the
        // particle system.
        ParticleSystem.MainModule main = Add<ParticleSystem>(go).main;
        main.duration = 1f;
        // Each effect's pool starts at 3.
        Add<VFX>(go, ("initialPoolSize", 3));
    }).GetComponent<VFX>();

    /// <summary>
    /// A path object with a LineRenderer, an EnemyPath flagged for ground or flier, and a
    /// PathDrawer that points back to that path.
    /// </summary>
    static EnemyPath Path(string name, Transform parent, bool flier)
    {
        GameObject go = Obj(name, parent);
        Add<LineRenderer>(go);
        var path = Add<EnemyPath>(go, ("isFlierPath", flier));
        Add<PathDrawer>(go, ("parentPath", path));
        return path;
    }

    /// <summary>
    /// The prefab gets no setup action, so it is an empty object used as the terrain builder's
    /// feature tiles.
    /// </summary>
    static GameObject TileFeature(string name) => Prefab(name, null);

    /// <summary>A hexagon of radius MapSize: a spawn at one corner, the base at the opposite one, standard tiles between.</summary>
    static MapScriptable Map(string name)
    {
        // Collects cube coordinates with x + y + z = 0 inside the hexagon. For a MapSize of 1: x =
        // -1 gives y = 0 and 1; x = 0 gives y = -1, 0 and 1; x = 1 gives y = -1 and 0. That makes
        // 7 cells, and 3n(n+1)+1 in general.
        var indices = new List<CubeIndex>();
        for (int x = -MapSize; x <= MapSize; x++)
            for (int y = Math.Max(-MapSize, -x - MapSize); y <= Math.Min(MapSize, -x + MapSize); y++)
                indices.Add(new CubeIndex(x, y, -x - y));
        // Both corners satisfy x + y + z = 0 and lie at opposite ends of the same axis.
        CubeIndex spawn = new CubeIndex(-MapSize, MapSize, 0), home = new CubeIndex(MapSize, -MapSize, 0);
        // Every per-tile list follows indices' order, so entry k of any list describes indices[k].
        List<T> Each<T>(Func<CubeIndex, T> f) => indices.Select(f).ToList();
        // Every tile is walkable and none is buildable. Element types default to Fire, but no tile
        // is elemental. isBase and spawnPoints are each true at exactly one index.
        var data = new MapData
        {
            indeces = indices, buildings = Each(i => ""), blessings = Each(i => false), divineBlessings = Each(i => false),
            walkables = Each(i => true), buildables = Each(i => false), corrupteds = Each(i => false), towerStatuses = Each(i => (TowerStatus)null),
            isInactives = Each(i => false), isBase = Each(i => i.Equals(home)), isAirSpace = Each(i => false), isElementals = Each(i => false),
            elementTypes = Each(i => ElementType.Fire), spawnPoints = Each(i => i.Equals(spawn)), spawnTypes = Each(i => SpawnType.All),
        };
        // Width and height are both MapSize. ToList gives the asset blessing lists that are
        // separate from the lists inside mapData.
        return Asset<MapScriptable>(name, ("mapData", data), ("mapShape", MapShape.Hexagon), ("mapWidth", MapSize), ("mapHeight", MapSize),
            ("blessings", data.blessings.ToList()), ("divineBlessings", data.divineBlessings.ToList()));
    }

    /// <summary>
    /// Stage 1: a wave of grunts, then its breach wave; stage 2: one breach wave, so its breach opens
    /// as stage 1 ends. Victory comes after three short waves and two breach choices. Every map but the
    /// tutorial has these two stages, the count that endless mode (baseStageCount) goes on from.
    /// </summary>
    static StageData Stages(string name)
    {
        // One pack of count Grunts spawned 0.5 seconds apart, with no elites, worth 10 souls per
        // wave.
        Wave Grunts(int count) => new Wave
        {
            packs = new List<Pack> { new Pack { enemyType = Grunt, amountToSpawn = count, timeBetweenSpawns = 0.5f } },
            elites = new List<Pack>(), waveSouls = 10,
        };
        // The default is stage 1 with waves of 2 and 3 Grunts, and stage 2 with one wave of 3.
        var stages = new List<Stage>
        {
            Asset<Stage>(name + " Stage 1", ("waves", new[] { Grunts(2), Grunts(3) })),
            Asset<Stage>(name + " Stage 2", ("waves", new[] { Grunts(3) })),
        };
        // The tutorial replaces the whole list with a single stage of two one-Grunt waves.
        if (name == "Tutorial")
            stages = new List<Stage> { Asset<Stage>(name + " Stage 1", ("waves", new[] { Grunts(1), Grunts(1) })) };
        // Map4 replaces only stage 1, so its stage 2 remains the default single wave of 3 Grunts.
        if (name == "Map4")
        {
            // Stage 1: a wave of every enemy type, each its own pack (the flier first on the preview's cards), then the breach; stage 2 as above.
            Pack P(EnemyStats type, float delay) => new Pack { enemyType = type, amountToSpawn = 1, spawnDelay = delay, timeBetweenSpawns = 0.5f };
            // The delays are 4 for the Bat, 0 for the Captain, 0.3 for the Grunt, 2 for the
            // Splitter and 3 for the Troll. The list order is not the order of the delays.
            var mixed = new Wave { packs = new List<Pack> { P(Bat, 4f), P(Captain, 0f), P(Grunt, 0.3f), P(Splitter, 2f), P(Troll, 3f) }, elites = new List<Pack>(), waveSouls = 10 };
            stages[0] = Asset<Stage>(name + " Stage 1", ("waves", new[] { mixed, Grunts(1) }));
        }
        // Map2 replaces both stages.
        if (name == "Map2")
        {
            // Two stages, each opening with a grunt and an elite; stage 1 then has its breach wave.
            Wave WithElite()
            {
                Wave wave = Grunts(1);
                // Adds one elite Grunt to the new list that Grunts gave this wave, so no other
                // wave is changed.
                wave.elites.Add(new Pack { enemyType = Grunt, amountToSpawn = 1, timeBetweenSpawns = 0.5f });
                return wave;
            }
            stages = new List<Stage>
            {
                Asset<Stage>(name + " Stage 1", ("waves", new[] { WithElite(), Grunts(1) })),
                Asset<Stage>(name + " Stage 2", ("waves", new[] { WithElite() })),
            };
        }
        // Each stage data starts with 100 souls. CalculateSoulGain runs after the stages are
        // final, so it sees any map's replacement stages.
        var data = Asset<StageData>(name + " Stage Data", ("stages", stages), ("startingSouls", 100));
        data.CalculateSoulGain();
        return data;
    }

    /// <summary>
    /// The tutorial level's steps: a welcome closed with its button, blessing the one blessable centre
    /// tile, placing the Forest spirit there, starting the wave, then choosing the breach after it.
    /// Set up with one blessing, only the Forest spirit, and the start button and panels hidden until
    /// their step; victory grants its experience and goes on to Map1.
    /// </summary>
    static void TutorialSteps()
    {
        // (0, 0, 0) is the centre of every map that Map builds.
        var centre = new CubeIndex(0, 0, 0);
        // Each action asset is named "Tutorial " followed by its name.
        TutorialAction Act<T>(string name, params (string, object)[] fields) where T : TutorialAction => Asset<T>("Tutorial " + name, fields);
        TutorialSegment Step(string name, TutorialSegment.EndType end, TutorialAction[] endActions, params (string, object)[] fields)
        {
            // The message key is the upper-cased name with spaces removed. For example, "Place
            // Spirit" becomes "TUTORIAL.PLACESPIRIT". The extra fields are set afterwards, so they
            // override the defaults.
            var step = Asset<TutorialSegment>("Tutorial " + name, ("segmentMessage", "TUTORIAL." + name.ToUpper().Replace(" ", "")), ("endType", end), ("endActions", endActions));
            foreach (var (field, value) in fields)
                Set(step, field, value);
            return step;
        }
        // Reads Tutorial, Levels[0] and Difficulties[0], so they must be built before this runs.
        // Spirit indices 1 and 2 are hidden, leaving index 0.
        Set(Tutorial, "setupActions", new[]
        {
            Act<SetTutorialExp>("Exp", ("exp", 500), ("myTutorialData", Tutorial.myMapProgData)),
            Act<SetNextLevel>("Next Level", ("nextLevel", Levels[0]), ("difficulty", Difficulties[0])),
            Act<GiveBlessingsAction>("One Blessing", ("mode", GiveBlessingsAction.GiveType.Set), ("blessingsToAdd", 1)),
            Act<RestrictBlessables>("Bless Centre Only", ("unrestricted", centre)),
            Act<EnableSpirit>("Hide Explosive", ("spiritIndex", 1), ("setTo", false)),
            Act<EnableSpirit>("Hide Sniper", ("spiritIndex", 2), ("setTo", false)),
            Act<SetBlessingBtns>("Hide Blessing Buttons", ("setTo", false)),
            Act<SetSpiritPanel>("Hide Spirit Panel", ("setTo", false)),
            Act<SetStartBtn>("Hide Start Button", ("setStartBtnTo", false)),
        });
        // The segments run in array order. Each ends on its EndType, and then its endActions run.
        // The last one waits for stage 1, wave 2, since the tutorial's single stage has two
        // one-Grunt waves.
        Set(Tutorial, "tutorialSegments", new[]
        {
            Step("Welcome", TutorialSegment.EndType.Button, new[] { Act<SetBlessingBtns>("Show Blessing Buttons", ("setTo", true)) }),
            Step("Bless", TutorialSegment.EndType.OnBless, new[] { Act<UnrestrictBlessings>("Unrestrict Blessings"), Act<SetSpiritPanel>("Show Spirit Panel", ("setTo", true)) },
                ("setArrow", true), ("arrowIndex", centre)),
            Step("Place Spirit", TutorialSegment.EndType.OnPaint, new[] { Act<ResetStateAction>("Reset State"), Act<SetStartBtn>("Show Start Button", ("setStartBtnTo", true)) },
                ("setArrow", true), ("arrowIndex", centre)),
            Step("Start Wave", TutorialSegment.EndType.WaveStart, new TutorialAction[0]),
            Step("Breach", TutorialSegment.EndType.OnModApplied, new TutorialAction[0], ("startType", TutorialSegment.StartType.OnWaveNumber),
                ("stageToEnable", 1), ("waveToEnable", 2)),
        });
    }

    /// <summary>
    /// The level: the hex grid and its terrain builder, the object tagged "Save and Load" that the
    /// scene loaders look for, and the managers the level load calls. The loaded LevelData fills it.
    /// </summary>
    static void BuildGameScene()
    {
        // The camera rig: the rig pans, its child camera's height is the zoom (20 out, down to 10 in steps of 5; zoomed below 19).
        GameObject rig = Obj("Camera Rig");
        // With an unrotated rig at (0, 0, 20) and the camera's local position of (0, 20, -20), the
        // camera sits at world (0, 20, 0), looking straight down.
        rig.transform.position = new Vector3(0f, 0f, 20f);
        GameObject camera = Obj("Main Camera", rig.transform);
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0f, 20f, -20f);
        camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        Add<Camera>(camera).orthographicSize = 20f;
        // Each zoom step moves the camera by (0, -5, 5) between heights 20 and 10. One step takes
        // it from 20 to 15, which is below zoomedThreshold 19. The zoomed bounds are -45 to 45 on
        // x and -30 to 30 on z.
        Add<CameraController>(rig, ("cameraTransform", camera.transform), ("movementSpeed", 5f), ("zoomSpeed", 5f), ("zoomAmount", new Vector3(0f, -5f, 5f)),
            ("minZoom", 10f), ("maxZoom", 20f), ("zoomedThreshold", 19f), ("cameraBoundsZoomedX", new Vector2(-45f, 45f)), ("cameraBoundsZoomedZ", new Vector2(-30f, 30f)));
        // Without an EventSystem in the scene, none of the UI buttons built below would receive
        // clicks.
        Add<EventSystem>(Obj("EventSystem"));

        GameObject canvasGo = Ui("Game Canvas", null);
        // The canvas is centred on the screen, so children placed relative to it use the screen
        // centre as their origin.
        canvasGo.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        Add<Canvas>(canvasGo);
        // The HUD stands at the screen's left edge, beside the board (whose tiles start 440 pixels from it).
        Transform hud = Ui("HUD", canvasGo.transform).transform;
        // On a screen 1920 pixels wide, x is 200 - 960 = -760, which puts the HUD 200 pixels from
        // the left edge.
        hud.localPosition = new Vector3(200f - Screen.width / 2f, 0f, 0f);

        GameObject gridGo = Obj("Hex Grid");
        // Takes the action text on the HUD and the tile prefabs built earlier. SpawnAll fills all
        // three spawn slots.
        var terrain = Add<TerrainBuilder>(Obj("Terrain Builder"), ("selectedActionText", Text("Build Action Text", hud, "")),
            ("terrainDataObj", TileData), ("spawnAllGameObject", SpawnAll), ("spawnGroundGameObject", SpawnAll), ("spawnFlierGameObject", SpawnAll),
            ("baseGameObject", BaseTile), ("fireTileObj", TileFeature("Fire Tile")), ("lightningTileObj", TileFeature("Lightning Tile")),
            ("windTileObj", TileFeature("Wind Tile")), ("corruptedGameObject", TileFeature("Corrupted Tile")), ("airSpaceObj", TileFeature("Air Space")));
        Add<TileTypeSetter>(gridGo, ("baseHex", BaseHex));
        // The grid needs the terrain builder and the builder needs the grid, so the builder's link
        // is set once both exist.
        var grid = Add<HexGrid>(gridGo, ("terrainBuilder", terrain), ("mapShape", MapShape.Hexagon), ("mapWidth", MapSize), ("mapHeight", MapSize),
            ("hexRadius", 5f));
        Set(terrain, "hexGrid", grid);

        GameObject saveGo = Obj("Save and Load");
        // The tag is set so that lookups by tag can find this object.
        saveGo.tag = "Save and Load";
        // The loader starts with the first level's map.
        var mapLoader = Add<MapLoader>(saveGo, ("hexGrid", grid), ("terrainBuilder", terrain), ("map", Levels[0].map));
        // The MapSaver shares the same object and only needs the grid.
        var progressSaver = Add<ProgressSaver>(saveGo, ("mapSaver", Add<MapSaver>(saveGo, ("hexGrid", grid))));
        var levelLoader = Add<LevelLoader>(saveGo, ("mapLoader", mapLoader), ("progressSaver", progressSaver), ("playlistSelector", Add<PlaylistSelector>(saveGo)));
        // Built before CheckpointLoader and TileBlesser because both take this panel.
        MoveablePanel blessingPanel = Panel("Blessing Panel", hud, true);
        var checkpoints = Add<CheckpointLoader>(saveGo, ("levelLoader", levelLoader), ("blessingPanel", blessingPanel));

        // The HUD panel that the end-game, escape and breach screens slide out, with the start-wave button.
        MoveablePanel gamePanel = Panel("Game Panel", hud, true);
        // A URP volume whose profile holds a DepthOfField override. VolumeBlur shares the volume's
        // object and gets its own inactive tint panel.
        GameObject volumeGo = Obj("Global Volume");
        var profile = ScriptableObject.CreateInstance<UnityEngine.Rendering.VolumeProfile>();
        profile.Add<UnityEngine.Rendering.Universal.DepthOfField>();
        Add<UnityEngine.Rendering.Volume>(volumeGo, ("profile", profile));
        var blur = Add<VolumeBlur>(volumeGo, ("tintPanel", Panel("Blur Tint", hud, false)));

        GameObject waves = Obj("Wave Manager");
        Add<GameEndHandler>(Obj("Game End Handler"));
        Add<LureManager>(Obj("Lure Manager"));
        Add<PathChecker>(Obj("Path Checker"));
        // Gives the elite scaler the fields from CreateEliteAssets, so CreateLevelAssets must have
        // run first.
        var elites = Add<EliteScaler>(waves, ("baseSpeedMod", eliteBaseSpeed), ("endlessScaleMods", eliteEndless),
            ("stageEliteMods", new[] { new EliteScaler.EliteModList { mods = eliteStage2 } }));
        Add<EliteSpawner>(waves);
        // The regular arrays hold one entry per stage. Endless mode takes the rich collections,
        // split into the hellement set and the plain souls set.
        Add<EventModSelector>(waves, ("playerModCollections", new[] { breachMods.player, breachMods.player }),
            ("enemyModCollections", new[] { breachMods.enemy, breachMods.enemy }), ("playerModsEndless", richBreachMods.player),
            ("playerModsEndlessNoCreate", richBreachMods.noCreate), ("enemyModsEndless", richBreachMods.enemy));
        // The mod panel and the breach buttons' holder start hidden, while the wave preview starts
        // shown.
        MoveablePanel modPanel = Panel("Event Mod Panel", hud, false);
        GameObject hideButtons = Ui("Breach Buttons Hidden", hud, false);
        MoveablePanel wavePreview = Panel("Wave Preview Panel", hud, true);
        MoveablePanel breachPreview = Panel("Breach Preview Panel", hud, false);
        Transform bp = breachPreview.transform;
        // The breach preview shows the player's and the enemies' icons and texts, and it can swap
        // places with the wave preview.
        var modPreviewer = Add<EventModPreviewer>(breachPreview.gameObject, ("pModImage", Add<Image>(Ui("Breach Player Icon", bp))),
            ("eModImage", Add<Image>(Ui("Breach Enemy Icon", bp))), ("titleTmp", Text("Breach Title", bp, "")), ("pModTmp", Text("Breach Player Mod", bp, "")),
            ("eModTmp", Text("Breach Enemy Mod", bp, "")), ("myPanel", breachPreview), ("wavePreviewPanel", wavePreview));
        // The start button is not known yet; it is set below, once WaveManager exists.
        var eventCanvas = Add<EventCanvasHandler>(waves, ("speedLinesMat", new Material((Shader)null) { name = "Speed Lines" }),
            ("mainPanels", new[] { gamePanel }), ("hideButtonsObj", hideButtons), ("eventModPanel", modPanel), ("volumeBlur", blur));
        // Each breach shows 3 mod cards, built from the ModCard prefab.
        Add<EventModHandler>(waves, ("modTransform", modPanel.transform), ("eModTmp", Text("Event Mod Text", hud, "")), ("eventModPf", ModCard()),
            ("modCount", 3), ("modPreviewer", modPreviewer));
        Add<EventWaveManager>(waves, ("eventPanel", Panel("Event Panel", hud, false)));
        // The preview fills itself in a coroutine whenever a wave ends, so its panel only slides out of view.
        Set(wavePreview, "disableOnExit", false);
        GameObject preview = Ui("Enemy Preview", wavePreview.transform);
        // Three enemy cards, built inactive, fill the preview.
        var cards = Enumerable.Range(1, 3).Select(i => EnemyCardUi("Enemy Card " + i, preview.transform)).ToList();
        var enemyPreview = Add<EnemyPreview>(preview, ("cards", cards), ("warningAnimator", Add<Animator>(Ui("Flier Warning", preview.transform, false))),
            ("eliteCountTmp", Text("Elite Count", preview.transform, "")), ("moreEnemiesNotif", Ui("More Enemies", preview.transform, false)),
            ("enemyVidPlayerObj", Ui("Enemy Video", preview.transform, false)));
        // Hovering the elite count opens a tooltip of elite modifier stats.
        EliteTooltip(enemyPreview.eliteCountTmp.gameObject, elites, hud);
        GameObject trackerGo = Ui("Wave Tracker", hud);
        var waveTracker = Add<WaveTracker>(trackerGo, ("stageTmp", Text("Stage Text", trackerGo.transform, "")), ("waveTmp", Text("Wave Text", trackerGo.transform, "")));
        // The wave markers hang under the tracker and preview their waves through this
        // EnemyPreview.
        WaveMarkers(trackerGo.transform, enemyPreview, hud);
        // Added after the preview and the tracker because it takes both.
        var waveManager = Add<WaveManager>(waves, ("enemyPreview", enemyPreview), ("waveTracker", waveTracker));
        // Built only now because its click calls waveManager.StartWave. The event canvas then
        // receives it.
        GameObject startButton = Btn("Start Wave Button", gamePanel.transform, "START WAVE", waveManager.StartWave).gameObject;
        Set(eventCanvas, "startBtnObj", startButton);
        // SpawnManager reads the map loader and gives elites their modifiers through the scaler.
        Add<SpawnManager>(Obj("Spawn Manager"), ("mapLoader", mapLoader), ("eliteScaler", elites));
        GameObject enemies = Obj("Enemy Managers");
        Add<EnemyStatSetter>(enemies);
        Add<EnemyColliderManager>(enemies);
        // The global spawner takes the same pooled enemy prefab as the spawn tiles.
        Add<GlobalEnemySpawner>(enemies, ("enemyPf", EnemyPf.GetComponent<Enemy>()));
        Add<DmgPopupHandler>(enemies);

        GameObject diff = Obj("Difficulty Manager");
        Add<DiffModIconManager>(diff);
        var diffManager = Add<DifficultyManager>(diff);
        // Takes both the map loader and the difficulty manager, so it follows both.
        Add<CheckpointResaleSetter>(diff, ("mapLoader", mapLoader), ("diffManager", diffManager));
        Add<ResourceManager>(Obj("Resource Manager"), ("souls", Souls));
        GameObject lives = Ui("Lives", hud);
        // Three effects: the enemy's position, the crystal's hit, and the crystal's hit by an
        // elite.
        Add<LifeTracker>(lives, ("enemyPosVfx", Vfx("Enemy Hit VFX")), ("crystalHitVfx", Vfx("Crystal Hit VFX")), ("crystalHitEliteVfx", Vfx("Crystal Hit Elite VFX")));
        Add<TextUpdater>(lives, ("tmps", new[] { Text("Lives Text", lives.transform, "") }));
        MoveablePanel livesTip = Panel("Lives Tooltip", lives.transform, false);
        Text("Lives Tooltip Text", livesTip.transform, "UI.TOOLTIPS.LIVES");
        // Hovering the lives counter shows its inactive tooltip panel.
        Add<ActivateOnHover>(lives, ("panel", livesTip));
        GameObject soulsGo = Ui("Souls", hud);
        Add<TextUpdater>(soulsGo, ("tmps", new[] { Text("Souls Text", soulsGo.transform, "") }), ("resourceToTrack", Souls));
        // The blessing counter text lives on the blessing panel built earlier.
        Add<TileBlesser>(Obj("Tile Blesser"), ("mapLoader", mapLoader), ("counterTmp", Text("Blessings Text", blessingPanel.transform, "")),
            ("blessingPanel", blessingPanel));
        // One tile effect of each element, a copy of the tile that the terrain builder places, inactive in the scene: the first of each
        // list, whose tier tables the tier panel, the hellement effects and the descriptions read; each placed tile adds itself after it.
        GameObject tierHandler = Obj("Tile Tier Handler");
        // The parent is inactive, so the clones made under it stay inactive in the scene.
        Transform effects = Obj("Tile Effects", tierHandler.transform, false).transform;
        // Clones a tile prefab under that parent and returns its effect component. fireTile,
        // lightningTile and windTile must already be set.
        T Effect<T>(GameObject tile) where T : Component => UnityEngine.Object.Instantiate(tile, effects).GetComponent<T>();
        Add<TileTierHandler>(tierHandler, ("fireTiles", new[] { Effect<BurningTileEffect>(fireTile) }),
            ("lightningTiles", new[] { Effect<LightningTileEffect>(lightningTile) }), ("windTiles", new[] { Effect<WindyTileEffect>(windTile) }));
        GameObject score = Ui("Score", hud);
        // The score gains 0.25 per difficulty step. The stage multipliers are 1, 1.5 and 2.
        Add<ScoreManager>(score, ("textUpdater", Add<TextUpdater>(score, ("tmps", new[] { Text("Score Text", score.transform, "") }))),
            ("pointsTmp", Text("Score Points Text", score.transform, "")), ("stageTmp", Text("Score Stage Text", score.transform, "")),
            ("diffTmp", Text("Score Difficulty Text", score.transform, "")), ("scoreGainTmp", Text("Score Gain Text", score.transform, "")),
            ("gainPanel", Panel("Score Gain Panel", score.transform, false)), ("multiPerDiff", 0.25f), ("stageMultipliers", new[] { 1f, 1.5f, 2f }));
        // Needs the game panel and the blur made above; the end-game panel slides the game panel
        // out.
        BuildEndGame(hud, gamePanel, blur);
        // Challenges are played on Marauder: a good build wins them whatever the date's shrine and modifiers.
        var challenges = Add<ChallengeManager>(Obj("Challenge Manager"), ("challengeDifficulty", Difficulties[1]), ("shrinePf", Prefab("Challenge Shrine", go => Add<ChallengeShrine>(go))));
        // Four coin effect objects sit on the HUD, named with indices 0 to 3.
        for (int i = 0; i < 4; i++)
            Obj("Shrine of Greed Coin Ps " + i, hud);
        GameObject endless = Obj("Endless Mode Manager");
        GameObject scoring = Ui("Endless Record", hud, false);
        // baseStageCount of 2 matches the two stages that Stages gives most maps. The checkpoint
        // restart button is built inline on the game panel.
        Add<EndlessModeManager>(endless, ("progSaver", progressSaver), ("waveTracker", waveTracker), ("enemyPrev", enemyPreview),
            ("stageConstructor", Add<StageConstructor>(endless, ("layoutPresets", new[] { EndlessLayout() }))), ("endlessStageData", EndlessStages),
            ("baseStageCount", 2), ("recordObj", scoring), ("recordTmp", Text("Endless Record Text", scoring.transform, "")), ("scoringObj", score),
            ("checkpointObjs", new[] { Btn("Checkpoint Button", gamePanel.transform, "RESTART", checkpoints.QuickRestart).gameObject }));
        // Looked up by name so that the tutorial can hide it. It must be active to be found.
        GameObject restart = GameObject.Find("Checkpoint Button");
        // Endless ground and flier waves both start at 30 health and use only the Grunt.
        Add<EndlessEnemyStatConstructor>(endless, ("baseGroundHealth", 30), ("basicGroundTypes", new[] { Grunt }), ("baseFlierHealth", 30), ("basicFlierTypes", new[] { Grunt }));
        // Endless mode grants 50 souls per wave, with the wave-end percentage set to 0.5.
        Add<EndlessSoulHandler>(endless, ("soulsPerWave", 50), ("waveEndPercentage", 0.5f));
        // Endless health multipliers are 0.5, 0.25 and 0.1, plus 0.5 speed per stage.
        Add<EndlessScaler>(Obj("Endless Scaler"), ("healthMultiHigh", 0.5f), ("healthMultiMed", 0.25f), ("healthMultiLow", 0.1f), ("speedPerStage", 0.5f));
        GameObject tutorial = Ui("Tutorial", hud);
        Transform tt = tutorial.transform;
        MoveablePanel ttPanel = Panel("Tutorial Tooltip Panel", tt, false);
        // The tooltip keeps its state when the game's state is reset.
        var tooltip = Add<TooltipPanel>(Ui("Tutorial Tooltip", tt, false), ("myPanel", ttPanel), ("resetOnStateReset", false),
            ("titleTmp", Text("Tutorial Title", ttPanel.transform, "")), ("descTmp", Text("Tutorial Text", ttPanel.transform, "")));
        // The arrow has no parent and starts inactive. The director can toggle the start button
        // and the restart buttons.
        var director = Add<TutorialDirector>(tutorial, ("mapLoader", mapLoader), ("tutorialTT", tooltip), ("arrowObj", Obj("Tutorial Arrow", null, false)),
            ("startBtn", startButton), ("closeBtn", Ui("Tutorial Close Button", ttPanel.transform, false)), ("restartButtons", new[] { restart }));
        // Made after the director because its click ends the current segment. It starts hidden and
        // is then handed to the director.
        GameObject next = Btn("Tutorial Next Button", ttPanel.transform, "NEXT", director.EndCurrentSegment).gameObject;
        next.SetActive(false);
        Set(director, "nextSegBtn", next);
        // The tutorial's skip: clicking the element buttons in the order of its steps brings up the skipper's prompt.
        var skip = Add<TutorialSkipSetup>(tutorial, ("canvasTransform", hud), ("steps", new[] { ElementType.Fire, ElementType.Lightning, ElementType.Wind }),
            ("skipperPrefab", Prefab("Tutorial Skipper", go =>
            {
                UiRoot(go);
                var skipper = Add<TutorialSkipper>(go);
                Text("Skip Tutorial Text", go.transform, "SKIP THE TUTORIAL?");
                Btn("Skip Tutorial Button", go.transform, "SKIP", skipper.SkipTutorial);
                Btn("Cancel Skip Button", go.transform, "CANCEL", skipper.CancelSkip);
            })));
        // One button for each ElementType value. Each iteration's own e is captured, so every
        // button passes its element's int.
        foreach (ElementType e in Enum.GetValues(typeof(ElementType)))
        {
            GameObject control = Ui(e + " Element Button", tt);
            Add<Image>(control);
            Add<Button>(control).onClick.AddListener(() => skip.IncrementElement((int)e));
        }

        Add<SuperHighlighter>(Obj("Super Highlighter"));
        GameObject speed = Ui("Fast Forward", hud);
        // Fast forward runs at scale 2.
        var timeScale = Add<TimeScaleHandler>(speed, ("fastScale", 2));
        // The fast-forward button: a face for each speed, either of which toggles it.
        Set(timeScale, "enabledBtn", Btn("Fast Forward On", speed.transform, "FAST", timeScale.ToggleFF).gameObject);
        // Both faces call ToggleFF, so clicking either one switches the speed.
        Set(timeScale, "disabledBtn", Btn("Fast Forward Off", speed.transform, "NORMAL", timeScale.ToggleFF).gameObject);
        Transform spiritBar = Ui("Spirit Bar", hud).transform;
        // The challenge manager and the keyboard input share the same spirit bar transform.
        Set(challenges, "spiritBar", spiritBar);
        Add<KeyboardInput>(Obj("Keyboard Input"), ("timeScaleHandler", timeScale), ("towerButtonTransform", spiritBar));
        MoveablePanel escPanel = Panel("Esc Panel", hud, false), settings = Panel("Settings Panel", hud, false);
        // The settings open over the escape menu, which hides them again as it closes.
        var escMenu = Add<EscMenu>(Ui("Esc Menu", hud), ("escPanel", escPanel), ("gamePanel", gamePanel), ("volumeBlur", blur), ("timescale", timeScale),
            ("objectsToDisable", new[] { settings.gameObject }));
        Btn("Resume Button", escPanel.transform, "RESUME", escMenu.DisablePanel);
        // This button runs the restart and then closes the escape menu. It joins the director's
        // restart list, which already holds the checkpoint button.
        director.restartButtons.Add(Btn("Esc Restart Button", escPanel.transform, "RESTART", checkpoints.QuickRestart, escMenu.DisablePanel).gameObject);
        // The settings button only animates the settings panel in; the settings UI is given
        // AnimateOut to close it.
        Btn("Esc Settings Button", escPanel.transform, "SETTINGS", settings.AnimateIn);
        Btn("Quit To Menu Button", escPanel.transform, "QUIT TO MENU", levelLoader.QuitToMainMenu);
        Btn("Quit Game Button", escPanel.transform, "QUIT GAME", levelLoader.QuitGame);
        GameObject upgrade = Ui("Upgrade Panel", hud);
        // The upgrade panel's deselection group is added without an explicit rect list.
        Add<PanelDeselectionGroup>(upgrade);
        MoveablePanel upgradeBody = Panel("Upgrade Panel Body", upgrade.transform, false);
        // The bottom panel is a separate, shown panel on the HUD.
        Add<UpgradePanel>(upgrade, ("panel", upgradeBody), ("bottomPanel", Panel("Bottom Panel", hud, true)),
            ("titleTmp", Text("Upgrade Title", upgradeBody.transform, "")), ("resaleTmp", Text("Resale Text", upgradeBody.transform, "")));

        // The shrine, spawn indicator and description panels all start hidden.
        GameObject shrinePanel = Ui("Shrine Panel", hud, false);
        Transform sp = shrinePanel.transform;
        GameObject spawnTip = Ui("Spawn Indicator Panel", hud, false);
        GameObject descHover = Ui("Description Hover Panel", hud, false);
        // The panel manager receives the settings UI, the confirmation dialog, the spawn indicator
        // with its ground and flier icons, the description hover panel and the challenge shrine
        // panel.
        Add<CanvasPanelManager>(Obj("Canvas Panel Manager"), ("settingsManager", SettingsUi(settings, settings.AnimateOut)), ("confirmWindow", ConfirmWindow(hud)),
            ("spawnPanel", Add<SpawnIndicatorPanel>(spawnTip, ("runnerObj", Icon("Spawn Runners", spawnTip.transform, "GROUND ENEMIES")),
                ("flierObj", Icon("Spawn Fliers", spawnTip.transform, "FLYING ENEMIES")))),
            ("descHoverPanel", Add<DescHoverPanel>(descHover, ("titleTmp", Text("Description Hover Title", descHover.transform, "")),
                ("descTmp", Text("Description Hover Text", descHover.transform, "")), ("descDarkTmp", Text("Description Hover Dark Text", descHover.transform, "")))),
            ("challengePanel", Add<DailyChallengePanel>(shrinePanel, ("shrineNameTmp", Text("Shrine Name", sp, "")), ("shrineDescTmp", Text("Shrine Description", sp, "")),
                ("shrineIconImage", Add<Image>(Ui("Shrine Icon", sp))))));
        // Must come before the next lines, which read the spirit bar's MoveablePanel. GetComponent
        // returns null if none has been added.
        BuildSpirits(hud);
        // The tutorial shows and hides the spirit bar (the panel the spirits' part gives it), the bless and unbless buttons, and the start button.
        Set(director, "spiritBar", spiritBar);
        Set(director, "spiritPanel", spiritBar.GetComponent<MoveablePanel>());
        GameObject blessButtons = Ui("Blessing Buttons", blessingPanel.transform);
        foreach (string n in new[] { "Bless Button", "Unbless Button" })
            GameObject.Find(n).transform.SetParent(blessButtons.transform, false);
        Set(director, "blessingBtns", blessButtons);
        // Called last. It gets the wave preview as the panel to hide and the upgrade panel's body.
        BuildUpgradeTree(hud, blur, wavePreview, upgradeBody);
    }

    /// <summary>
    /// The upgrade tree's panel (the spirit's name, its tiers and hellements, its stats and about text), hover panel and
    /// preview camera.
    /// </summary>
    static void BuildUpgradeTree(Transform hud, VolumeBlur blur, MoveablePanel enemyPreview, MoveablePanel upgrade)
    {
        // The deselection group sits on the tree's root, and the tree panel starts inactive.
        GameObject tree = Ui("Upgrade Tree", hud);
        Add<PanelDeselectionGroup>(tree);
        MoveablePanel body = Panel("Upgrade Tree Panel", tree.transform, false);
        Transform b = body.transform;
        // The tree coordinates the top, bottom and preview panels with the enemy preview and the
        // upgrade panel, and blurs the scene through the volume.
        var panel = Add<UpgradeTreePanel>(tree, ("panel", body), ("volumeBlur", blur), ("topPanel", Panel("Top Panel", hud, true)),
            ("bottomPanel", Panel("Upgrade Tree Bottom Panel", hud, true)), ("previewPanel", Panel("Spirit Preview Panel", hud, false)),
            ("enemyPreviewPanel", enemyPreview), ("upgradePanel", upgrade), ("nameTmp", Text("Upgrade Tree Name", b, "")), ("aboutDesc", Text("Upgrade Tree About", b, "")),
            // As many stat rows as the longest of the stat getters' lists (the Gatling's).
            ("statItemHandler", Add<StatItemHandler>(Ui("Upgrade Tree Stats", b), ("statItems", StatItems("Tree Stat", b, 12)))));
        // Three items in each tier-4 branch, as ClearHighlights walks them by tier 1's count.
        TreeItems(panel, b, 3, "Item");
        MoveablePanel hover = Panel("Upgrade Hover Panel", hud, false);
        Transform h = hover.transform;
        // The hover panel shows an icon, a title, a cost and a description.
        Add<UpgradeHoverPanel>(Ui("Upgrade Hover", hud), ("panel", hover), ("icon", Add<Image>(Ui("Upgrade Hover Icon", h))),
            ("titleTmp", Text("Upgrade Hover Title", h, "")), ("costTmp", Text("Upgrade Hover Cost", h, "")), ("descTmp", Text("Upgrade Hover Description", h, "")));
        // The preview's view, which it turns on while it shows a spirit, and a stand for each spirit's default model, in spirit-id order,
        // where it looks for a spirit picked in the bar.
        GameObject camera = Obj("Spirit Preview Camera"), stands = Obj("Spirit Preview Stands");
        // The preview view starts inactive. The stands follow SpiritPrefabs' order, one named
        // "<spirit> Preview Stand" for each prefab.
        Add<SpiritPreviewCamera>(camera, ("newObjTransform", Obj("Spirit Preview Point", camera.transform).transform), ("cameraGos", new[] { Obj("Spirit Preview View", camera.transform, false) }),
            ("defaultSpiritTransforms", SpiritPrefabs.Select(p => Obj(p.name + " Preview Stand", stands.transform).transform)));
    }

    /// <summary>
    /// The end-of-game panel: victory, defeat and endless sets, the run's stats, the experience bar
    /// and the buttons that continue to the menu, retry the checkpoint or end the run.
    /// </summary>
    static void BuildEndGame(Transform hud, MoveablePanel gamePanel, VolumeBlur blur)
    {
        MoveablePanel panel = Panel("End Game Panel", hud, false);
        Transform p = panel.transform;
        // Seven stat rows on the end-game panel.
        var stats = Add<GameStatTracker>(Obj("Game Stat Tracker"), ("statItems", StatItems("Stat", p, 7)));
        // A tracker outside any spirit, as the scene's own damage sources have; it keeps the best-spirit stat defined.
        Add<TowerDamageTracker>(Obj("Environment Damage Tracker"));
        // The view-map panel sits on the HUD, so it stays visible when the end panel is hidden;
        // the endless panel sits inside the end panel.
        MoveablePanel viewMap = Panel("View Map Panel", hud, false), endlessPanel = Panel("Endless Mode Panel", p, false);
        // The high-score icons are created inline, and the victory set reuses newHighScoreObject
        // below.
        var ui = Add<EndGameUiManager>(panel.gameObject, ("myPanel", panel), ("mainGamePanel", gamePanel), ("viewMapPanel", viewMap),
            ("endlessModePanel", endlessPanel), ("volumeBlur", blur), ("statTracker", stats), ("scoreTmp", Text("End Score Text", p, "")),
            ("newHighScoreObject", Icon("New High Score", p, "NEW HIGH SCORE")), ("endlessHighScoreObj", Icon("Endless High Score", p, "NEW RECORD")),
            ("endlessNoHighScoreObj", Icon("Endless No High Score", p, "")));
        // Six outcome sets, each a labelled icon whose buttons are children of it.
        GameObject victory = Icon("Victory", p, "VICTORY"), defeat = Icon("Defeat", p, "DEFEAT"), noRetry = Icon("Defeat No Retry", p, "RUN ENDED"),
            endlessDefeat = Icon("Endless Defeat", p, "ENDLESS RUN ENDED"), tutorial = Icon("Tutorial Complete", p, "TUTORIAL COMPLETE"),
            endlessPrompt = Icon("Endless Prompt", p, "ENDLESS MODE");
        // Three different sets lead back to the menu through the same ContinueToMenu.
        Btn("Continue To Menu Button", victory.transform, "MENU", ui.ContinueToMenu);
        Btn("Endless Mode Button", victory.transform, "ENDLESS MODE", ui.SetEndlessPrompt);
        Btn("Continue Endless Button", endlessPanel.transform, "CONTINUE", ui.ContinueToEndlessMode);
        // After a defeat the player can either retry the checkpoint or end the run, which leads to
        // the no-retry set.
        Btn("Retry Checkpoint Button", defeat.transform, "RETRY", ui.RetryCheckpoint);
        Btn("End Run Button", defeat.transform, "END RUN", ui.EndWithNoRetry);
        Btn("Defeat Menu Button", noRetry.transform, "MENU", ui.ContinueToMenu);
        Btn("Endless Menu Button", endlessDefeat.transform, "MENU", ui.ContinueToMenu);
        Btn("Tutorial Continue Button", tutorial.transform, "CONTINUE", ui.HandleTutorialContinue);
        Btn("View Map Button", p, "VIEW MAP", ui.ViewMap);
        Btn("Return From Map Button", viewMap.transform, "BACK", ui.ReturnFromViewMap);
        // The victory's high score and the endless prompt's panel go with their sets, so any other outcome hides them.
        Set(ui, "victoryObjs", new[] { victory, ui.newHighScoreObject });
        // Each of these sets holds only its own icon.
        Set(ui, "defeatObjs", new[] { defeat });
        Set(ui, "defeatNoRetryObjs", new[] { noRetry });
        Set(ui, "endlessDefeatObjs", new[] { endlessDefeat });
        Set(ui, "tutorialObjs", new[] { tutorial });
        // The endless prompt and the endless panel show together.
        Set(ui, "endlessObjs", new[] { endlessPrompt, endlessPanel.gameObject });
        GameObject bar = Ui("Exp Bar", p);
        Transform b = bar.transform;
        // XP is animated 100 per frame after a 0.5-second delay. There are five reward displayers,
        // all inactive.
        var expBar = Add<ExpBar>(bar, ("xpAnimatedPerFrame", 100), ("animationStartDelay", 0.5f), ("currentLvlTmp", Text("Exp Level Text", b, "")),
            ("nextLvlTmp", Text("Exp Next Level Text", b, "")), ("slider", Add<Slider>(Ui("Exp Slider", b))), ("continueButtons", Ui("Exp Continue Buttons", b)),
            ("rewardDisplayers", Enumerable.Range(1, 5).Select(i =>
            {
                GameObject d = Ui("Reward " + i, b, false);
                return Add<LevelRewardDisplayer>(d, ("image", Add<Image>(d)), ("labelTmp", Text("Reward " + i + " Text", d.transform, "")));
            })));
        // Links the UI manager and the XP bar for the end of the game.
        Add<EndGameManager>(Obj("End Game Manager"), ("uiManager", ui), ("expBar", expBar));
    }

    /// <summary>A breach card: the player's and the enemies' mods; clicking it picks that pair.</summary>
    static GameObject ModCard() => Prefab("Event Mod Card", go =>
    {
        UiRoot(go);
        Transform t = go.transform;
        // The outline starts inactive. The card holds a title, an icon and text for each side.
        var item = Add<EventModItem>(go, ("outlineObj", Ui("Card Outline", t, false)), ("pModTitle", Text("Player Mod Title", t, "")),
            ("pModIcon", Add<Image>(Ui("Player Mod Icon", t))), ("pModTmp", Text("Player Mod Text", t, "")), ("eModTitle", Text("Enemy Mod Title", t, "")),
            ("eModIcon", Add<Image>(Ui("Enemy Mod Icon", t))), ("eModTmp", Text("Enemy Mod Text", t, "")));
        Add<Image>(go);
        // Clicking anywhere on the card's image selects its mod pair.
        Add<Button>(go).onClick.AddListener(item.SelectMod);
    });

    /// <summary>The endless stage layout: two basic waves of grunts, each with an elite.</summary>
    static StageLayoutPreset EndlessLayout()
    {
        // Basic packs spawn 1 second apart, and elite packs 3 seconds apart.
        var density = Asset<PackDensityPreset>("Low Density", ("basicPacks", new[] { new Pack { timeBetweenSpawns = 1f } }), ("elitePacks", new[] { new Pack { timeBetweenSpawns = 3f } }));
        // One low-density ground pack lasting 3 seconds, with elites included.
        var wave = Asset<BasicEndlessWave>("Basic Endless Wave", ("groundPacks", new[] { new EndlessWavePack { density = EndlessPackDensity.Low, packDuration = 3f, includeElites = true } }),
            ("lowDensityGroundPresets", new[] { density }));
        // Both waves are Basic and draw on the single basic wave defined above.
        return Asset<StageLayoutPreset>("Endless Layout", ("myWaves", new[] { EndlessWaveType.Basic, EndlessWaveType.Basic }), ("basicWaves", new[] { wave }));
    }

    /// <summary>The elite modifiers' tooltip: hovering the elite count fills a stat line for each summed modifier.</summary>
    static void EliteTooltip(GameObject eliteCount, EliteScaler scaler, Transform hud)
    {
        // The tooltip lives on the HUD, while the tracker sits on the elite count text.
        GameObject tooltip = Ui("Elite Tooltip", hud);
        // Five stat rows, inactive until filled.
        Add<EliteModTracker>(eliteCount, ("eliteScaler", scaler), ("statItems", StatItems("Elite Stat", tooltip.transform, 5, false)));
    }

    /// <summary>Stat rows, each a StatItem with its name and value texts.</summary>
    static List<StatItem> StatItems(string name, Transform parent, int count, bool active = true) => Enumerable.Range(1, count).Select(i =>
    {
        // The third "Tree Stat" row gets the children "Tree Stat 3 Name" and "Tree Stat 3 Value".
        GameObject item = Ui(name + " " + i, parent, active);
        return Add<StatItem>(item, ("nameTmp", Text(item.name + " Name", item.transform, "")), ("valueTmp", Text(item.name + " Value", item.transform, "")));
    }).ToList();

    /// <summary>The wave markers of the stage: hovering one previews that wave's enemies.</summary>
    static void WaveMarkers(Transform tracker, EnemyPreview preview, Transform hud)
    {
        // One preview panel, hidden at first, is shared by both markers.
        MoveablePanel panel = Panel("Wave Enemy Preview Panel", hud, false);
        // Two preview items, which is enough to show two enemy types for a hovered wave.
        var items = Enumerable.Range(1, 2).Select(i =>
        {
            string n = "Wave Enemy " + i;
            GameObject item = Ui(n, panel.transform, false);
            Transform t = item.transform;
            return Add<SelectEnemyPrevItem>(item, ("healthTmp", Text(n + " Health", t, "")), ("speedTmp", Text(n + " Speed", t, "")),
                ("armorTmp", Text(n + " Armor", t, "")), ("regenTmp", Text(n + " Regen", t, "")), ("flierObj", Ui(n + " Flier", t, false)),
                ("countTmp", Text(n + " Count", t, "")), ("portraitImage", Add<RawImage>(Ui(n + " Portrait", t))), ("abilityContainer", Ui(n + " Ability", t, false)),
                ("abilityNameTmp", Text(n + " Ability Name", t, "")), ("abilityDescTmp", Text(n + " Ability Description", t, "")));
        }).ToList();
        var manager = Add<SelectEnemyPreviewManager>(panel.gameObject, ("enemyPrev", preview), ("prevPanel", panel), ("prevItemList", items));
        // The markers are named 1 and 2, but myWaveNum counts from 0.
        for (int w = 0; w < 2; w++)
            Add<SelectEnemyPreviewHoverable>(Ui("Wave Marker " + (w + 1), tracker), ("prevManager", manager), ("myWaveNum", w));
    }

    /// <summary>A stat bar of five pips, each with a fill child that shows when the stat reaches it.</summary>
    static Transform StatBar(string name, Transform parent)
    {
        Transform bar = Ui(name, parent).transform;
        // Each pip holds one fill that starts inactive. Pip 3 of "Health Bar" holds "Health Bar
        // Fill 3".
        for (int i = 1; i <= 5; i++)
            Ui(name + " Fill " + i, Ui(name + " Pip " + i, bar).transform, false);
        return bar;
    }

    /// <summary>
    /// An enemy card, built inactive, with four five-pip stat bars (health, regen, armour and
    /// speed), a flier icon, an ability block, a frame and a portrait.
    /// </summary>
    static EnemyCard EnemyCardUi(string name, Transform parent)
    {
        GameObject go = Ui(name, parent, false);
        Transform t = go.transform;
        // The frame Image is added on the card root, and every other part is its own child.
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
