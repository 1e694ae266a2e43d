/*
 * Gives a spirit its own damage modifier whose value follows how many spirits are connected to its
 * tile. The count is taken again whenever buildings are painted, sold, blessed or unblessed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Damage Per Connected Spirit")]

public class DamagePerConnectedSpirit : TowerModifier, IUniqueModifier
{
    public int damagePerConnection;
    public DamageModifier blankDamage;
    public bool spiritSpecific;
    public TowerType spiritType;

    private DamageModifier myDamageMod;
    private HexTile myTile;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        myTile = mono.GetComponentInParent<HexTile>(); 
        // Copies the template, so each spirit's bonus changes only its own modifier.
        myDamageMod = Instantiate(blankDamage);
        mono.GetComponent<UpgradeHandler>().ApplyModifier(myDamageMod);
        CheckConnectionCount();
        TilePainter.I.onBuildingPainted += CheckConnectionCount;
        TowerSeller.I.onSellTower += CheckConnectionCount;
        TileBlesser.I.onBless += CheckConnectionCount;
        TileBlesser.I.onUnbless += CheckConnectionCount;
    }

    private void CheckConnectionCount()
    {
        int connections;
        // With spiritSpecific set, only connected spirits of spiritType are counted.
        if (spiritSpecific)
            connections = TileConnectionFinder.GetConnectedSpiritCount(myTile, spiritType);
        else
            connections = TileConnectionFinder.GetConnectedSpiritCount(myTile);
        // The count is lowered by one before scaling: a count of 4 with damagePerConnection 5
        // gives 3 × 5 = 15 damage.
        connections--;
        myDamageMod.damage = connections * damagePerConnection;
    }

    private void OnDestroy()
    {
        TilePainter.I.onBuildingPainted -= CheckConnectionCount;
        TowerSeller.I.onSellTower -= CheckConnectionCount;
        TileBlesser.I.onBless -= CheckConnectionCount;
        TileBlesser.I.onUnbless -= CheckConnectionCount;
    }
}
