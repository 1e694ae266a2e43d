using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The starting spirits' own mechanics, on-hit effects, global spirit modifiers, hellement bonuses and saved spirit state.</summary>
public class SpiritMechanicsTests
{
    static readonly string[] LoadLevel = { "wait 1", "click Play Button", "wait 1", "click Chapter 1 Tab", "click Map1", "wait 1", "click Imp Button", "wait 1", "click Confirm Button", "wait 3" };

    static Session Level()
    {
        var s = new Session();
        s.Run(LoadLevel);
        return s;
    }

    static HexTile Tile(int x, int y) => HexGrid.inst.TileAt(x, y, -x - y);
    static BuildingTile Spirit(int x, int y) => Tile(x, y).buildingTile;
    static long Damage(int x, int y) => Spirit(x, y).upgradeHandler.damageTracker.totalDamage;
    static List<Enemy> Enemies() => Object.FindObjectsOfType<Enemy>().Where(e => e.movement.spawned && !e.health.isDead).ToList();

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
        Assert.Equal(200 - Scenes.ExplosiveCost - Scenes.SniperCost, ResourceManager.I.souls.Count);

        s.Run("key StartWave", "wait 5");
        Assert.True(Damage(0, 0) > 0 && Damage(0, 0) % 4 == 0, "explosive damage " + Damage(0, 0));
        Assert.True(Damage(1, -1) > 0 && Damage(1, -1) % 12 == 0, "sniper damage " + Damage(1, -1));
        Assert.NotEmpty(Object.FindObjectsOfType<ArtilleryMovement>(true).Where(m => m.hasBeenActivated));   // shells were lobbed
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
            long before = Damage(0, 0);
            int[] health = grunts.Select(e => e.health.currentHealth).ToArray();
            for (int i = 0; i < 150 && Damage(0, 0) == before; i++)
                s.Run("wait 0.02");
            return grunts.Select((e, i) => health[i] - e.health.currentHealth).ToArray();
        }
        grunts[0].transform.position = spot;
        grunts[1].transform.position = spot + new Vector3(5f, 0f, 0f);
        Assert.Equal(4, Shell().Sum());
        grunts[1].transform.position = spot + new Vector3(2f, 0f, 0f);
        Assert.Equal(new[] { 4, 4 }, Shell());
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void UpgradesAddOnHitEffectsThatExpire()
    {
        using var s = Level();
        ResourceManager.I.souls.SetTo(1000);
        Place(s, 2, "Hex[0,0,0]");
        s.Run("click Hex[0,0,0]", "click Upgrade 2 Buy Button", "key StartWave");
        Enemy hit = null;
        for (int i = 0; i < 200 && hit == null; i++)
        {
            s.Run("wait 0.02");
            hit = Enemies().FirstOrDefault(e => e.health.currentHealth < 20);
        }
        Assert.NotNull(hit);
        Assert.False(hit.movement.moving);   // stunned for 1 s by the shell
        Vector3 at = hit.transform.position;
        s.Run("wait 0.5");
        Assert.Equal(at, hit.transform.position);
        s.Run("wait 0.7");
        Assert.True(hit.movement.moving);
        Assert.NotEqual(at, hit.transform.position);

        // The sniper's curse lasts 3 s, then the tracker drops it (the enemies held still, the explosive stopped).
        Spirit(0, 0).upgradeHandler.gameObject.SetActive(false);
        Enemies().ForEach(e => e.movement.crowdControl.AddStun(30f));
        Place(s, 3, "Hex[1,-1,0]");
        s.Run("click Hex[1,-1,0]", "click Upgrade 2 Buy Button");
        Enemy cursed = null;
        for (int i = 0; i < 300 && cursed == null; i++)
        {
            s.Run("wait 0.02");
            cursed = Enemies().FirstOrDefault(e => e.effectTracker.IsEffectedBy<CursedEffect>());
        }
        Assert.NotNull(cursed);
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
        s.Run("click Hex[1,-1,0]", "click Upgrade 1 Buy Button", "wait 0.5");   // all Forest spirits: +1 range
        Assert.Equal(3, Spirit(0, 0).upgradeHandler.rangeGroup.finalValue);
        Assert.Equal(2, Spirit(0, -1).upgradeHandler.rangeGroup.finalValue);
        Assert.Equal(3, Spirit(1, -1).upgradeHandler.rangeGroup.finalValue);

        TileBlesser.I.blessingsLeft = 1;
        Place(s, 1, "Hex[-1,0,1]");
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
        HellementCreator.CreateHellement(Tile(0, 0), ElementType.Fire);
        s.Run("wait 0.5");
        Assert.True(Tile(0, 0).terrainData.isElemental);
        Assert.IsType<BurningTileEffect>(Tile(0, 0).moveEffect);
        Assert.Equal(5 + 1, onFire.baseFinalValue);   // fire tier 1
        Assert.Equal(5, plain.baseFinalValue);

        TileTierHandler.I.UpgradeElement(ElementType.Fire);
        TileTierHandler.I.UpgradeElement(ElementType.Wind);
        s.Run("wait 0.5");
        Assert.Equal(5 + 1 + 2, onFire.baseFinalValue);
        Assert.Equal(5, plain.baseFinalValue);
        Assert.True(Spirit(0, 0).upgradeHandler.tree.isOnFire);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void APlacedSpiritsUpgradesAndDamageAreRestoredWhenTheRunIsContinued()
    {
        string data;
        using (var s = Level())
        {
            data = s.DataPath;
            Place(s, 2, "Hex[0,0,0]");
            s.Run("click Hex[0,0,0]", "click Upgrade 1 Buy Button", "key StartWave", "wait 10");   // the wave's end saves the run
            Assert.True(Damage(0, 0) > 0);
            s.Run("key EnterEscMenu", "click Quit To Menu Button", "wait 3");
        }
        using var again = new Session(data);
        again.Run("wait 1", "click Play Button", "wait 1", "click Chapter 1 Tab", "click Map1", "wait 1", "click Continue Button", "wait 3");
        BuildingTile spirit = Spirit(0, 0);
        Assert.Equal("Explosive", spirit.spiritName);
        Assert.True(spirit.upgradeHandler.tree.upgradeTiers[0].upgrades[0].purchased);
        Assert.Equal(5f, spirit.upgradeHandler.aoeGroup.unconditionalValue);   // base 3 + tier 1 radius 2
        Assert.True(Damage(0, 0) > 0);
        Assert.Empty(again.Errors);
    }
}
