using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>The spirits (towers): their assets and prefabs, and the Game Scene's building and blessing parts.</summary>
public static partial class Scenes
{
    public static GameObject Forest, Explosive, Sniper, Gatling, Curse, Divine, Mushroom, Cyclone, Laser;
    /// <summary>The dragon that Pride's egg raises: a spirit of its own, free and off the spirit bar.</summary>
    public static GameObject Dragon;
    public static UpgradeTree ForestTree, ExplosiveTree, SniperTree, GatlingTree, CurseTree, DivineTree, MushroomTree, CycloneTree, LaserTree;
    public const int ForestCost = 50, ExplosiveCost = 75, SniperCost = 100, GatlingCost = 100, CurseCost = 75, DivineCost = 100, MushroomCost = 75, CycloneCost = 100, LaserCost = 100;
    /// <summary>The spirits with a prefab, in spirit-id order: the spirit bar's tabs.</summary>
    public static readonly List<GameObject> SpiritPrefabs = new List<GameObject>();
    static PooledObject blessFx, divineFx, highlightFx;
    static VFX poofFx, placementFx;
    static GameObject fireTile, lightningTile, windTile;
    static AnimationClip attackClip;

    /// <summary>
    /// The spirits the player starts with. Forest: a homing arrow (range 2, 5 damage, 1 attack a second).
    /// Explosive: a lobbed shell that splashes (range 2, 4 damage in radius 3, one shell every 2 seconds; meteors at tier 3).
    /// Sniper: a piercing shot past the end of its range (range 3, 12 damage, 3 hits, one shot every 2.5 seconds), aimable; on a flier, 5 bonus damage a pierce instead.
    /// Then the unlockable Gatling, Curse and Cyclone, and the hellement tiles.
    /// Each spirit has a three-tier upgrade tree whose upgrades carry its mechanics, and fire, lightning and wind placement bonuses.
    /// </summary>
    static void CreateSpiritAssets()
    {
        statAssets.Clear();
        blessFx = Pooled<PooledObject>("Blessed Ground Fx");
        divineFx = Pooled<PooledObject>("Divine Blessed Ground Fx");
        highlightFx = Pooled<PooledObject>("Range Highlight");
        poofFx = Vfx("Poof Vfx");
        placementFx = Vfx("Hellement Placement Vfx");
        var terrain = TileData.GetComponent<TerrainTile>();
        Set(terrain, "firePlacementVFX", placementFx);
        Set(terrain, "lightningPlacementVFX", placementFx);
        Set(terrain, "windPlacementVFX", placementFx);
        attackClip = new AnimationClip { name = "Attack 0", length = 0.3f };
        attackClip.AddEvent(new AnimationEvent { functionName = "ReleaseProjectile", time = 0.1f });
        CreateAbilityMods();

        ForestTree = Tree("Forest", 2, 5, 1f, (t, i) => null);
        ExplosiveTree = Tree("Explosive", 2, 4, 0.5f, (t, i) => (t, i) switch
        {
            (1, 0) => Asset<AoeModifier>("Explosive Tier 1 1 Radius", ("radiusToAdd", 2f)),
            (1, 1) => Asset<ApplyEffect>("Explosive Tier 1 2 Stun", ("effectToApply", EffectToApply.Stun), ("effectTime", 1f)),
            (3, 0) => Asset<SetToMeteorMode>("Explosive Tier 3 1 Meteors"),
            _ => null,
        }, Asset<AoeModifier>("Explosive Base Radius", ("radiusToAdd", 3f)));
        var fliers = new Conditional[] { Asset<FlierCondition>("Sniper Flier Condition") };
        SniperTree = Tree("Sniper", 3, 12, 0.4f, (t, i) => (t, i) switch
        {
            (1, 0) => Asset<AddGlobalSpiritMod>("Sniper Tier 1 1 Forest Range", ("spiritType", TowerType.Forest),
                ("mods", new[] { Asset<RangeModifier>("Sniper Tier 1 1 Forest Range Mod", ("range", 1)) })),
            (1, 1) => Asset<ApplyEffect>("Sniper Tier 1 2 Curse", ("effectToApply", EffectToApply.Curse), ("effectTime", 3f)),
            _ => null,
        }, Asset<SniperFlierDamage>("Sniper Flier Damage", ("damagePerPierce", 5), ("multiPerCount", 0.1f),
            ("damageMod", Asset<DamageModifier>("Sniper Flier Bonus", ("conditionals", fliers))), ("damageMultiMod", Asset<DamageMultiplier>("Sniper Flier Multiplier", ("conditionals", fliers)))));

        Forest = SpiritPrefab<AttackHandler, TargetingHandler, ProjectileHandler, TowerStatusSaver>("Forest", 1, TowerType.Forest, ForestCost, ForestTree, 2,
            Missile("Forest Projectile", false), (go, h) => Set(h.GetComponent<RangeHandler>(), "listensForEnemyDeaths", true));
        Explosive = SpiritPrefab<MeteorAttackHandler, TargetingHandler, ProjectileHandler, ExplosiveStatusSaver>("Explosive", 2, TowerType.Explosive, ExplosiveCost, ExplosiveTree, 2,
            Missile("Explosive Shell", true), (go, h) =>
            {
                var meteors = h.GetComponent<MeteorAttackHandler>();
                Set(meteors, "projStartOffset", new Vector3(0f, 10f, 0f));
                Set(meteors, "bigOneAttackCount", 4);
                Set(meteors, "bigOneProj", Missile("Big Meteor", true));
                Set(meteors, "indicator", Add<MeteorLocationIndicator>(h, ("atkHandler", meteors), ("myBuildingTile", go.GetComponent<BuildingTile>()),
                    ("indicatorPf", Pooled<PooledObject>("Meteor Target Indicator"))));
                Set(go.GetComponent<ExplosiveStatusSaver>(), "meteorHandler", meteors);
            });
        Sniper = SpiritPrefab<AttackHandler, SniperTargetingHandler, PiercingProjectileHandler, SniperStatusSaver>("Sniper", 3, TowerType.Sniper, SniperCost, SniperTree, 3,
            Missile("Sniper Bullet", false), (go, h) =>
            {
                var shots = h.GetComponent<PiercingProjectileHandler>();
                Set(shots, "projIsPierce", true);
                Set(shots, "bounceCount", 3);
                Set(shots, "projectileCount", 1);
                Set(shots, "flierTargetCount", 1);
                Set(shots, "animTime", 0f);
                var rotator = h.GetComponent<TowerRotator>();
                GameObject lanes = Obj("Angle Lanes", h.transform);
                var lane = Add<CapsuleCollider>(lanes);
                lane.isTrigger = true;
                lane.direction = 0;
                var angled = Add<AngledTargetHandler>(lanes, ("targetingMode", Asset<AngledTargetingMode>("Angled Targeting")), ("tarHandler", h.GetComponent<TargetingHandler>()),
                    ("rangeGroup", h.GetComponent<RangeGroup>()), ("towerRotator", rotator), ("projHandler", shots), ("capColliders", new[] { lane }));
                Set(shots, "angledTargetHandler", angled);
                Set(go.GetComponent<SniperStatusSaver>(), "angledTargetHandler", angled);
            });
        // The hellement tiles: each element's tile effect with its three tiers of strength and a look for each tier.
        GameObject[] Looks(string n) => Enumerable.Range(1, 3).Select(t => Prefab(n + " Tier " + t, go => Obj(n + " Tier " + t + " Entrance", go.transform, false))).ToArray();
        fireTile = Prefab("Fire Tile", go => Add<BurningTileEffect>(go, ("effectGos", Looks("Fire")), ("burnTimes", new[] { 2f, 3f, 4f }),
            ("incDamageValues", new[] { 0.1f, 0.2f, 0.3f }), ("regenValues", new[] { 50f, 25f, 0f })));
        lightningTile = Prefab("Lightning Tile", go => Add<LightningTileEffect>(go, ("effectGos", Looks("Lightning")), ("shockTimes", new[] { 2f, 3f, 4f }),
            ("stats", Enumerable.Range(1, 3).Select(t => Asset<ShockStats>("Lightning Tier " + t + " Shock Stats")))));
        windTile = Prefab("Wind Tile", go => Add<WindyTileEffect>(go, ("effectGos", Looks("Wind")), ("effectTimes", new[] { 2f, 3f, 4f }),
            ("speedReductions", new[] { 20f, 30f, 40f })));

        // Unlocked later. Gatling: fire that ramps from 1 to 5 attacks a second over 2 s, holds 3 s, then cools down 2 s.
        GatlingTree = Tree("Gatling", 2, 2, 5f, (t, i) => (t, i) == (1, 0) ? Asset<SetAbility>("Gatling Tier 1 1 Bullet Storm", ("ability", Asset<AttackAllInRange>("Bullet Storm",
            ("abilityName", "Bullet Storm"), ("cooldownType", AbilityCooldownType.Timed), ("timer", 5f), ("autoCastType", Ability.AutoCastType.MinEnemiesInRange), ("minEnemies", 10),
            ("timeBetweenAttacks", 0.05f), ("timeBetweenCasts", 0.2f), ("numberOfCasts", 3)))) : null);
        Gatling = SpiritPrefab<RampingAttackHandler, TargetingHandler, ProjectileHandler, TowerStatusSaver>("Gatling", 4, TowerType.Gatling, GatlingCost, GatlingTree, 2,
            Missile("Gatling Bullet", false), (go, h) =>
            {
                var ramp = h.GetComponent<RampingAttackHandler>();
                Set(ramp, "minSpeedGroup", Add<AttackSpeedGroup>(Obj("Min Speed", h.transform),
                    ("modifiers", new[] { Asset<AttackSpeedModifier>("Gatling Min Speed", ("speedType", AttackSpeedType.Flat), ("attacksPerSecond", 1f)) })));
                Set(ramp, "rampTime", 2f);
                Set(ramp, "maxSpeedDuration", 3f);
                Set(ramp, "cooldownDuration", 2f);
            });
        // Curse: each bolt curses its target for 3 s (40% slow, any spirit may target it) and skips enemies it has cursed.
        CurseTree = Tree("Curse", 2, 1, 1f, (t, i) => null, Asset<ApplyCurse>("Curse Base Curse"));
        Curse = SpiritPrefab<AttackHandler, CurseTargetingHandler, ProjectileHandler, TowerStatusSaver>("Curse", 5, TowerType.Curse, CurseCost, CurseTree, 2,
            Missile("Curse Bolt", false), (go, h) =>
            {
                Add<CurseApplier>(h, ("baseCurseDuration", 3f), ("baseSlowStrength", 0.4f), ("damageTracker", h.GetComponent<TowerDamageTracker>()),
                    ("effects", new[] { CurseEffects.AnyCanTarget }));
                Add<CurseTracker>(h, ("curseVfx", Vfx("Curse Vfx")));
            });
        // Cyclone: every 2 s a set of three spins 0.3 s apart hits every enemy in range 1; the last spin is empowered (double damage).
        CycloneTree = Tree("Cyclone", 1, 3, 0.5f, (t, i) => null);
        Cyclone = SpiritPrefab<CycloneAttackHandler, TargetingHandler, ProjectileHandler, TowerStatusSaver>("Cyclone", 8, TowerType.Cyclone, CycloneCost, CycloneTree, 1,
            Missile("Cyclone Gust", false), (go, h) =>
            {
                Add<EmpoweredEffectHandler>(h);
                var spin = Add<CycloneSpinHandler>(h, ("spinCount", 3), ("empoweredMultiplier", 2f),
                    ("basicSpinEffectHandler", Add<EmpoweredEffectHandler>(Obj("Basic Spin Effects", h.transform))));
                Add<CycloneVfxHandler>(h, ("spinVfx", Vfx("Cyclone Spin Vfx")), ("empoweredVfx", Vfx("Cyclone Empowered Vfx")), ("hitVfx", Vfx("Cyclone Hit Vfx")),
                    ("hitEmpoweredVfx", Vfx("Cyclone Empowered Hit Vfx")), ("rangeScaleArr", new[] { 1f, 1.5f, 2f, 2.5f }));
                var cyclone = h.GetComponent<CycloneAttackHandler>();
                Set(cyclone, "spinRate", 0.3f);
                Set(cyclone, "cycloneAnimator", Add<CycloneAnimator>(go.transform.Find("Model").gameObject, ("spinHandler", spin), ("spinReleaseTime", 0.15f)));
            });
        CreateDivineMushroomLaser();
        // The dragon: it shoots as the Forest does (range 2, 10 damage, 1 attack a second) and costs nothing to raise.
        Dragon = SpiritPrefab<AttackHandler, TargetingHandler, ProjectileHandler, DragonStatusSaver>("Dragon", 10, TowerType.Misc, 0, Tree("Dragon", 2, 10, 1f, (t, i) => null), 2,
            Missile("Dragon Fireball", false), (go, h) => { });
        SpiritPrefabs.Clear();
        SpiritPrefabs.AddRange(new[] { Forest, Explosive, Sniper, Gatling, Curse, Divine, Mushroom, Cyclone, Laser });
    }

