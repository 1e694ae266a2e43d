using static SpiritLevel;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The spirits' abilities, each given by an upgrade and cast from its ability button in a wave, and the volcanic geysers
/// an explosive upgrade raises beside the path.
/// </summary>
public class SpiritAbilityTests
{
    const string Cast = "click Ability Button(Clone)";


    static UpgradeHandler Handler(int x, int y) => Tile(x, y).buildingTile.upgradeHandler;
    static AbilityCaster Caster(int x, int y) => Handler(x, y).GetComponent<AbilityCaster>();

    /// <summary>Blesses the tile, places the spirit of that bar key on it and buys the given upgrade rows in turn.</summary>
    static void Place(Session s, int key, string hex, params int[] rows)
    {
        s.Run("key PlaceBlessings", "click " + hex, "key SelectSpirit" + key, "click " + hex, "wait 0.5", "click " + hex);
        s.Run(rows.Select(r => "click Upgrade " + r + " Buy Button").Append("wait 0.5").ToArray());
    }

    /// <summary>Starts the wave and holds its two grunts, given 1000 health, on the given tiles.</summary>
    static List<Enemy> Hold(Session s, params HexTile[] tiles)
    {
        s.Run("key StartWave", "wait 1.2");
        List<Enemy> grunts = Object.FindObjectsOfType<Enemy>().Where(e => e.movement.spawned && !e.health.isDead).ToList();
        for (int i = 0; i < grunts.Count; i++)
        {
            grunts[i].movement.crowdControl.AddStun(30f);
            grunts[i].transform.position = tiles[i % tiles.Length].transform.position;
        }
        s.Run("wait 0.5");   // shots already on their way land first
        grunts.ForEach(e => e.health.currentHealth = e.health.maxHealth = 1000);
        return grunts;
    }

    static int Lost(Enemy e) => 1000 - e.health.currentHealth;

