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
    public static GameObject Forest;
    public static UpgradeTree ForestTree;
    public const int ForestCost = 50;
    static PooledObject blessFx, divineFx, highlightFx;
    static VFX poofFx;

    /// <summary>The Forest spirit: a projectile spirit with range 2, 5 damage, 1 attack a second, and a three-tier upgrade tree.</summary>
    static void CreateSpiritAssets()
    {
        blessFx = Pooled<PooledObject>("Blessed Ground Fx");
        divineFx = Pooled<PooledObject>("Divine Blessed Ground Fx");
        highlightFx = Pooled<PooledObject>("Range Highlight");
        poofFx = Prefab("Poof Vfx", go => { Add<ParticleSystem>(go); Add<VFX>(go, ("initialPoolSize", 2)); }).GetComponent<VFX>();

        Modifier Damage(string n, int d) => Asset<DamageModifier>(n, ("damage", d));
        ForestTree = Asset<UpgradeTree>("Forest Upgrade Tree", ("initialModifiers", new Modifier[]
        {
            Asset<RangeModifier>("Forest Base Range", ("range", 2)), Damage("Forest Base Damage", 5),
            Asset<AttackSpeedModifier>("Forest Base Speed", ("speedType", AttackSpeedType.Flat), ("attacksPerSecond", 1f)),
            Asset<TargetCountModifier>("Forest Base Targets", ("count", 1)),
        }));
        // Three tiers of three upgrades; each upgrade of the last tier leads to a tier-4 branch.
        UpgradeTier Tier(string n, int cost, Func<int, UpgradeTier> next) => Asset<UpgradeTier>(n, ("upgrades", Enumerable.Range(0, 3).Select(i => new Upgrade
        {
            label = n + " " + (i + 1), desc = n + " " + (i + 1) + " adds " + (i + 1) * 2 + " damage", descLong = "", cost = cost + i * 10, nextTier = next?.Invoke(i),
            modifiers = new List<Modifier> { Damage(n + " " + (i + 1) + " Damage", (i + 1) * 2) },
        })));
        Set(ForestTree, "upgradeTiers", new[]
        {
            Tier("Forest Tier 1", 50, null), Tier("Forest Tier 2", 100, null),
            Tier("Forest Tier 3", 150, b => Asset<UpgradeTier>("Forest Tier 4 " + b, ("upgrades", new[] { new Upgrade { label = "Forest Tier 4 " + b, desc = "", descLong = "", cost = 300 } }))),
        });

        var projectile = Prefab("Forest Projectile", go =>
        {
            var col = Add<SphereCollider>(go);
            col.isTrigger = true;
            col.radius = 0.2f;
            Add<Rigidbody>(go).isKinematic = true;
            Add<ProjectileMovement>(go);
            Add<ProjectileCollision>(go);
            Add<ProjectileDisabler>(go, ("disableDelay", 0.1f));
            Add<Projectile>(go, ("initialPoolSize", 4));
        }).GetComponent<Projectile>();
        var clip = new AnimationClip { name = "Attack 0", length = 0.3f };
        clip.AddEvent(new AnimationEvent { functionName = "ReleaseProjectile", time = 0.1f });

        Forest = Prefab("Forest", go =>
        {
            GameObject h = Obj("Upgrade Handler", go.transform);
            var handler = Add<UpgradeHandler>(h, ("tree", ForestTree), ("resourceType", Souls));
            var range = Add<RangeGroup>(h, ("finalValue", 2));
            var counts = Add<TargetCountGroup>(h);
            var targeting = Add<TargetingHandler>(h, ("countGroup", counts), ("modes", new[] { Asset<FirstTargeting>("First Targeting") }));
            var speed = Add<AttackSpeedGroup>(h);
            var audio = Add<TowerAudio>(h, ("attackGroupName", "Forest Attack"), ("selectGroupName", "Forest Select"));
            var damage = Add<DamageGroup>(h);
            var onHit = Add<OnHitHandler>(h, ("shockStats", Asset<ShockStats>("Forest Shock Stats")));
            var rangeHandler = Add<RangeHandler>(h, ("rangeGroup", range));
            GameObject model = Obj("Model", go.transform);
            Transform start = Obj("Projectile Start", model.transform).transform;
            start.localPosition = new Vector3(0f, 1f, 0f);
            var projectiles = Add<ProjectileHandler>(h, ("projStarts", new[] { start }), ("projectilePf", projectile), ("projSpeed", 10f), ("bounceCount", 1), ("firstHitMulti", 1f),
                ("onHitHandler", onHit), ("aoeGroup", Add<AoEGroup>(h)), ("afterEffectGroup", Add<AfterEffectGroup>(h)), ("rangeHandler", rangeHandler), ("vfxHandler", Add<TowerVfxHandler>(h)));
            var attack = Add<AttackHandler>(h, ("rangeHandler", rangeHandler), ("attackSpeedGroup", speed), ("towerAudio", audio));
            Set(attack, "targetingHandler", targeting);
            Set(attack, "projectileHandler", projectiles);
            Add<Animator>(model).runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { clip } };
            Set(attack, "attackAnimator", Add<AttackAnimator>(model, ("atkHandler", attack), ("towerAudio", audio), ("atkAnimations", new[] { clip })));
            Add<OnHitGroup>(h);
            Add<ArmorPenGroup>(h);
            var tracker = Add<TowerDamageTracker>(h, ("myOnHitHandlers", new[] { onHit }));
            Set(handler, "rangeGroup", range);
            Set(handler, "damageGroup", damage);
            Set(handler, "attackSpeedGroup", speed);
            Set(handler, "targetingHandler", targeting);
            Set(handler, "projectileHandler", projectiles);
            Set(handler, "aoeGroup", h.GetComponent<AoEGroup>());
            Set(handler, "afterEffectGroup", h.GetComponent<AfterEffectGroup>());
            Set(handler, "onHitGroup", h.GetComponent<OnHitGroup>());
            Set(handler, "armorPenGroup", h.GetComponent<ArmorPenGroup>());
            Set(handler, "towerAudio", audio);
            Set(handler, "damageTracker", tracker);
            SpiritInfo(go, handler, model);
            Add<TowerStatusSaver>(go, ("upgradeHandler", handler), ("targetingHandler", targeting), ("damageTracker", tracker));
            Add<SpiritStatHandler>(go, ("myUpgradeHandler", handler));
            Set(go.GetComponent<BuildingTile>(), "myStatHandler", go.GetComponent<SpiritStatHandler>());
        });
        Resources.Register("Forest", Forest);
    }

    /// <summary>The BuildingTile that names a spirit and its price; the tower prefab and its shop button both carry one.</summary>
    static BuildingTile SpiritInfo(GameObject go, UpgradeHandler handler, GameObject model = null)
        => Add<BuildingTile>(go, ("spiritName", "Forest"), ("spiritTitle", "SPIRITS.FOREST.TITLE"), ("spiritID", 1), ("myTowerType", TowerType.Forest),
            ("description", "SPIRITS.FOREST.DESC"), ("soulCost", ForestCost), ("upgradeHandler", handler), ("modelObj", model));

    static T Pooled<T>(string name) where T : PooledMonoBehaviour
        => Prefab(name, go => Add<T>(go, ("initialPoolSize", 3))).GetComponent<T>();

    /// <summary>
    /// The Game Scene's building parts: the click detector, tile painting, blessing and spirit buttons,
    /// the previews and tooltips, and the upgrade panel's rows, wired into the level's managers.
    /// </summary>
    static void BuildSpirits(Transform hud)
    {
        Set(ForestTree, "mySpiritProgData", Spirits[0]);
        Add<ClickDetector>(Obj("Click Detector"));
        Add<ProjectileMovementManager>(Obj("Projectile Movement Manager"));
        Add<GlobalSpiritModifierManager>(Obj("Global Spirit Modifier Manager"));
        Add<HellementCreationHandler>(Obj("Hellement Creation Handler"));
        Add<TileHighlighter>(Obj("Tile Highlighter"), ("highlightPf", highlightFx));
        Add<RangeHighlighter>(Obj("Range Highlighter"));

        var selector = Add<TilePaintSelector>(Obj("Tile Paint Selector"), ("plains", TileData));
        GameObject ghosts = Obj("Spirit Ghosts");
        var ghost = Add<GhostFollowerHandler>(ghosts, ("followers", new[] { Follower("Forest Ghost", ghosts.transform) }));
        Add<TilePainter>(Obj("Tile Painter"), ("selector", selector), ("ghostHandler", ghost), ("poofVfx", poofFx));

        var panels = UnityEngine.Object.FindObjectOfType<CanvasPanelManager>(true);
        Set(panels, "botCenPanel", Tooltip("Bottom Tooltip", hud));
        Set(panels, "botCenAbvUpgPanel", Tooltip("Upgrade Tooltip", hud));
        Set(panels, "cornerPanel", Tooltip("Corner Tooltip", hud));
        Set(panels, "hellementBonusPanel", Add<HellementBonusPanel>(Ui("Hellement Bonus Panel", hud),
            ("hoverPanel", Add<HoverPanel>(Ui("Hellement Bonus Hover", hud, false)))));
        Set(panels, "hellementTierPanel", Add<HellementTierPanel>(Ui("Hellement Tier Panel", hud, false)));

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

        // The spirit bar: one tab for each spirit with a prefab, each holding a BuildingTile that names its price.
        Transform bar = keys.towerButtonTransform;
        var tabs = Add<TabGroup>(bar.gameObject);
        GameObject button = Ui("Forest Button", bar);
        Add<Image>(button);
        var tab = Add<TabButton>(button, ("tabGroup", tabs));
        var shop = Add<TowerButton>(button, ("buildingPrefab", Forest), ("costTmp", Text("Forest Cost", button.transform, "")),
            ("rt", button.transform), ("outlineGo", Ui("Forest Button Outline", button.transform, false)), ("selectedScale", Vector3.one), ("deselectedScale", Vector3.one));
        SpiritInfo(Obj("Forest Button Spirit", button.transform), Forest.GetComponentInChildren<UpgradeHandler>(true));
        tab.onTabSelected.AddListener(shop.HandleSelection);
        Set(tabs, "tabButtons", new[] { tab });

        BuildUpgradeRows(keys);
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
        Set(panel, "statPanel", Add<SpiritStatPanel>(Ui("Spirit Stats", body), ("updateRate", 0.5f)));
        Set(keys, "beamMover", Mover<BeamMover>(panel, "beamMover", body));
        Set(keys, "trapMover", Mover<TrapMover>(panel, "trapMover", body));
        Set(keys, "cloneMover", Mover<CloneMover>(panel, "cloneMover", body));
        Set(keys, "sniperTargetingButton", Mover<SniperTargetingButton>(panel, "sniperTargetingButton", body));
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
