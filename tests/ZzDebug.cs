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
        s.Run("key PlaceBlessings", "click Hex[0,0,0]", "key SelectSpirit2", "click Hex[0,0,0]", "wait 0.5", "click Hex[0,0,0]", "click Upgrade 3 Buy Button", "click Upgrade 3 Buy Button", "click Upgrade 1 Buy Button", "wait 0.5");
        var b = HexGrid.inst.TileAt(0, 0, 0).buildingTile;
        var m = b.upgradeHandler.GetComponent<MeteorAttackHandler>();
        log.WriteLine(m.isMeteorMode + " " + m.targetRadius + " " + m.targetTiles.Count);
        int shells = 0;
        s.Run("key StartWave");
        for (int i = 0; i < 10; i++) { s.Run("wait 0.5"); log.WriteLine(b.upgradeHandler.damageTracker.totalDamage + " " + Object.FindObjectsOfType<ArtilleryMovement>().Count(a => a.projectileIsActive)); }
        foreach (var e in s.Errors.Distinct()) log.WriteLine(e);
    }
}
