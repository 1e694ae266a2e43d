/*
 * Tests each spirit's combat in a level built by SpiritLevel's helpers, reading damage from each
 * spirit's damage tracker. Many tests stun the wave's two grunts and move them to chosen spots, so
 * hits depend only on where the grunts stand. They then poll in 0.02 s steps, with a bounded loop,
 * until the first hit appears. Extra spirits are unlocked through SpiritUnlocker before the level
 * loads, and they join the bar in unlock order.
 */
using static SpiritLevel;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each spirit's own mechanic (explosive splash and meteors, sniper pierce and aim, gatling ramp, curse, cyclone spins),
/// on-hit effects, global spirit modifiers, hellement creation and bonuses, abilities, and spirit state kept across a continued run.
/// </summary>
public class SpiritMechanicsTests
{


    /// <summary>
    /// Total damage the spirit on tile (x, y) has dealt so far. It only grows, so any change marks
    /// a new hit.
    /// </summary>
    static long Damage(int x, int y) => Spirit(x, y).upgradeHandler.damageTracker.totalDamage;

    /// <summary>Blesses the tile and places the spirit of that bar key on it.</summary>
    static void Place(Session s, int key, string hex) => s.Run("key PlaceBlessings", "click " + hex, "key SelectSpirit" + key, "click " + hex, "wait 0.5");