    static readonly Dictionary<string, Modifier> abilityMods = new Dictionary<string, Modifier>();

    /// <summary>
    /// The spirits' abilities, each given by one upgrade (SetAbility) and cast from its ability button in a wave, on a timed cooldown.
    /// Forest tier 1 3, Siphon: 5 s of +1 attack a second and +1 damage, growing by 1 for each enemy that dies in its range.
    /// Explosive tier 2 1, Gravity Bomb: pulls the enemies within 9 of its target to the target's tile over 1 s, then hits them for 10.
    /// Sniper tier 1 3, Shrapnel: 0.5 s after the cast, 10 damage to every enemy within 5 of its first enemy in range.
    /// Gatling tier 1 2, Overdrive (the game's Bullet Storm): 3 s at top speed with +1 range and +2 targets.
    /// Curse tier 1 1, Voodoo Doll: after 1.25 s, every enemy of a random (not elite) enemy's kind takes 5 + 10% of its health (at most 20) and is cursed.
    /// Mushroom tier 1 1, Death Cloud: a cloud rises over its trap; the Mushroom deals 20% more damage inside it. Cyclone tier 1 1, Blade Dancer: 1.5 s of empowered spins with +1 range and double damage.
    /// Divine tier 1 2, Divine Judgement: hammers fall over the map (every 5 units) in groups of nine, each hitting the enemies within 6 for 3 and stunning them 1 s.
    /// Explosive tier 2 2: volcanic geysers rise on the blessed, empty tiles beside the spirit that lie next to a path.
    /// </summary>
    static void CreateAbilityMods()
    {
        void Give(string key, Ability ability, float cooldown)
        {
            Set(ability, "abilityName", ability.name);
            Set(ability, "cooldownType", AbilityCooldownType.Timed);
            Set(ability, "timer", cooldown);
            Set(ability, "minEnemies", 100);
            Set(ability, "autoCastType", Ability.AutoCastType.MinEnemiesOnScreen);
            abilityMods[key] = Asset<SetAbility>(key + " " + ability.name, ("ability", ability));
        }
        Give("Forest 1 3", Asset<Siphoner>("Siphon", ("damagePerKill", 1), ("abilityDuration", 5f), ("damageMod", Asset<DamageModifier>("Siphon Damage",
            ("conditionals", new[] { Asset<AlwaysTrueCondition>("Siphon Always True", ("valueToReturn", true)) }))),
            ("speedMod", Asset<AttackSpeedModifier>("Siphon Speed", ("speedType", AttackSpeedType.Flat), ("attacksPerSecond", 1f)))), 10f);
        Give("Explosive 2 1", Asset<GravityBomb>("Gravity Bomb", ("radius", 9f), ("pullTime", 1f), ("bombDamage", 10), ("gravBombVFX", Vfx("Gravity Bomb Vfx")),
            ("colliderPf", Prefab("Gravity Bomb Collider", go =>
            {
                var col = Add<SphereCollider>(go);
                col.isTrigger = true;
                col.radius = 9f;
                Add<Rigidbody>(go).isKinematic = true;
                Add<GravityBombPuller>(go);
            }))), 10f);
        Give("Sniper 1 3", Asset<AreaDamageAbility>("Shrapnel", ("baseDamage", 10), ("radius", 5f), ("delay", 0.5f), ("findOriginFromEnemies", true),
            ("vfxOnSpawn", Vfx("Shrapnel Vfx")), ("vfxOnDamage", Vfx("Shrapnel Hit Vfx"))), 8f);
        Give("Gatling 1 2", Asset<BulletStorm>("Overdrive", ("abilityDuration", 3f), ("rangeToAdd", Asset<RangeModifier>("Overdrive Range", ("range", 1))),
            ("targetsToAdd", Asset<TargetCountModifier>("Overdrive Targets", ("count", 2)))), 10f);
        Give("Curse 1 1", Asset<VoodooDoll>("Voodoo Doll", ("damage", 5), ("maxDamage", 20), ("percentHealthDamage", 0.1f), ("dmgVfx", Vfx("Voodoo Vfx")),
            ("dollObj", Prefab("Voodoo Doll Model", null))), 10f);
        Give("Mushroom 1 1", Asset<DeathCloudAbility>("Death Cloud", ("duration", 5f), ("increasedDamage", 0.2f), ("cloudPf", Prefab("Death Cloud Vfx", go =>
        {
            Add<DeathCloud>(go, ("cloudObj", Obj("Cloud", go.transform, false)), ("cloudPs", Add<ParticleSystem>(go)));
            // The cloud's trigger: each enemy that enters is marked as inside a death cloud for the cloud's 5 s; an elite that dies so marked grows a spore on each trap.
            var cloud = Add<SphereCollider>(go);
            cloud.isTrigger = true;
            cloud.radius = 5f;
            Add<Rigidbody>(go).isKinematic = true;
            Add<DebuffInCollider>(go, ("debuffs", new List<Debuff> { Asset<DeathCloudDebuff>("Death Cloud Debuff", ("duration", 5f), ("sporesPerDeath", 1)) }));
        }))), 10f);
        Give("Cyclone 1 1", Asset<BladeDancerAbility>("Blade Dancer", ("abilityDuration", 1.5f), ("abilityRangeBonus", Asset<RangeModifier>("Blade Dancer Range", ("range", 1))),
            ("abilityDamageMulti", Asset<DamageMultiplier>("Blade Dancer Damage", ("damageMultiplier", 1f)))), 10f);
        // The hammer grid and its jitter, as the asset keeps them (SetPositions fills them in the editor).
        var grid = Enumerable.Range(-4, 9).Select(i => i * 5f).ToArray();
        Give("Divine 1 2", Asset<DivineJudgement>("Divine Judgement", ("vfxPrefab", Vfx("Judgement Hammer Vfx")), ("spawnsPerDelay", 9), ("damageDelay", 0.5f),
            ("spawnIntervals", 0.1f), ("damage", 3), ("aoeRadius", 6f), ("stunDuration", 1f), ("hammerPositions", grid.SelectMany(z => grid.Select(x => new Vector3(x, 0f, z)))),
            ("xDeviations", new[] { -0.2f, 0f, 0.2f }), ("zDeviations", new[] { -0.2f, 0f, 0.2f })), 15f);
        abilityMods["Explosive 2 2"] = Asset<EnableGeyserModifier>("Explosive Tier 2 2 Volcanic Geysers");
    }

