/*
 * Removable tower upgrade that lowers blessingCostModifier by discount on every tile within
 * discountRadius of the tower's tile. On removal it raises the value back by the same amount.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Discount Ele Blessings")]
public class DiscountEleBlessing : TowerModifier, IRemoveableTowerMod
{
    public int discount;
    public int discountRadius;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        HexTile tile = mono.GetComponentInParent<HexTile>();
        var tiles = HexGrid.inst.TilesInRange(tile, discountRadius);
        for (int i = 0; i < tiles.Count; i++)
        {
            // With a discount of 5, a tile at 0 goes to -5; discounts from overlapping towers
            // stack.
            tiles[i].blessingCostModifier -= discount;
        }
    }

    public void RemoveModifier(MonoBehaviour mono)
    {
        HexTile tile = mono.GetComponentInParent<HexTile>();
        // The change cancels exactly only if removal sees the same radius and tile as application
        // did.
        var tiles = HexGrid.inst.TilesInRange(tile, discountRadius);
        for (int i = 0; i < tiles.Count; i++)
        {
            tiles[i].blessingCostModifier += discount;
        }
    }
}
