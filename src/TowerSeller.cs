/*
 * Removes the building from a hex tile. SellTower first adds the selected building's resale
 * amounts back to their resources, while RemoveTower refunds nothing. Both strip the tower's mods,
 * clear the tile's building reference, destroy the building, raise both sell events with the tile
 * and close the upgrade panel.
 */
using UnityEngine;

public class TowerSeller : MonoBehaviour
{
    [SerializeField] private GameObject defaultTile;
    [SerializeField] UpgradePanel panel;

    public delegate void SellEvent(HexTile tile);
    public event System.Action onSellTower;
    public event SellEvent onSellGetTile;

    /// <summary>
    /// UpgradePanel's Awake assigns this from its seller field.
    /// </summary>
    public static TowerSeller I;

    public void SellTower()
    {
        BuildingTile towerToSell = panel.selectedBuilding;

        // An unsellable building returns before anything is refunded or removed.
        if (!towerToSell.sellable) return;
        
        // Each entry pairs a resource with the amount added back to it.
        foreach (var kvp in towerToSell.GetResale())
		{
            kvp.Key.Add(kvp.Value);
		}

        towerToSell.upgradeHandler.RemoveTowerMods();

        panel.selectedTile.buildingTile = null;
        Destroy(towerToSell.gameObject);

        onSellTower?.Invoke();
        onSellGetTile?.Invoke(panel.selectedTile);
        panel.DeactivatePanel();


    }

    /// <summary>
    /// Removes the tower and resets the tile without granting resources or anything back
    /// </summary>
    /// <param name="tile"></param>
    public void RemoveTower(HexTile tile)
    {
        BuildingTile towerToRemove = tile.buildingTile;

        //return if the spot is already empty
        if (towerToRemove == null) return;
        // An empty tile returns before this, so only an existing tower has its mods removed.
        towerToRemove.upgradeHandler.RemoveTowerMods();

        tile.buildingTile = null;
        Destroy(towerToRemove.gameObject);

        onSellTower?.Invoke();
        onSellGetTile?.Invoke(tile);
        panel.DeactivatePanel();
    }

}