    /// <summary>
    /// The geyser parts of the Game Scene and the geyser prefab: once a second in a wave it lobs a rock that splashes radius 3 at a
    /// random point within 5, for the damage of the spirits beside it; their tiles' hellements add a flamethrower (fire),
    /// chain lightning (lightning) or a windy debuff (wind).
    /// </summary>
    static void BuildGeysers()
    {
        var geyser = Prefab("Volcanic Geyser", go =>
        {
            var onHitGroup = Add<OnHitGroup>(go);
            var damage = Add<CombinedDamageGroup>(go);
            var onHit = Add<OnHitHandler>(go, ("shockStats", Asset<ShockStats>("Geyser Shock Stats")));
            var range = Add<RangeHandler>(go, ("rangeGroup", Add<RangeGroup>(go, ("finalValue", 1))));
            Add<TargetingHandler>(go, ("countGroup", Add<TargetCountGroup>(go)), ("modes", new TargetingMode[] { Asset<FirstTargeting>("Geyser First Targeting") }));
            var aoe = Add<AoEGroup>(go, ("modifiers", new[] { Asset<AoeModifier>("Geyser Splash", ("radiusToAdd", 3f)) }));
            var after = Add<AfterEffectGroup>(go);
            var shots = Add<ProjectileHandler>(go, ("projStarts", new[] { Obj("Geyser Mouth", go.transform).transform }), ("projectilePf", Missile("Geyser Rock", true)),
                ("projSpeed", 10f), ("bounceCount", 1), ("firstHitMulti", 1f), ("onHitHandler", onHit), ("aoeGroup", aoe), ("afterEffectGroup", after), ("rangeHandler", range),
                ("vfxHandler", Add<TowerVfxHandler>(go)));
            GameObject flame = Obj("Flamethrower", go.transform);
            var flameCol = Add<CapsuleCollider>(flame);
            flameCol.isTrigger = true;
            flameCol.radius = 4f;
            Add<Rigidbody>(flame).isKinematic = true;
            Add<VolcanicGeyser>(go, ("modelObj", Obj("Geyser Model", go.transform, false)), ("damageGroup", damage), ("projHandler", shots), ("lowProj", shots.projectilePf),
                ("highProj", Missile("Geyser High Rock", true)), ("attackHandler", Add<AlwaysAttackHandler>(go, ("projHandler", shots), ("maxDistance", 5f), ("attackRate", 1f))),
                ("flamethrowerAttacker", Add<AttackAllInCollider>(flame, ("myOnHitHandler", onHit), ("isActive", false), ("myAttackSpeedGroup", Add<AttackSpeedGroup>(flame,
                    ("modifiers", new[] { Asset<AttackSpeedModifier>("Geyser Flame Speed", ("speedType", AttackSpeedType.Flat), ("attacksPerSecond", 2f)) }))))),
                ("flameThrowerPs", Add<ParticleSystem>(flame)), ("afterEffectGroup", after), ("onHitHandler", onHit), ("aoeGroup", aoe),
                ("baseLightningMods", Enumerable.Range(1, 3).Select(t => Asset<LightningExplosion>("Geyser Lightning " + t, ("damageMultiplier", 0.5f), ("bonusRadius", 1f),
                    ("lightningVfx", Vfx("Geyser Lightning Vfx " + t)), ("hitVfx", Vfx("Geyser Lightning Hit Vfx " + t))))),
                ("windDebuff", Asset<ApplyDebuff>("Geyser Wind", ("debuffToApply", Asset<ApplyHellementDebuff>("Geyser Windy", ("elementType", ElementType.Wind), ("duration", 2f))))));
        });
        GameObject managers = Obj("Geyser Manager");
        Add<GeyserManager>(managers, ("locManager", Add<GeyserLocationManager>(managers)),
            ("geyserCreator", Add<GeyserCreator>(managers, ("geyserTransform", Obj("Geysers").transform), ("geyserPrefab", geyser))));
        Add<PathAdjacencyChecker>(Obj("Path Adjacency Checker"));
    }