    [Fact]
    public void SiphonSpeedsTheForestUpAndGrowsItsDamageWithEachKillInRangeForItsDuration()
    {
        using var s = Level(0);
        Place(s, 1, "Hex[0,-1,1]", 3);
        var siphon = (Siphoner)Caster(0, -1).ability;
        Assert.Equal("Siphon", siphon.abilityName);
        float speed = Handler(0, -1).attackSpeedGroup.secondsPerAttack;
        List<Enemy> grunts = Hold(s, Tile(1, -1));
        s.Run(Cast, "wait 0.1");
        Assert.Equal(1, siphon.damageMod.damage);
        Assert.True(Handler(0, -1).attackSpeedGroup.secondsPerAttack < speed);
        grunts[0].health.DamageBy(5000, 0);   // a kill in range
        s.Run("wait 0.1");
        Assert.Equal(2, siphon.damageMod.damage);
        s.Run("wait 5");
        Assert.Equal(0, siphon.damageMod.damage);
        Assert.Equal(speed, Handler(0, -1).attackSpeedGroup.secondsPerAttack);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void GravityBombPullsTheEnemiesNearItsTargetOntoOneTileThenHitsThem()
    {
        using var s = Level(0);
        Place(s, 2, "Hex[0,-1,1]", 3, 1);
        Assert.Equal("Gravity Bomb", Caster(0, -1).ability.abilityName);
        List<Enemy> grunts = Hold(s, Tile(1, -1), Tile(1, 0));
        s.Run(Cast, "wait 1.5");
        Assert.True(grunts.All(e => Lost(e) >= 10));
        Assert.True(Vector3.Distance(grunts[0].transform.position, grunts[1].transform.position) < 1f);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void ShrapnelIsRefusedOutsideAWaveThenHitsTheEnemiesNearTheFirstAndIsRefusedOnCooldown()
    {
        using var s = Level(0);
        Place(s, 3, "Hex[0,-1,1]", 3);
        AbilityCaster caster = Caster(0, -1);
        s.Run(Cast, "wait 0.1");   // before the wave
        Assert.True(caster.abilityIsReady);
        List<Enemy> grunts = Hold(s, Tile(-2, 2), Tile(2, -2));
        Handler(0, -1).GetComponent<AttackHandler>().enabled = false;
        s.Run(Cast, "wait 0.6");
        Assert.False(caster.abilityIsReady);
        Assert.Equal(10, grunts.Sum(Lost) - (int)Handler(0, -1).damageTracker.damageThisWave);
        s.Run(Cast, "wait 0.6");   // on cooldown
        Assert.Equal(10, grunts.Sum(Lost) - (int)Handler(0, -1).damageTracker.damageThisWave);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void OverdriveHoldsTheGatlingAtTopSpeedWithMoreRangeAndTargetsForItsDuration()
    {
        using var s = Level(3);
        Place(s, 4, "Hex[0,-1,1]", 2);
        UpgradeHandler h = Handler(0, -1);
        Assert.Equal("Overdrive", Caster(0, -1).ability.abilityName);
        Hold(s, Tile(1, -1));
        s.Run(Cast, "wait 0.1");
        Assert.Equal((3, 3), (h.rangeGroup.finalValue, h.GetComponent<TargetCountGroup>().finalValue));
        s.Run("wait 3.5");
        Assert.Equal((2, 1), (h.rangeGroup.finalValue, h.GetComponent<TargetCountGroup>().finalValue));
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void TheVoodooDollHurtsAndCursesEveryEnemyOfOneKind()
    {
        using var s = Level(4);
        Place(s, 4, "Hex[0,-1,1]", 1);
        List<Enemy> grunts = Hold(s, Tile(-2, 2));   // out of the curse spirit's range
        s.Run(Cast, "wait 1.4");
        Assert.All(grunts, e => Assert.Equal(20, Lost(e)));   // 5 + 10% of 1000, at most 20
        Assert.All(grunts, e => Assert.Contains(e, Handler(0, -1).GetComponent<CurseTracker>().cursedEnemies));
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void DeathCloudRisesOverTheMushroomTrapWhereTheMushroomHurtsMoreAndDyingElitesGrowSpores()
    {
        using var s = Level(6);
        Place(s, 4, "Hex[0,-1,1]");
        s.Run("click Hex[-1,-1,2]", "wait 0.5", "click Hex[0,-1,1]", "click Upgrade 1 Buy Button", "wait 0.5");
        List<Enemy> grunts = Hold(s, Tile(-1, -1), Tile(2, -2));
        s.Run(Cast, "wait 0.1");
        Assert.Equal(Tile(-1, -1).transform.position, Object.FindObjectOfType<DeathCloud>().transform.position);
        // The grunt on the trap is inside the cloud, the other is not: the Mushroom's arrows and trap deal it 20% more.
        var h = (MushroomUpgradeHandler)Handler(0, -1);
        Assert.All(new[] { h.damageGroup, h.trapDamageGroup }, g => Assert.Equal(new[] { 1.2f, 1f }, grunts.Select(g.GetMultiplier)));
        // An elite that dies in the cloud grows a spore on the trap.
        SporeGenerator spores = h.trapHandler.traps[0].sporeGenerator;
        int count = spores.sporeCount;
        grunts[0].stats = EliteScaler.I.ScaleEliteStats(grunts[0].stats);
        grunts[0].health.DamageBy(5000, 0);
        Assert.Equal(count + 1, spores.sporeCount);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void BladeDancerSpinsEmpoweredWithMoreRangeAndDoubleDamageThenTheCycloneSpinsAsBefore()
    {
        using var s = Level(7);
        Place(s, 4, "Hex[0,-1,1]", 1);
        UpgradeHandler h = Handler(0, -1);
        Hold(s, Tile(1, -1));
        s.Run(Cast, "wait 0.1");
        Assert.Equal(2, h.rangeGroup.finalValue);
        Assert.Equal(2f, h.damageGroup.GetUnconditionalMultiplier());   // double damage
        s.Run("wait 4");   // 1.5 s of spins, then one attack period (2 s)
        Assert.Equal(1, h.rangeGroup.finalValue);
        Assert.Empty(h.damageGroup.multiModifiers);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void DivineJudgementHitsAndStunsEnemiesAcrossTheMap()
    {
        using var s = Level(5);
        Place(s, 4, "Hex[2,0,-2]");
        s.Run("click Hex[-1,0,1]", "wait 0.5", "click Hex[2,0,-2]", "click Upgrade 2 Buy Button", "wait 0.5");
        Assert.Equal("Divine Judgement", Caster(2, 0).ability.abilityName);
        List<Enemy> grunts = Hold(s, Tile(2, -2));
        foreach (Enemy e in grunts)
            e.movement.crowdControl.stunTime = 0f;   // held still, but no longer stunned
        s.Run(Cast, "wait 1.5");
        // Each hammer that reaches a grunt (its centre within 6, jittered by 0.2, of the grunt's collider) hits it once.
        var hammers = ((DivineJudgement)Caster(2, 0).ability).hammerPositions;
        int Reaching(Enemy e, float r) => hammers.Count(p => Vector3.Distance(p, new Vector3(e.transform.position.x, 0f, e.transform.position.z)) <= r);
        Assert.All(grunts, e => Assert.InRange(Lost(e), 3 * Reaching(e, 5.5f), 3 * Reaching(e, 7f)));
        Assert.All(grunts, e => Assert.True(e.movement.crowdControl.stunTime > 0f));
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void GeysersRiseOnlyOnBlessedEmptyTilesBesideTheExplosiveThatLieNextToAPath()
    {
        using var s = Level(0);
        s.Run("key PlaceBlessings", "click Hex[0,-2,2]");
        Place(s, 2, "Hex[0,-1,1]", 3, 2);   // beside: [0,-2,2] blessed but away from the path, [1,-1,0] by the path but unblessed
        s.Run("wait 0.5");
        Assert.Empty(Object.FindObjectsOfType<VolcanicGeyser>());
        s.Run("key PlaceBlessings", "click Hex[1,-1,0]", "wait 0.5");
        Assert.Same(Tile(1, -1), Object.FindObjectsOfType<VolcanicGeyser>().Single().myTile);
        s.Run("key StartWave", "wait 2");
        Assert.Contains(Object.FindObjectsOfType<ArtilleryMovement>(true), m => m.name.StartsWith("Geyser Rock") && m.hasBeenActivated);
        Assert.Empty(s.Errors);
    }
}