    [Fact]
    public void TheExplosiveAndTheSniperArePlacedFromTheBarAndAttackInTheirOwnWay()
    {
        using var s = Level();
        Place(s, 2, "Hex[0,0,0]");
        Place(s, 3, "Hex[1,-1,0]");
        Assert.Equal("Explosive", Spirit(0, 0).spiritName);
        Assert.Equal("Sniper", Spirit(1, -1).spiritName);
        // Both spirits are paid for out of the 200 starting souls.
        Assert.Equal(200 - Scenes.ExplosiveCost - Scenes.SniperCost, ResourceManager.I.souls.Count);

        s.Run("key StartWave", "wait 5");
        // Totals that are multiples of 4 and 12 show a fixed amount per hit: 4 per explosive
        // shell, 12 per sniper shot.
        Assert.True(Damage(0, 0) > 0 && Damage(0, 0) % 4 == 0, "explosive damage " + Damage(0, 0));
        Assert.True(Damage(1, -1) > 0 && Damage(1, -1) % 12 == 0, "sniper damage " + Damage(1, -1));
        // FindObjectsOfType(true) also returns inactive objects, so shells that have already
        // landed and been switched off still count.
        Assert.Contains(Object.FindObjectsOfType<ArtilleryMovement>(true), m => m.hasBeenActivated);   // shells were lobbed
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void ASnipersShotPiercesTwoGruntsInALine()
    {
        using var s = Level();
        Place(s, 3, "Hex[1,-1,0]");
        s.Run("key StartWave", "wait 1.2");
        List<Enemy> grunts = Enemies();
        // The line runs from the sniper toward tile (-1, 0), and the grunts are put 6 and 12 units
        // along it.
        Vector3 from = Spirit(1, -1).transform.position, line = (Tile(-1, 0).transform.position - from).normalized;
        for (int i = 0; i < grunts.Count; i++)
        {
            grunts[i].movement.crowdControl.AddStun(30f);
            grunts[i].movement.speed = 0f;   // held still, so the shot is not led
            grunts[i].transform.position = from + line * (6f + 6f * i);
        }
        // Polls for up to 150 × 0.02 = 3 s, until the sniper's first damage appears.
        for (int i = 0; i < 150 && Damage(1, -1) == 0; i++)
            s.Run("wait 0.02");
        s.Run("wait 0.5");
        // One shot passes through both grunts for 12 each, so each goes from 20 to 8.
        Assert.All(grunts, e => Assert.Equal(20 - 12, e.health.currentHealth));
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void AnExplosiveShellHitsOnlyTheEnemiesWithinItsRadius()
    {
        using var s = Level();
        Place(s, 2, "Hex[0,0,0]");
        s.Run("key StartWave", "wait 1.2");
        List<Enemy> grunts = Enemies();
        Assert.Equal(2, grunts.Count);
        Vector3 spot = Tile(1, -1).transform.position;
        foreach (Enemy e in grunts)
            e.movement.crowdControl.AddStun(30f);

        // One shell at a time (one every 2 s): it lands on its target and splashes radius 3 around it.
        int[] Shell()
        {
            // Shell records the tracker total and each grunt's health. It then waits, for up to 3
            // s, until the total changes, and returns how much health each grunt lost.
            long before = Damage(0, 0);
            int[] health = grunts.Select(e => e.health.currentHealth).ToArray();
            for (int i = 0; i < 150 && Damage(0, 0) == before; i++)
                s.Run("wait 0.02");
            return grunts.Select((e, i) => health[i] - e.health.currentHealth).ToArray();
        }
        grunts[0].transform.position = spot;
        // At 5 units the second grunt is outside the radius of 3, so only the target takes 4.
        grunts[1].transform.position = spot + new Vector3(5f, 0f, 0f);
        Assert.Equal(4, Shell().Sum());
        // At 2 units it is inside the radius, so both grunts take 4.
        grunts[1].transform.position = spot + new Vector3(2f, 0f, 0f);
        Assert.Equal(new[] { 4, 4 }, Shell());
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void InMeteorModeTheExplosiveShellsEveryTileOfTheRingAtItsRadiusOnly()
    {
        using var s = Level();
        ResourceManager.I.souls.SetTo(1000);
        Place(s, 2, "Hex[0,0,0]");
        // The purchases and the 2.5 s wait all happen before the wave, so the meteor targets are
        // set while no enemy exists.
        s.Run("click Hex[0,0,0]", "click Upgrade 3 Buy Button", "click Upgrade 3 Buy Button", "click Upgrade 1 Buy Button", "wait 2.5");   // +6, +6, meteors
        var meteors = Spirit(0, 0).upgradeHandler.GetComponent<MeteorAttackHandler>();
        Assert.True(meteors.isMeteorMode);
        Assert.Equal(2, meteors.targetRadius);
        // A hex ring of radius 2 holds 6 × 2 = 12 tiles. HexGrid.Distance reports 4 for each of
        // them from the centre.
        Assert.Equal(12, meteors.targetTiles.Count);
        Assert.All(meteors.targetTiles, t => Assert.Equal(4, HexGrid.inst.Distance(Tile(0, 0), t)));
        Assert.DoesNotContain(Object.FindObjectsOfType<ArtilleryMovement>(), m => m.projectileIsActive);   // no shells before the wave

        s.Run("key StartWave", "wait 1.2");
        List<Enemy> grunts = Enemies();
        grunts.ForEach(e => e.movement.crowdControl.AddStun(30f));
        // Tile (2,-1) is two steps from the centre, so it is on the ring; tile (1,-1) is one step
        // away, inside the ring.
        grunts[0].transform.position = Tile(2, -1).transform.position;   // on the ring
        grunts[1].transform.position = Tile(1, -1).transform.position;   // inside it
        int shells = 0;
        // Stops at the first frame with active shells, and all 12 are expected in the air
        // together.
        for (int i = 0; i < 120 && shells == 0; i++)
        {
            s.Run("wait 0.02");
            shells = Object.FindObjectsOfType<ArtilleryMovement>().Count(m => m.projectileIsActive);
        }
        Assert.Equal(12, shells);
        s.Run("wait 1");
        // The grunt on the ring loses 16, and the one inside the ring loses nothing.
        Assert.Equal(20 - 16, grunts[0].health.currentHealth);
        Assert.Equal(20, grunts[1].health.currentHealth);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void UpgradesAddOnHitEffectsThatExpire()
    {
        using var s = Level();
        ResourceManager.I.souls.SetTo(1000);
        // A blessing on (1,-1) is laid in advance for the sniper placed later.
        s.Run("key PlaceBlessings", "click Hex[1,-1,0]");
        Place(s, 2, "Hex[0,0,0]");
        // The upgrade is bought before the wave starts, so the first shell already carries its
        // stun.
        s.Run("click Hex[0,0,0]", "click Upgrade 2 Buy Button", "key StartWave");
        Enemy hit = null;
        for (int i = 0; i < 200 && hit == null; i++)
        {
            s.Run("wait 0.02");
            // The first grunt found below 20 health is the one the shell hit.
            hit = Enemies().FirstOrDefault(e => e.health.currentHealth < 20);
        }
        Assert.NotNull(hit);
        Assert.False(hit.movement.moving);   // stunned for 1 s by the shell
        Vector3 at = hit.transform.position;
        s.Run("wait 0.5");
        // Still in place at 0.5 s and moving again by 1.2 s, which brackets the stun's length.
        Assert.Equal(at, hit.transform.position);
        s.Run("wait 0.7");
        Assert.True(hit.movement.moving);
        Assert.NotEqual(at, hit.transform.position);

        // The sniper's curse lasts 3 s, then the tracker drops it (the enemies held still, so the sniper does not lead them; the explosive stopped).
        Spirit(0, 0).upgradeHandler.gameObject.SetActive(false);
        Enemies().ForEach(e => { e.movement.crowdControl.AddStun(30f); e.movement.speed = 0f; });
        s.Run("key SelectSpirit3", "click Hex[1,-1,0]", "wait 0.5", "click Hex[1,-1,0]", "click Upgrade 2 Buy Button");
        Enemy cursed = null;
        // Polls for up to 300 × 0.02 = 6 s for the first cursed grunt.
        for (int i = 0; i < 300 && cursed == null; i++)
        {
            s.Run("wait 0.02");
            cursed = Enemies().FirstOrDefault(e => e.effectTracker.IsEffectedBy<CursedEffect>());
        }
        Assert.NotNull(cursed);
        // The sniper is switched off too, so the curse cannot be renewed while its 3 s run out.
        Spirit(1, -1).upgradeHandler.gameObject.SetActive(false);
        s.Run("wait 3.1");
        Assert.False(cursed.effectTracker.IsEffectedBy<CursedEffect>());
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void AGlobalModifierBuffsEverySpiritOfItsTypeOnlyAndThoseBuiltLater()
    {
        using var s = Level();
        ResourceManager.I.souls.SetTo(1000);
        Place(s, 1, "Hex[0,0,0]");
        Place(s, 3, "Hex[1,-1,0]");
        Place(s, 2, "Hex[0,-1,1]");
        // The sniper's first upgrade raises the range of every Forest spirit.
        s.Run("click Hex[1,-1,0]", "click Upgrade 1 Buy Button", "wait 0.5");   // all Forest spirits: +1 range
        Assert.Equal(3, Spirit(0, 0).upgradeHandler.rangeGroup.finalValue);
        // The explosive at (0,-1) is not a Forest spirit, so it keeps range 2.
        Assert.Equal(2, Spirit(0, -1).upgradeHandler.rangeGroup.finalValue);
        Assert.Equal(3, Spirit(1, -1).upgradeHandler.rangeGroup.finalValue);

        // One more blessing is granted so a Forest spirit can be built after the purchase.
        TileBlesser.I.blessingsLeft = 1;
        Place(s, 1, "Hex[-1,0,1]");
        // Although built after the purchase, it still gets the +1 range.
        Assert.Equal(3, Spirit(-1, 0).upgradeHandler.rangeGroup.finalValue);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void AHellementTileGivesTheSpiritOnItThatElementsBonusTiers()
    {
        using var s = Level();
        Place(s, 1, "Hex[0,0,0]");
        Place(s, 1, "Hex[1,-1,0]");
        DamageGroup onFire = Spirit(0, 0).upgradeHandler.damageGroup, plain = Spirit(1, -1).upgradeHandler.damageGroup;
        // The mod is loaded from Resources and applied directly, opening hellement placement
        // without a breach.
        Resources.Load<CreateHellementsEventMod>("Create Fire Hellement Mod").ApplyPlayerMod();   // a breach reward
        // The spawn tile (-2,2) cannot take a hellement, and the bar stays hidden while placement
        // is open.
        s.Run("wait 0.5", "click Hex[-2,2,0]", "key SelectSpirit1", "wait 0.5");   // the spawn is refused; the spirit bar is away
        Assert.False(Tile(-2, 2).terrainData.isElemental);
        Assert.Null(GameObject.Find("Hellement Confirm Button"));
        // Clicking the Forest spirit's tile only offers a confirmation; the tile changes on
        // confirm.
        string screen = s.Run("click Hex[0,0,0]", "wait 0.5", "screen");
        Assert.Contains("Hellement Confirm Button Text: CONFIRM", screen);
        Assert.DoesNotContain("Forest Cost", screen);
        Assert.False(Tile(0, 0).terrainData.isElemental);
        s.Run("click Hellement Confirm Button", "wait 1");
        Assert.True(Tile(0, 0).terrainData.isElemental);
        Assert.IsType<BurningTileEffect>(Tile(0, 0).moveEffect);
        // Fire tier 1 adds 1 to the base damage of 5, but only for the spirit standing on the fire
        // tile.
        Assert.Equal(5 + 1, onFire.baseFinalValue);   // fire tier 1
        Assert.Equal(5, plain.baseFinalValue);

        TileTierHandler.I.UpgradeElement(ElementType.Fire);
        TileTierHandler.I.UpgradeElement(ElementType.Wind);
        s.Run("wait 0.5");
        // A second fire tier adds 2 more, for 8 in all. The wind upgrade changes nothing on a fire
        // tile.
        Assert.Equal(5 + 1 + 2, onFire.baseFinalValue);
        Assert.Equal(5, plain.baseFinalValue);
        Assert.True(Spirit(0, 0).upgradeHandler.tree.isOnFire);
        Assert.Contains("Forest Cost", s.Run("screen"));   // the bar is back
        // Hovering the spirit on the fire tile shows its fire bonus tiers.
        Assert.Contains("Hellement Bonus Title: SPIRITS.FOREST.FIRE", s.Run("hover Hex[1,-1,0]", "hover Hex[0,0,0]", "wait 0.5", "screen"));
        // Sold, the tile shows the fire's tiers on hover, up to its tier 2.
        string panel = s.Run("click Hex[0,0,0]", "click Sell Button", "wait 0.5", "hover Hex[1,-1,0]", "hover Hex[0,0,0]", "wait 0.5", "screen");
        Assert.Contains("Hellement Tier Title: HELLEMENT.FIRE.LABEL", panel);
        Assert.Contains("Hellement Stat 3 Value 2: 75%", panel);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void PlacedSpiritsUpgradesAimDamageAndTheScoreAreRestoredWhenTheRunIsContinued()
    {
        string data;
        int angle, score;
        using (var s = Level())
        {
            data = s.DataPath;
            ResourceManager.I.souls.SetTo(1000);
            Place(s, 2, "Hex[0,0,0]");
            Place(s, 3, "Hex[1,-1,0]");
            // The sniper is aimed at a neighbour tile: the angle snaps to 30 degrees and the angled targeting mode takes over.
            s.Run("click Hex[1,-1,0]", "key MoveSpiritAccessory", "hover Hex[2,-1,-1]", "wait 0.2", "click Hex[2,-1,-1]", "wait 0.5");
            // The sniper's aim is kept in an AngledTargetHandler on one of its children.
            AngledTargetHandler aim = Spirit(1, -1).GetComponentInChildren<AngledTargetHandler>();
            Vector3 to = Tile(2, -1).transform.position - Tile(1, -1).transform.position;
            angle = aim.angle;
            // The expected angle is atan2 of the direction in degrees, rounded to the nearest
            // multiple of 30. For example, 47° gives round(1.57) × 30 = 60.
            Assert.Equal(Mathf.RoundToInt(Mathf.Atan2(to.z, to.x) * Mathf.Rad2Deg / 30f) * 30, angle);
            Assert.NotEqual(0, angle);
            Assert.Equal(3, Spirit(1, -1).upgradeHandler.targetingHandler.modeIndex);
            s.Run("click Hex[0,0,0]", "click Upgrade 1 Buy Button", "key StartWave", "wait 10");   // the wave's end saves the run
            Assert.True(Damage(0, 0) > 0);
            // The score is kept so it can be compared after the reload.
            score = ScoreManager.I.score;
            Assert.True(score > 0);
            s.Run("key EnterEscMenu", "click Quit To Menu Button", "wait 3");
        }
        using var again = new Session(data);
        // Continue loads the Map1 run that the wave's end saved.
        string screen = again.Run("wait 1", "click Play Button", "wait 1", "click Chapter 1 Tab", "click Map1", "wait 1", "click Continue Button", "wait 3", "screen");
        Assert.Contains("Score Text: " + score, screen);
        BuildingTile explosive = Spirit(0, 0);
        Assert.Equal("Explosive", explosive.spiritName);
        Assert.True(explosive.upgradeHandler.tree.upgradeTiers[0].upgrades[0].purchased);
        Assert.Equal(5f, explosive.upgradeHandler.aoeGroup.unconditionalValue);   // base 3 + tier 1 radius 2
        Assert.True(Damage(0, 0) > 0);
        // The sniper's aim angle and targeting mode come back with it.
        Assert.Equal(angle, Spirit(1, -1).GetComponentInChildren<AngledTargetHandler>().angle);
        Assert.Equal(3, Spirit(1, -1).upgradeHandler.targetingHandler.modeIndex);
        Assert.Empty(again.Errors);
    }

    [Fact]
    public void UnlockedSpiritsJoinTheBarAndTheGatlingRampsHoldsAndCoolsDown()
    {
        using var s = new Session();
        s.Run("wait 1");
        Object.FindObjectOfType<SpiritUnlocker>().UnlockSpirit(Scenes.Spirits[3]);
        // Runs all but the first of LoadLevel's steps, after the unlock.
        s.Run(LoadLevel.Skip(1).ToArray());
        string bar = s.Run("screen");
        // Gatling is on the bar at a cost of 100, but Curse is not, because it was not unlocked in
        // this session.
        Assert.Contains("Gatling Cost: 100", bar);
        Assert.DoesNotContain("Curse Cost", bar);   // still locked
        Place(s, 4, "Hex[0,0,0]");
        var gatling = Spirit(0, 0).upgradeHandler.GetComponent<RampingAttackHandler>();
        // The gatling starts at 1 s between attacks.
        Assert.Equal(1f, gatling.secPerAtk, 3);

        s.Run("key StartWave");
        // Polls for up to 4 s for the ramp to reach its maximum.
        for (int i = 0; i < 200 && !gatling.isAtMax; i++)
            s.Run("wait 0.02");
        Assert.True(gatling.isAtMax);
        // At its maximum the gatling attacks every 0.2 s. Held there for 3.1 s, it drops off its
        // maximum and the interval becomes 2 s.
        Assert.Equal(0.2f, gatling.secPerAtk, 3);
        s.Run("wait 3.1");
        Assert.False(gatling.isAtMax);
        Assert.Equal(2f, gatling.secPerAtk, 3);   // cooling down
        // The total damage is a multiple of 2.
        Assert.True(Damage(0, 0) > 0 && Damage(0, 0) % 2 == 0);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void TheCurseSlowsItsTargetForItsDurationAndSkipsEnemiesItHasCursed()
    {
        using var s = new Session();
        s.Run("wait 1");
        // Spirits[4] is the Curse, which lands on bar key 4 here.
        Object.FindObjectOfType<SpiritUnlocker>().UnlockSpirit(Scenes.Spirits[4]);
        s.Run(LoadLevel.Skip(1).ToArray());
        Place(s, 4, "Hex[0,0,0]");
        Assert.Equal("Curse", Spirit(0, 0).spiritName);
        var cursedAt = new Dictionary<Enemy, float>();
        // Records the time of each enemy's latest curse, taken from the applier's event.
        Spirit(0, 0).upgradeHandler.GetComponent<CurseApplier>().onEnemyCursed += e => cursedAt[e] = Time.time;
        s.Run("key StartWave");
        for (int i = 0; i < 200 && cursedAt.Count == 0; i++)
            s.Run("wait 0.02");
        // Single throws if anything other than exactly one enemy was cursed when the loop stopped.
        Enemy cursed = cursedAt.Keys.Single();
        cursed.movement.crowdControl.AddStun(30f);   // held in range
        // A cursed enemy moves at 0.6 of its speed.
        Assert.Equal(0.6f, cursed.movement.speedMultiplier, 3);
        Assert.Contains(cursed, Spirit(0, 0).upgradeHandler.GetComponent<CurseTracker>().cursedEnemies);
        s.Run("wait 1.1");   // a bolt loosed before the curse landed may still hit
        int health = cursed.health.currentHealth;
        s.Run("wait 1.4");
        Assert.Equal(health, cursed.health.currentHealth);   // no new bolts at a cursed enemy

        // Waits until 3.06 s after the last recorded curse; the extra 0.06 s allows for the 0.02 s
        // step.
        while (Time.time < cursedAt[cursed] + 3.06f)
            s.Run("wait 0.02");
        Assert.Equal(1f, cursed.movement.speedMultiplier, 3);   // the slow ends 3 s after the last curse
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void AnUpgradeGivesTheGatlingAnAbilityCastFromItsButtonThenOnCooldown()
    {
        using var s = new Session();
        s.Run("wait 1");
        Object.FindObjectOfType<SpiritUnlocker>().UnlockSpirit(Scenes.Spirits[3]);
        s.Run(LoadLevel.Skip(1).ToArray());
        ResourceManager.I.souls.SetTo(1000);
        Place(s, 4, "Hex[0,0,0]");
        var caster = Spirit(0, 0).upgradeHandler.GetComponent<AbilityCaster>();
        s.Run("click Ability Button(Clone)");
        // Before the upgrade the caster has no ability, so clicking its button does nothing.
        Assert.Null(caster.ability);
        s.Run("click Hex[0,0,0]", "click Upgrade 1 Buy Button", "wait 0.5");
        Assert.Equal("Bullet Storm", caster.ability.abilityName);
        // The first ability button is bound to this caster.
        Assert.Same(caster, AbilityManager.I.buttons[0].myCaster);

        int shots = 0;
        // Counts every special attack the ability fires.
        Spirit(0, 0).upgradeHandler.GetComponent<AttackHandler>().onSpecialAttack += e => shots++;
        s.Run("click Ability Button(Clone)", "wait 0.5");
        Assert.Equal(0, shots);   // not before the wave
        s.Run("key StartWave", "wait 1.5", "click Ability Button(Clone)", "wait 1");
        Assert.Equal(2 * 3, shots);   // three volleys at both grunts in range
        Assert.False(caster.abilityIsReady);
        s.Run("click Ability Button(Clone)", "wait 1");
        // A click during the cooldown adds no shots.
        Assert.Equal(6, shots);
        s.Run("wait 4");
        Assert.True(caster.abilityIsReady);   // 5 s cooldown
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void TheCycloneSpinsThreeTimesAtEveryEnemyInRangeAndTheLastSpinIsEmpowered()
    {
        using var s = new Session();
        s.Run("wait 1");
        Object.FindObjectOfType<SpiritUnlocker>().UnlockSpirit(Scenes.Spirits[7]);
        s.Run(LoadLevel.Skip(1).ToArray());
        // The tile is blessed and the wave started before the spirit is placed, so the grunts can
        // be stunned and moved beside the tile first.
        s.Run("key PlaceBlessings", "click Hex[0,0,0]", "key StartWave", "wait 1.2");
        List<Enemy> grunts = Enemies();
        for (int i = 0; i < grunts.Count; i++)
        {
            grunts[i].movement.crowdControl.AddStun(30f);
            // For i = 0 the grunt goes to (1,-1), and for i = 1 it goes to (0,-1).
            grunts[i].transform.position = Tile(1 - i, -1).transform.position;   // two tiles next to the cyclone
        }
        s.Run("key SelectSpirit4", "click Hex[0,0,0]");   // the fourth unlocked tab
        Assert.Equal("Cyclone", Spirit(0, 0).spiritName);
        var hits = new List<int>();
        // Records each damage amount the cyclone deals, in order.
        Spirit(0, 0).upgradeHandler.GetComponent<OnHitHandler>().onDamageDealt += d => hits.Add(d);
        for (int i = 0; i < 200 && hits.Count == 0; i++)
            s.Run("wait 0.02");
        s.Run("wait 0.7");
        // Three spins at two grunts make six hits of 3, with the third spin doubled to 6. That is
        // 12 per grunt, leaving 20 − 12 = 8.
        Assert.Equal(new[] { 3, 3, 3, 3, 6, 6 }, hits);
        Assert.True(grunts.All(e => e.health.currentHealth == 20 - 12));
        Assert.Empty(s.Errors);
    }
}