    /// <summary>
    /// The unlockable Divine, Mushroom and Laser.
    /// Divine: no attack of its own; once placed the player picks a tile at least three steps from any beam or divine spirit
    /// (and two from a spawn) for its beam, which hits every ground enemy on that tile and its neighbours 2 times a second for 2.
    /// Its first upgrade, Divine Ground, gives +2 damage to the spirits under the beam.
    /// Mushroom: an archer (range 2, 3 damage) that plants a trap on a picked tile within 2; in a wave the trap grows a spore a second
    /// (it starts with one) and, twice a second, when a ground enemy stands on it, spends up to 3 spores to hit every enemy within
    /// 4 + 1 per spore (a tile is 8.7 across) for its damage times the spores spent.
    /// Laser: a beam at its target (range 2, 1 damage, 4 hits a second); its first upgrade ramps the damage by 1 each second it keeps attacking, up to +3.
    /// </summary>
    static void CreateDivineMushroomLaser()
    {
        DivineTree = Tree("Divine", 1, 2, 2f, (t, i) => (t, i) == (1, 0) ? Asset<DivineModifier>("Divine Tier 1 1 Divine Ground", ("modType", DivineModifier.ModType.Support),
            ("modSplit", DivineModifier.ModSplit.Shared), ("modifiers", new Modifier[] { Asset<DamageModifier>("Divine Ground Damage", ("damage", 2)) })) : null);
        // The Divine's beams pick no targets: its tree has no target count.
        DivineTree.initialModifiers.RemoveAll(m => m is TargetCountModifier);
        Divine = SpiritPrefab<AttackHandler, TargetingHandler, ProjectileHandler, DivineStatusSaver>("Divine", 6, TowerType.Divine, DivineCost, DivineTree, 1, null, (go, h) =>
        {
            var shared = Add<DivineSupportGroup>(h);
            var beam = Prefab("Divine Beam", b =>
            {
                var db = Add<DivineBeam>(b, ("secBeamTransform", Obj("Secondary Beams", b.transform).transform));
                Add<BeamEnemyFinder>(b, ("myBeam", db));
                Add<DivineVFXHandler>(b, ("hitVfx", Vfx("Divine Hit Vfx")), ("buffVfxPf", Vfx("Divine Buff Vfx")));
                Add<BeamEnemyDamager>(b);
                Add<BeamSupportHandler>(b, ("beam", db));
            });
            var beams = Add<DivineBeamHandler>(h, ("beamPf", beam), ("sharedSupportGroup", shared), ("spiritObj", go.transform.Find("Model")),
                ("centerSupportGroup", Add<DivineSupportGroup>(Obj("Center Support", h.transform))));
            Set(go.GetComponent<DivineStatusSaver>(), "beamHandler", beams);
        });

        MushroomTree = Tree("Mushroom", 2, 3, 1f, (t, i) => null);
        // Death Cloud's upgrade also carries the cloud's damage: the ability's increasedDamage more on enemies inside a death cloud.
        var cloud = (DeathCloudAbility)((SetAbility)abilityMods["Mushroom 1 1"]).ability;
        MushroomTree.upgradeTiers[0].upgrades[0].modifiers.Add(Asset<DamageMultiplier>("Death Cloud Damage", ("damageMultiplier", cloud.increasedDamage),
            ("conditionals", new[] { Asset<InDeathCloudCondition>("In Death Cloud Condition") })));
        Mushroom = SpiritPrefab<AttackHandler, TargetingHandler, ProjectileHandler, MushroomStatusSaver>("Mushroom", 7, TowerType.Mushroom, MushroomCost, MushroomTree, 2,
            Missile("Mushroom Arrow", false), (go, h) =>
            {
                AttackSpeedGroup Speed(string n, float perSecond) => Add<AttackSpeedGroup>(Obj(n, h.transform),
                    ("modifiers", new[] { Asset<AttackSpeedModifier>("Mushroom " + n, ("speedType", AttackSpeedType.Flat), ("attacksPerSecond", perSecond)) }));
                var trap = Prefab("Mushroom Trap", t =>
                {
                    Add<Animator>(t);
                    var damager = Add<TrapDamager>(t, ("triggerVfx", Vfx("Trap Trigger Vfx")), ("hitVfx", Vfx("Trap Hit Vfx")));
                    Set(damager, "sporeShooter", Add<SporeShooter>(t, ("damager", damager)));
                    Add<MushroomTrapAnimator>(t);
                    Add<MushroomTrap>(t, ("damager", damager), ("sporeGenerator", Add<SporeGenerator>(t, ("countTmp", Text("Spore Count", t.transform, "")))));
                });
                Transform model = go.transform.Find("Model");
                var handler = h.GetComponent<MushroomUpgradeHandler>();
                Set(handler, "trapDamageGroup", Add<DamageGroup>(Obj("Trap Damage", h.transform)));
                Set(handler, "trapReleaseSpeedGroup", Speed("Trap Release Speed", 2f));
                Set(handler, "sporeGenSpeedGroup", Speed("Spore Generation Speed", 1f));
                Set(handler, "trapOnHitGroup", Add<OnHitGroup>(Obj("Trap On Hit", h.transform)));
                Add<TrapGeneratorAnimator>(h, ("trapperAnimator", model.GetComponent<Animator>()), ("trapperTransform", model), ("trapperHandT", model), ("trapperStaffT", model),
                    ("generationVfx", Vfx("Spore Generation Vfx")), ("handVfx", Vfx("Trapper Hand Vfx")));
                var traps = Add<MushroomTrapHandler>(h, ("trapPf", trap), ("trapRange", 2), ("trapCount", 1), ("damageGroup", handler.trapDamageGroup),
                    ("attackSpeedGroup", handler.trapReleaseSpeedGroup), ("sporeGenRateGroup", handler.sporeGenSpeedGroup), ("onHitGroup", handler.trapOnHitGroup),
                    ("initialSporeCount", 1), ("sporesPerGeneration", 1), ("maxSporeReleasePerTrigger", 3), ("baseReleaseDamageRange", 4f), ("bonusRangePerSpore", 1f));
                Set(handler, "trapHandler", traps);
                Set(go.GetComponent<MushroomStatusSaver>(), "trapHandler", traps);
            }, typeof(MushroomUpgradeHandler));

        LaserTree = Tree("Laser", 2, 1, 4f, (t, i) => (t, i) == (1, 0) ? Asset<GainDamageWhileInCombat>("Laser Tier 1 1 Ramp", ("incrementDelay", 1f),
            ("damageMod", Asset<DamageModifier>("Laser Ramp Damage",
            ("conditionals", new[] { Asset<AlwaysTrueCondition>("Always True", ("valueToReturn", true)) }))), ("damageArr", new[] { 0, 1, 2, 3 })) : null);
        Laser = SpiritPrefab<AttackHandler, TargetingHandler, ProjectileHandler, LaserStatusSaver>("Laser", 9, TowerType.Laser, LaserCost, LaserTree, 2,
            Missile("Laser Pulse", false), (go, h) =>
            {
                Transform model = go.transform.Find("Model");
                GameObject beam = Obj("Laser", model, false);
                Transform ramp = Obj("Ramp Vfx", beam.transform).transform;
                var vfx = Add<LaserVfxController>(model.gameObject, ("mainLaserObj", beam), ("laserLineRen", Add<LineRenderer>(Obj("Laser Beam", beam.transform), ("points", new Vector3[2]))),
                    ("hitObjTransform", Obj("Hit Point", beam.transform).transform), ("muzzleTransform", Obj("Flash", beam.transform).transform), ("rampVfxTransform", ramp),
                    ("rampVfxChildren", Enumerable.Range(1, 3).Select(i => Obj("Ramp " + i, ramp, false))), ("laserStartTrans", model.Find("Projectile Start")),
                    ("atkHandler", h.GetComponent<AttackHandler>()));
                var clones = Add<SpiritCloneHandler>(h, ("placementRange", 2));
                Set(h.GetComponent<UpgradeHandler>(), "cloneHandler", clones);
                Add<LaserModelUpgradeHandler>(h, ("laserVfxController", vfx), ("cloneHandler", clones), ("modelGameObject", model.gameObject));
                Set(go.GetComponent<LaserStatusSaver>(), "cloneHandler", clones);
            });
    }

    /// <summary>
    /// A spirit's upgrade tree: its base range, damage, attack speed and one target, three tiers of three
    /// upgrades (the spirit's own modifier where given, else added damage), a tier-4 branch of two after each tier-3 upgrade, and
    /// three tiers of damage bonus for each hellement it stands on.
    /// </summary>
    static UpgradeTree Tree(string spirit, int range, int damage, float speed, Func<int, int, Modifier> special, params Modifier[] extra)
    {
        Modifier Damage(string n, int d) => Asset<DamageModifier>(n, ("damage", d));
        var tree = Asset<UpgradeTree>(spirit + " Upgrade Tree", ("initialModifiers", new Modifier[]
        {
            Asset<RangeModifier>(spirit + " Base Range", ("range", range)), Damage(spirit + " Base Damage", damage),
            Asset<AttackSpeedModifier>(spirit + " Base Speed", ("speedType", AttackSpeedType.Flat), ("attacksPerSecond", speed)),
            Asset<TargetCountModifier>(spirit + " Base Targets", ("count", 1)),
        }.Concat(extra)));
        UpgradeTier Tier(int t, Func<int, UpgradeTier> next) => Asset<UpgradeTier>(spirit + " Tier " + t, ("upgrades", Enumerable.Range(0, 3).Select(i =>
        {
            string n = spirit + " Tier " + t + " " + (i + 1);
            Modifier mod = special(t, i) ?? abilityMods.GetValueOrDefault(spirit + " " + t + " " + (i + 1));
            return new Upgrade
            {
                label = n, desc = mod == null ? n + " adds " + (i + 1) * 2 + " damage" : mod.name, descLong = "", cost = 50 * t + i * 10, nextTier = next?.Invoke(i),
                modifiers = new List<Modifier> { mod ?? Damage(n + " Damage", (i + 1) * 2) },
            };
        })));
        Set(tree, "upgradeTiers", new[]
        {
            Tier(1, null), Tier(2, null),
            Tier(3, b => Asset<UpgradeTier>(spirit + " Tier 4 " + b, ("upgrades", Enumerable.Range(1, 2).Select(i => new Upgrade { label = spirit + " Tier 4 " + b + " " + i,
                desc = "", descLong = "", cost = 250 + 50 * i, modifiers = new List<Modifier> { Damage(spirit + " Tier 4 " + b + " " + i + " Damage", 10) } })))),
        });
        foreach (ElementType e in Enum.GetValues(typeof(ElementType)))
        {
            Set(tree, e.ToString().ToLower() + "Title", "SPIRITS." + spirit.ToUpper() + "." + e.ToString().ToUpper());
            Set(tree, e.ToString().ToLower() + "Tiers", Enumerable.Range(1, 3).Select(t => new PlacementBonusTier
            {
                tierDesc = e + " tier " + t + ": +" + t + " damage",
                modifiers = new List<Modifier> { Damage(spirit + " " + e + " Tier " + t, t) },
            }));
        }
        return tree;
    }

