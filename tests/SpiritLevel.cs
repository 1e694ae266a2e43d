using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>The steps the spirit tests share: a level on Map1, as the menu loads it, and look-ups on its grid.</summary>
static class SpiritLevel
{
    public static readonly string[] LoadLevel = { "wait 1", "click Play Button", "wait 1", "click Chapter 1 Tab", "click Map1", "wait 1", "click Imp Button", "wait 1", "click Confirm Button", "wait 3" };

    public static Session Level()
    {
        var s = new Session();
        s.Run(LoadLevel);
        return s;
    }

    /// <summary>A level with 1000 souls and the spirit of that progress index unlocked (then the fourth tab of the bar).</summary>
    public static Session Level(int spirit)
    {
        var s = new Session();
        s.Run("wait 1");
        Object.FindObjectOfType<SpiritUnlocker>().UnlockSpirit(Scenes.Spirits[spirit]);
        s.Run(LoadLevel.Skip(1).ToArray());
        ResourceManager.I.souls.SetTo(1000);
        return s;
    }

    public static HexTile Tile(int x, int y) => HexGrid.inst.TileAt(x, y, -x - y);
    public static BuildingTile Spirit(int x, int y) => Tile(x, y).buildingTile;
    public static List<Enemy> Enemies() => Object.FindObjectsOfType<Enemy>().Where(e => e.movement.spawned && !e.health.isDead).ToList();
}
