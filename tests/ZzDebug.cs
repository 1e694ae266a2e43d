using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ZzDebug
{
    readonly ITestOutputHelper log;
    public ZzDebug(ITestOutputHelper log) => this.log = log;
    [Fact]
    public void D()
    {
        using var s = new Session();
        s.Run("wait 1", "click Play Button", "wait 1", "click Chapter 1 Tab", "click Map1", "wait 1", "click Imp Button", "wait 1", "click Confirm Button", "wait 3");
        ResourceManager.I.souls.SetTo(1000);
        s.Run("key PlaceBlessings", "click Hex[0,0,0]", "key SelectSpirit2", "click Hex[0,0,0]", "wait 0.5", "click Hex[0,0,0]", "click Upgrade 2 Buy Button", "key StartWave", "wait 2");
        HexGrid.inst.TileAt(0, 0, 0).buildingTile.upgradeHandler.gameObject.SetActive(false);
        foreach (var e in Object.FindObjectsOfType<Enemy>()) e.movement.crowdControl.AddStun(30f);
        log.WriteLine(s.Run("key PlaceBlessings", "click Hex[1,-1,0]", "key SelectSpirit3", "click Hex[1,-1,0]", "wait 0.5", "click Hex[1,-1,0]", "click Upgrade 2 Buy Button", "wait 0.1"));
        var b = HexGrid.inst.TileAt(1, -1, 0).buildingTile;
        log.WriteLine(b + " " + TileBlesser.I.blessingsLeft + " " + string.Join(",", b.upgradeHandler.onHitGroup.modifiers.Select(m => m.name)));
        for (int i = 0; i < 10; i++) { s.Run("wait 0.5"); log.WriteLine(b.upgradeHandler.damageTracker.totalDamage + " " + string.Join(",", Object.FindObjectsOfType<Enemy>().Select(e => e.transform.position + " " + e.health.currentHealth + ":" + string.Join("/", e.effectTracker.activeEffects.Select(x => x.GetType().Name))))); }
        foreach (var e in s.Errors) log.WriteLine(e);
    }
}