    /// <summary>A pooled projectile: homing by the job system, or an artillery shell lobbed onto its target.</summary>
    static Projectile Missile(string name, bool artillery) => Prefab(name, go =>
    {
        var col = Add<SphereCollider>(go);
        col.isTrigger = true;
        col.radius = 0.2f;
        Add<Rigidbody>(go).isKinematic = true;
        if (artillery)
        {
            Add<Animator>(go);
            Add<ArtilleryAnimator>(go, ("artilleryObj", Obj(name + " Body", go.transform)));
            Add<ArtilleryMovement>(go, ("movesWithJobs", false), ("trackingType", ArtilleryMovement.TrackingType.TrackEnemy), ("secondsToTarget", 0.5f));
        }
        else
            Add<ProjectileMovement>(go);
        Add<ProjectileCollision>(go);
        Add<ProjectileDisabler>(go, ("disableDelay", 0.1f));
        Add<Projectile>(go, ("initialPoolSize", 4));
    }).GetComponent<Projectile>();

    /// <summary>
    /// A spirit prefab as the game's spirit prefabs hold it: the BuildingTile, the status saver and stat handler
    /// on the root; the upgrade handler (of the given type) and every stat group, targeting, attack, projectile and on-hit part on
    /// its "Upgrade Handler" child; the animated model whose attack clip releases the projectile. A spirit with no
    /// projectile (the Divine, whose beams do its damage) has no targeting, attack or projectile parts.
    /// </summary>
    static GameObject SpiritPrefab<TAttack, TTargeting, TShots, TSaver>(string name, int id, TowerType type, int cost, UpgradeTree tree, int range,
        Projectile projectile, Action<GameObject, GameObject> special, Type handlerType = null)
        where TAttack : AttackHandler where TTargeting : TargetingHandler where TShots : ProjectileHandler where TSaver : MonoBehaviour, ITowerStatusSaver
    {
        GameObject prefab = Prefab(name, go =>
        {
            GameObject h = Obj("Upgrade Handler", go.transform);
            var handler = (UpgradeHandler)h.AddComponent(handlerType ?? typeof(UpgradeHandler));
            Set(handler, "tree", tree);
            Set(handler, "resourceType", Souls);
            var rangeGroup = Add<RangeGroup>(h, ("finalValue", range));
            Add<AbilityCaster>(h);
            var speed = Add<AttackSpeedGroup>(h);
            var audio = Add<TowerAudio>(h, ("attackGroupName", name + " Attack"), ("selectGroupName", name + " Select"));
            var damage = Add<DamageGroup>(h);
            var onHit = Add<OnHitHandler>(h, ("shockStats", Asset<ShockStats>(name + " Shock Stats")));
            GameObject model = Obj("Model", go.transform);
            TargetingHandler targeting = null;
            ProjectileHandler projectiles = null;
            if (projectile != null)
            {
                var counts = Add<TargetCountGroup>(h);
                targeting = Add<TTargeting>(h, ("countGroup", counts),
                    ("modes", new TargetingMode[] { Asset<FirstTargeting>(name + " First Targeting"), Asset<LastTargeting>(name + " Last Targeting"), Asset<StrongTargeting>(name + " Strong Targeting") }));
                var rangeHandler = Add<RangeHandler>(h, ("rangeGroup", rangeGroup));
                Transform start = Obj("Projectile Start", model.transform).transform;
                start.localPosition = new Vector3(0f, 1f, 0f);
                projectiles = Add<TShots>(h, ("projStarts", new[] { start }), ("projectilePf", projectile), ("projSpeed", 40f), ("bounceCount", 1), ("firstHitMulti", 1f),
                    ("onHitHandler", onHit), ("aoeGroup", Add<AoEGroup>(h)), ("afterEffectGroup", Add<AfterEffectGroup>(h)), ("rangeHandler", rangeHandler), ("vfxHandler", Add<TowerVfxHandler>(h)));
                var attack = Add<TAttack>(h, ("rangeHandler", rangeHandler), ("attackSpeedGroup", speed), ("towerAudio", audio));
                Set(attack, "targetingHandler", targeting);
                Set(attack, "projectileHandler", projectiles);
                Add<Animator>(model).runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { attackClip } };
                Set(attack, "attackAnimator", Add<AttackAnimator>(model, ("atkHandler", attack), ("towerAudio", audio), ("atkAnimations", new[] { attackClip })));
                var rotator = Add<TowerRotator>(h, ("rotatedObj", model.transform), ("transformToInit", model.transform));
                // A piercing shot leaves at once for its point past the range; no retargeter turns it onto an enemy.
                if (projectiles is PiercingProjectileHandler)
                    Set(attack, "overrideAtkAnim", true);
                else
                    Set(attack.attackAnimator, "retargeter", Add<ProjectileRetargeter>(h, ("myTargetingHandler", targeting), ("myRangeHandler", rangeHandler), ("myRotator", rotator)));
            }
            var onHitGroup = Add<OnHitGroup>(h);
            var tracker = Add<TowerDamageTracker>(h, ("myOnHitHandlers", new[] { onHit }));
            Add<PlacementBonusHandler>(h);
            foreach (var (field, value) in new (string, object)[] { ("rangeGroup", rangeGroup), ("damageGroup", damage), ("attackSpeedGroup", speed), ("targetingHandler", targeting),
                ("projectileHandler", projectiles), ("aoeGroup", h.GetComponent<AoEGroup>()), ("afterEffectGroup", h.GetComponent<AfterEffectGroup>()), ("onHitGroup", onHitGroup),
                ("armorPenGroup", Add<ArmorPenGroup>(h)), ("towerAudio", audio), ("damageTracker", tracker) })
                Set(handler, field, value);
            SpiritInfo(go, name, id, type, cost, handler, model);
            var saver = Add<TSaver>(go, ("upgradeHandler", handler), ("damageTracker", tracker));
            if (targeting != null)
                Set(saver, "targetingHandler", targeting);
            Add<SpiritStatHandler>(go, ("myUpgradeHandler", handler), ("myStats", StatsOf(name)));
            StatGetter(go, name);
            Set(go.GetComponent<BuildingTile>(), "myStatHandler", go.GetComponent<SpiritStatHandler>());
            special(go, h);
        });
        Resources.Register(name, prefab);
        return prefab;
    }

    static readonly Dictionary<Type, SpiritStat> statAssets = new Dictionary<Type, SpiritStat>();

    /// <summary>
    /// A spirit's stat rows, as its SpiritStatHandler lists them: damage and range; attack speed, target count and flier
    /// targeting, with the stats of the spirit's own parts added to them or in their place; armour penetration and soul value.
    /// One asset of each kind serves every spirit (GetStats binds it to the one shown); its labels are the I2 terms
    /// SPIRITSTATS.KIND.LABEL and SPIRITSTATS.KIND.LABELLONG.
    /// </summary>
    static List<SpiritStat> StatsOf(string spirit)
    {
        Type[] aim = { typeof(AttackSpeedSpiritStat), typeof(TargetCountSpiritStat), typeof(FlierTargetingSpiritStat) };
        Type[] own = spirit switch
        {
            "Explosive" => aim.Append(typeof(ExplosionRadiusSpiritStat)).ToArray(),
            "Sniper" => aim.Concat(new[] { typeof(SniperProjectileCountSpiritStat), typeof(SniperPierceSpiritStat), typeof(SniperFlierChainSpiritStat), typeof(SniperFlierMultiSpiritStat) }).ToArray(),
            "Gatling" => new[] { typeof(GatlingAtkSpeedSpiritStat), typeof(GatlingMaxSpeedDurationSpiritStat), typeof(GatlingTimeToMaxSpiritStat),
                typeof(GatlingCooldownDurationSpiritSTat), typeof(TargetCountSpiritStat), typeof(FlierTargetingSpiritStat) },
            "Curse" => aim.Concat(new[] { typeof(CurseCurseDurationSpiritStat), typeof(CurseSlowStrengthSpiritStat) }).ToArray(),
            "Divine" => new[] { typeof(AttackSpeedSpiritStat), typeof(DivineMultiSupportSpiritStat) },
            "Mushroom" => aim.Concat(new[] { typeof(MushroomTrapDamageSpiritStat), typeof(MushroomTrapPlacementRangeSpiritStat), typeof(MushroomSporeGenerationSpiritStat) }).ToArray(),
            "Cyclone" => new[] { typeof(CycloneEmpStrikeDamageSpiritStat), typeof(CycloneAttackRateSpiritStat), typeof(CycloneStrikRateSpiritStat),
                typeof(CycloneStrikeCountSpiritStat), typeof(FlierTargetingSpiritStat) },
            _ => aim,
        };
        return new[] { typeof(DamageSpiritStat), typeof(RangeSpiritStat) }.Concat(own).Concat(new[] { typeof(ArmorPenSpiritStat), typeof(SoulValueSpiritStat) }).Select(type =>
        {
            if (!statAssets.TryGetValue(type, out SpiritStat stat))
            {
                string kind = "SPIRITSTATS." + type.Name.Remove(type.Name.IndexOf("Spirit")).ToUpper();
                statAssets[type] = stat = (SpiritStat)ScriptableObject.CreateInstance(type);
                (stat.name, stat.statLabelShort, stat.statLabelLong) = (type.Name, kind + ".LABEL", kind + ".LABELLONG");
            }
            return stat;
        }).ToList();
    }

    /// <summary>The BuildingTile that names a spirit and its price; the tower prefab and its shop button both carry one.</summary>
    static BuildingTile SpiritInfo(GameObject go, string name, int id, TowerType type, int cost, UpgradeHandler handler, GameObject model = null)
        => Add<BuildingTile>(go, ("spiritName", name), ("spiritTitle", "SPIRITS." + name.ToUpper() + ".TITLE"), ("spiritID", id), ("myTowerType", type),
            ("description", "SPIRITS." + name.ToUpper() + ".DESC"), ("soulCost", cost), ("upgradeHandler", handler), ("modelObj", model));

    static T Pooled<T>(string name) where T : PooledMonoBehaviour
        => Prefab(name, go => Add<T>(go, ("initialPoolSize", 3))).GetComponent<T>();

    /// <summary>
    /// The Game Scene's building parts: the click detector, tile painting, blessing and spirit buttons,
    /// the previews and tooltips, and the upgrade panel's rows, wired into the level's managers.
    /// </summary>
    static void BuildSpirits(Transform hud)
    {
        foreach (GameObject prefab in SpiritPrefabs)
        {
            BuildingTile spirit = prefab.GetComponent<BuildingTile>();
            Set(spirit.upgradeHandler.tree, "mySpiritProgData", Spirits[spirit.spiritID - 1]);
        }
        var terrain = UnityEngine.Object.FindObjectOfType<TerrainBuilder>(true);
        Set(terrain, "fireTileObj", fireTile);
        Set(terrain, "lightningTileObj", lightningTile);
        Set(terrain, "windTileObj", windTile);
        Add<VFXFactory>(Obj("VFX Factory"));
        MoveablePanel abilities = Panel("Ability Panel", hud, true);
        Add<AbilityManager>(abilities.gameObject, ("buttonGridT", abilities.transform), ("buttonPf", Prefab("Ability Button", go =>
        {
            UiRoot(go);
            Add<Image>(go);
            Add<AbilityButton>(go, ("icon", Add<Image>(Ui("Ability Icon", go.transform, false))), ("cooldownImage", Add<Image>(Ui("Ability Cooldown", go.transform))),
                ("autoCastGo", Ui("Ability Auto Cast", go.transform, false)));
        })));
        Add<EquilibriumManager>(Obj("Equilibrium Manager"));
        Add<ClickDetector>(Obj("Click Detector"));
        Add<ProjectileMovementManager>(Obj("Projectile Movement Manager"));
        Add<GlobalSpiritModifierManager>(Obj("Global Spirit Modifier Manager"));
        Add<TileHighlighter>(Obj("Tile Highlighter"), ("highlightPf", highlightFx));
        Add<RangeHighlighter>(Obj("Range Highlighter"));

        var selector = Add<TilePaintSelector>(Obj("Tile Paint Selector"), ("plains", TileData));
        GameObject ghosts = Obj("Spirit Ghosts");
        var ghost = Add<GhostFollowerHandler>(ghosts, ("followers", Spirits.Select(p => Follower(p.name.Replace(" Prog Data", " Ghost"), ghosts.transform))));
        GameObject arrow = Obj("Ui Arrow", null, false);
        Add<TilePainter>(Obj("Tile Painter"), ("selector", selector), ("ghostHandler", ghost), ("poofVfx", poofFx), ("divineBeamGhost", Follower("Divine Beam Ghost", null)),
            ("mushTrapGhost", Follower("Mushroom Trap Ghost", null)), ("uiArrowController", Add<UiArrowController>(arrow,
                ("validRenderer", Add<ArrowRenderer>(Obj("Valid Arrow", arrow.transform))), ("invalidRenderer", Add<ArrowRenderer>(Obj("Invalid Arrow", arrow.transform, false))))));
        Add<TrapTileTracker>(Obj("Trap Tile Tracker"));
        Add<GlobalSporeGenerator>(Obj("Global Spore Generator"));
        Add<DeathCloudManager>(Obj("Death Cloud Manager"));

        var panels = UnityEngine.Object.FindObjectOfType<CanvasPanelManager>(true);
        Set(panels, "botCenPanel", Tooltip("Bottom Tooltip", hud));
        Set(panels, "botCenAbvUpgPanel", Tooltip("Upgrade Tooltip", hud));
        Set(panels, "cornerPanel", Tooltip("Corner Tooltip", hud));
        // The hellement bonus panel: a spirit's bonus tiers for one element, each tier's outline lit up to the tier reached. It follows
        // the pointer, so it lets the pointer through to the tile or tree item under it.
        GameObject bonus = Ui("Hellement Bonus Hover", hud, false);
        Add<CanvasGroup>(bonus, ("blocksRaycasts", false));
        Transform bt = bonus.transform;
        List<GameObject> Outlines(string e) => Enumerable.Range(1, 3).Select(t => Ui(e + " Bonus Tier " + t + " Outline", bt, false)).ToList();
        Set(panels, "hellementBonusPanel", Add<HellementBonusPanel>(Ui("Hellement Bonus Panel", hud), ("hoverPanel", Add<HoverPanel>(bonus)),
            ("icon", Add<Image>(Ui("Hellement Bonus Icon", bt))), ("title", Text("Hellement Bonus Title", bt, "")),
            ("tierDescTmps", Enumerable.Range(1, 3).Select(t => Text("Hellement Bonus Tier " + t, bt, ""))), ("fireTierOutlines", Outlines("Fire")),
            ("lightningTierOutlines", Outlines("Lightning")), ("windTierOutlines", Outlines("Wind")), ("fireOutline", Ui("Fire Bonus Outline", bt, false)),
            ("lightningOutline", Ui("Lightning Bonus Outline", bt, false)), ("windOutline", Ui("Wind Bonus Outline", bt, false))));
        Set(panels, "hellementTierPanel", TierPanel(hud));

        MoveablePanel preview = Panel("Spirit Preview", hud, true);
        Transform pt = preview.transform;
        Add<TowerPreview>(preview.gameObject, ("nameTmp", Text("Spirit Preview Name", pt, "")), ("titleTmp", Text("Spirit Preview Title", pt, "")),
            ("descTmp", Text("Spirit Preview Description", pt, "")), ("canTargetFliersObj", Ui("Targets Fliers", pt, false)),
            ("canbuyTargetFliersObj", Ui("Can Buy Flier Targeting", pt, false)), ("canNotTargetFliersObj", Ui("Cannot Target Fliers", pt, false)));

        // Blessing: the blesser's effects and followers, and the bless/unbless buttons the keys press.
        var blesser = UnityEngine.Object.FindObjectOfType<TileBlesser>(true);
        Set(blesser, "blessedGroundFx", blessFx);
        Set(blesser, "divineBlessedGroundFx", divineFx);
        Set(blesser, "eleBlessingCost", 2);
        Set(blesser, "blessingFollower", Follower("Blessing Follower", null));
        Set(blesser, "unblessFollower", Follower("Unblessing Follower", null));
        Set(blesser, "followerTmp", Add<TextMeshPro>(Obj("Blessing Cost Text", blesser.blessingFollower.transform)));
        var keys = UnityEngine.Object.FindObjectOfType<KeyboardInput>(true);
        Set(keys, "enterBlessingBtn", Blessing("Bless Button", blesser.blessingPanel.transform, true));
        Set(keys, "enterUnblessingBtn", Blessing("Unbless Button", blesser.blessingPanel.transform, false));

        // The spirit bar: one tab for each spirit with a prefab, each holding a BuildingTile that names its price; a locked spirit's tab hides itself.
        Transform bar = keys.towerButtonTransform;
        var tabs = Add<TabGroup>(bar.gameObject);
        Set(tabs, "tabButtons", SpiritPrefabs.Select(prefab =>
        {
            BuildingTile spirit = prefab.GetComponent<BuildingTile>();
            string n = spirit.spiritName;
            GameObject button = Ui(n + " Button", bar);
            Add<Image>(button);
            var tab = Add<TabButton>(button, ("tabGroup", tabs));
            var shop = Add<TowerButton>(button, ("buildingPrefab", prefab), ("costTmp", Text(n + " Cost", button.transform, "")),
                ("rt", button.transform), ("outlineGo", Ui(n + " Button Outline", button.transform, false)), ("selectedScale", Vector3.one), ("deselectedScale", Vector3.one));
            SpiritInfo(BarSpirit(button.transform, spirit), n, spirit.spiritID, spirit.myTowerType, spirit.soulCost, null);
            Add<DisableIfSpiritLocked>(button, ("myProgData", Spirits[spirit.spiritID - 1]));
            tab.onTabSelected.AddListener(shop.HandleSelection);
            return tab;
        }).ToList());
        // The bar sits after the upgrade panel, so the upgrade handlers of its spirits wake once the panel they read is set.
        bar.SetSiblingIndex(hud.childCount - 1);

        BuildHellementCreation(hud, bar);
        BuildGeysers();
        BuildUpgradeRows(keys);
    }

    /// <summary>
    /// Hellement creation, as a breach reward starts it: the tile follower, a pooled preview on each picked tile, and the
    /// panel that counts the picks and confirms them. The spirit bar slides away meanwhile, as it does while a sniper is aimed.
    /// </summary>
    static void BuildHellementCreation(Transform hud, Transform bar)
    {
        MoveablePanel body = Panel("Hellement Creation Panel", hud, false);
        Transform t = body.transform;
        var panel = Add<HellementCreationPanel>(body.gameObject, ("panelTmp", Text("Hellement Creation Text", t, "")), ("myPanel", body));
        Set(panel, "confirmButton", Btn("Hellement Confirm Button", t, "CONFIRM", panel.Confirm).gameObject);
        var preview = Prefab("Hellement Preview", go =>
        {
            Add<Canvas>(go);
            Transform p = go.transform;
            GameObject Part(string n) => Obj("Preview " + n, p, false);
            Add<NewHellementPreview>(go, ("initialPoolSize", 3), ("specificObj", Part("Specific")), ("anyObj", Part("Any")), ("pickerObj", Part("Picker")),
                ("openPickerObj", Part("Open Picker")), ("fireGo", Part("Fire")), ("lightningGo", Part("Lightning")), ("windGo", Part("Wind")),
                ("fireOutlines", new[] { Part("Fire Outline") }), ("lightningOutlines", new[] { Part("Lightning Outline") }), ("windOutlines", new[] { Part("Wind Outline") }));
        }).GetComponent<NewHellementPreview>();
        var spiritPanel = Add<MoveablePanel>(bar.gameObject, ("inPos", Vector3.zero), ("outPos", new Vector3(0f, -Screen.height, 0f)), ("disableOnExit", true));
        Set(UnityEngine.Object.FindObjectOfType<CanvasPanelManager>(true), "spiritPanel", spiritPanel);
        Add<HellementCreationHandler>(Obj("Hellement Creation Handler"), ("follower", Follower("Hellement Follower", null)), ("previewPf", preview), ("panel", panel),
            ("spiritPanel", spiritPanel));
        // The sniper's aiming arrow, shown while the player picks its angle.
        Add<SniperTargetSetter>(Obj("Sniper Target Setter"), ("rotationSpeed", 10f), ("arrowMat", new Material((Shader)null) { name = "Sniper Arrow" }));
    }

    /// <summary>
    /// The tier panel of an empty hellement tile: the element's name and effect, a label for each of its stats, and a row of
    /// values for each tier, lit up to the element's tier. Fire and lightning show three stats, wind its two in rows of its own;
    /// each set of rows has its bank of three tier outlines.
    /// </summary>
    static HellementTierPanel TierPanel(Transform hud)
    {
        GameObject go = Ui("Hellement Tier Panel", hud, false);
        Transform t = go.transform, rows = Ui("Hellement Tier Rows", t).transform, wind = Ui("Hellement Wind Rows", t).transform;
        IEnumerable<TextMeshProUGUI> Row(string n, Transform parent, bool tier = false) => Enumerable.Range(1, 3).Select(i => Text(n + " " + i, parent, tier ? "TIER " + i : ""));
        TextMeshProUGUI[] Label(int stat, Transform parent) => new[] { Text("Hellement Stat " + stat + " Label", parent, "") };
        return Add<HellementTierPanel>(go, ("titleTmp", Text("Hellement Tier Title", t, "")), ("descTmp", Text("Hellement Tier Description", t, "")),
            ("fireObjs", new[] { rows.gameObject }), ("lightningObjs", new[] { rows.gameObject }), ("windObjs", new[] { wind.gameObject }),
            ("outlineObjs", new[] { rows, rows, rows, wind, wind, wind }.Select((p, i) => Ui("Hellement Tier Outline " + (i + 1), p, false))),
            ("tierLabels", Row("Hellement Tier", rows, true)), ("tierLabelsWind", Row("Hellement Wind Tier", wind, true)),
            ("stat1Labels", Label(1, t)), ("stat2Labels", Label(2, t)), ("stat3Labels", Label(3, rows)),
            ("stat1Values", Row("Hellement Stat 1 Value", rows)), ("stat2Values", Row("Hellement Stat 2 Value", rows)), ("stat3Values", Row("Hellement Stat 3 Value", rows)),
            ("stat1ValuesWind", Row("Hellement Wind Stat 1 Value", wind)), ("stat2ValuesWind", Row("Hellement Wind Stat 2 Value", wind)),
            ("panelTransform", t), ("tooltipTransform", Ui("Hellement Tier Tooltip", t).transform));
    }

    /// <summary>The upgrade panel's parts: three upgrade rows with buy buttons, the sell button, targeting and the spirit-specific movers.</summary>
    static void BuildUpgradeRows(KeyboardInput keys)
    {
        var panel = UnityEngine.Object.FindObjectOfType<UpgradePanel>(true);
        Transform body = panel.panel.transform;
        var rows = new List<UpgradeItem>();
        for (int i = 1; i <= 3; i++)
        {
            string n = "Upgrade " + i;
            GameObject row = Ui(n, body);
            Transform t = row.transform;
            var item = Add<UpgradeItem>(row, ("titleTmp", Text(n + " Title", t, "")), ("descTmp", Text(n + " Description", t, "")), ("costTmp", Text(n + " Cost", t, "")),
                ("iconImage", Add<Image>(Ui(n + " Icon", t))), ("checkmark", Icon(n + " Purchased", t, "PURCHASED")), ("lockObj", Icon(n + " Locked", t, "LOCKED")),
                ("sealedObj", Icon(n + " Sealed", t, "SEALED")), ("resourceImage", Add<Image>(Ui(n + " Resource", t))), ("soulsRt", Ui(n + " Souls", t).transform),
                ("longDescHover", Ui(n + " Long Description Hover", t, false)), ("longDescPanel", Ui(n + " Long Description Panel", t, false)));
            Set(item, "longDescTmp", Text(n + " Long Description", item.longDescPanel.transform, ""));
            Set(item, "buyBtn", Btn(n + " Buy Button", t, "BUY", item.Buy).gameObject);
            rows.Add(item);
        }
        Set(panel, "upgradeItems", rows);
        // The seller sits on the sell button, which the panel shows only for a sellable spirit.
        Button sell = Btn("Sell Button", body, "SELL");
        var seller = Add<TowerSeller>(sell.gameObject, ("panel", panel));
        sell.onClick.AddListener(seller.SellTower);
        Set(panel, "seller", seller);

        GameObject targeting = Ui("Targeting Panel", body);
        var cycler = Add<ModeCycler>(targeting, ("modeTmp", Text("Targeting Mode", targeting.transform, "")),
            ("moveTypeGo", Ui("Movement Targeting", targeting.transform)), ("moveTypeTmp", Text("Movement Targeting Mode", targeting.transform, "")));
        Set(panel, "targetingPanel", targeting);
        Set(panel, "modeCycler", cycler);
        Set(keys, "modeCycler", cycler);
        Set(panel, "settingButtonManager", Add<SpiritSettingButtonManager>(Ui("Spirit Settings", body), ("dirButtonTransform", body)));
        Set(panel, "damageTracker", Add<TowerDamageTrackerUI>(Ui("Damage Tracker", body), ("totalTmp", Text("Total Damage", body, "")), ("lastTmp", Text("Last Wave Damage", body, ""))));
        // The stat panel's rows: as many as the longest of the spirits' stat lists.
        Transform stats = Ui("Spirit Stats", body).transform;
        Set(panel, "statPanel", Add<SpiritStatPanel>(stats.gameObject, ("updateRate", 0.5f), ("statItems", Enumerable.Range(1, SpiritPrefabs.Max(p => p.GetComponent<SpiritStatHandler>().myStats.Count)).Select(i =>
        {
            string n = "Spirit Stat " + i;
            Transform t = Ui(n, stats).transform;
            return Add<SpiritStatItem>(t.gameObject, ("labelShortTmp", Text(n + " Label", t, "")), ("labelLongTmp", Text(n + " Long Label", t, "")),
                ("iconImages", new[] { Add<Image>(Ui(n + " Icon", t)) }), ("valueShortTmp", Text(n + " Value", t, "")), ("valueLongTmp", Text(n + " Long Value", t, "")));
        }))));
        Set(keys, "beamMover", Mover<BeamMover>(panel, "beamMover", body));
        Set(keys, "trapMover", Mover<TrapMover>(panel, "trapMover", body));
        Set(keys, "cloneMover", Mover<CloneMover>(panel, "cloneMover", body));
        Set(keys, "sniperTargetingButton", Mover<SniperTargetingButton>(panel, "sniperTargetingButton", body));
    }

    /// <summary>
    /// A spirit bar tab's spirit, which the tab's BuildingTile names: an upgrade handler of the spirit's tree, which the BuildingTile
    /// takes as its own, with the spirit's stat getter over it, as a placed spirit has them. The handler holds only the parts its
    /// stat getter reads, with the values the prefab gives them (an attack handler's tileless range never finds an enemy), so that
    /// the tree opened from the bar shows the unplaced spirit's own copy of its tree and its stats.
    /// </summary>
    static GameObject BarSpirit(Transform button, BuildingTile spirit)
    {
        UpgradeHandler source = spirit.upgradeHandler;
        GameObject go = Obj(spirit.spiritName + " Button Spirit", button), h = Obj("Upgrade Handler", go.transform);
        var handler = (UpgradeHandler)h.AddComponent(source.GetType());
        var speed = Add<AttackSpeedGroup>(h);
        var range = Add<RangeGroup>(h);
        foreach (var (field, value) in new (string, object)[] { ("tree", source.tree), ("rangeGroup", range), ("damageGroup", Add<DamageGroup>(h)),
            ("attackSpeedGroup", speed), ("aoeGroup", Add<AoEGroup>(h)), ("onHitGroup", Add<OnHitGroup>(h)), ("armorPenGroup", Add<ArmorPenGroup>(h)) })
            Set(handler, field, value);
        Add<OnHitHandler>(h, ("shockStats", source.GetComponent<OnHitHandler>().shockStats));
        if (source.projectileHandler != null)
        {
            Set(handler, "targetingHandler", Add<TargetingHandler>(h, ("countGroup", Add<TargetCountGroup>(h))));
            var shots = (ProjectileHandler)h.AddComponent(source.projectileHandler.GetType());
            Set(shots, "bounceCount", source.projectileHandler.bounceCount);
            if (source.projectileHandler is PiercingProjectileHandler pierce)
                Set(shots, "projectileCount", pierce.projectileCount);
            Set(handler, "projectileHandler", shots);
        }
        GameObject parts = source.gameObject;
        AttackSpeedGroup Speed(AttackSpeedGroup group) => Add<AttackSpeedGroup>(Obj(group.name, h.transform), ("modifiers", group.modifiers));
        RangeHandler Range() => Add<RangeHandler>(h, ("rangeGroup", range));
        switch (parts.GetComponent<AttackHandler>())
        {
            case RampingAttackHandler ramp:
                Add<RampingAttackHandler>(h, ("rangeHandler", Range()), ("attackSpeedGroup", speed), ("minSpeedGroup", Speed(ramp.minSpeedGroup)),
                    ("rampTime", ramp.rampTime), ("maxSpeedDuration", ramp.maxSpeedDuration), ("cooldownDuration", ramp.cooldownDuration));
                break;
            case CycloneAttackHandler cyclone:
                Add<CycloneSpinHandler>(h, ("empoweredMultiplier", parts.GetComponent<CycloneSpinHandler>().empoweredMultiplier));
                Add<CycloneAttackHandler>(h, ("rangeHandler", Range()), ("attackSpeedGroup", speed), ("spinRate", cyclone.spinRate));
                break;
        }
        if (parts.TryGetComponent(out CurseApplier curse))
            Add<CurseApplier>(h, ("baseCurseDuration", curse.baseCurseDuration), ("baseSlowStrength", curse.baseSlowStrength));
        if (parts.TryGetComponent(out DivineSupportGroup _))
            Add<DivineSupportGroup>(h);
        if (source is MushroomUpgradeHandler mush)
        {
            Set(handler, "trapDamageGroup", Add<DamageGroup>(Obj("Trap Damage", h.transform)));
            Set(handler, "trapReleaseSpeedGroup", Speed(mush.trapReleaseSpeedGroup));
            Set(handler, "sporeGenSpeedGroup", Speed(mush.sporeGenSpeedGroup));
        }
        StatGetter(go, spirit.spiritName);
        return go;
    }

    /// <summary>A spirit's own stat getter (ForestStatGetter, ...), which the upgrade tree's stat rows show; the dragon, in no upgrade tree, has none.</summary>
    static void StatGetter(GameObject go, string name)
    {
        Type getter = typeof(TowerStatGetter).Assembly.GetType(name + "StatGetter");
        if (getter != null)
            Set(go.AddComponent(getter), "aboutDescription", "SPIRITS." + name.ToUpper() + ".ABOUT");
    }

    static T Mover<T>(UpgradePanel panel, string field, Transform parent) where T : Component
    {
        GameObject go = Ui(typeof(T).Name, parent, false);
        T mover = Add<T>(go, ("waveDisabledObj", Ui(typeof(T).Name + " Wave Lock", go.transform, false)));
        Set(panel, field, mover);
        return mover;
    }

    static MouseFollower Follower(string name, Transform parent)
    {
        GameObject go = Obj(name, parent, false);
        return Add<MouseFollower>(go, ("followSpeed", 10f), ("staticSpeed", 10f), ("validObject", Obj(name + " Valid", go.transform, false)),
            ("invalidObject", Obj(name + " Invalid", go.transform, false)));
    }

    static TooltipPanel Tooltip(string name, Transform parent)
    {
        GameObject go = Ui(name, parent);
        MoveablePanel body = Panel(name + " Body", go.transform, false);
        return Add<TooltipPanel>(go, ("myPanel", body), ("titleTmp", Text(name + " Title", body.transform, "")), ("descTmp", Text(name + " Text", body.transform, "")));
    }

    static BlessingButton Blessing(string name, Transform parent, bool bless)
    {
        GameObject go = Ui(name, parent);
        Add<Image>(go);
        Text(name + " Text", go.transform, bless ? "BLESS" : "UNBLESS");
        return Add<BlessingButton>(go, ("blessingState", bless), ("outlineGo", Ui(name + " Outline", go.transform, false)),
            ("selectedScale", Vector3.one), ("deselectedScale", Vector3.one), ("popScale", Vector3.one));
    }
}
